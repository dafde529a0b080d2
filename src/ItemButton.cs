/*
 * Data holder pairing a UI Button, Toggle and Text with an item's price, description and selection
 * flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemButton
{
    public Button Btn;
    public GameObject labelObject;
    public int ItemPrice;
    public Toggle toggle;
    public Text txtobj;
    public bool Selected;
		
    public bool Enabled;
    public string Description;
    public bool freeSelect;
}
