/*
 * Menu controller holding a reference to the item-selection dialog view.
 */
using UnityEngine;

public class ItemSelectDialog : UIMenuController{
	/// <summary>
	/// ダイアログビュー
	/// </summary>
	public ItemSelectDialogScreen ISS;
}
