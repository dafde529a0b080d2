/*
 * Draws an integer as a row of digit sprites under a parent object, rightmost digit first. Each
 * digit gets one child, named after the parent plus its digit index. The static settings act as
 * one-shot options: set them before ShowNumber, which restores them to defaults when it finishes.
 * Existing digit children are reused and only their sprites change, so layout is fixed when a
 * child is first created.
 */
using UnityEngine;

public class MenuNumbering {

	static public float scale					= 1f;
	static public Color color					= Color.white;
	static public int   mode					= 0;
	public struct Mode {
		public const int Center = 0;
	}
	static public string nameLayer 				= "RankBox";
	static public GameObject resourceObject		= null;
	/*
	 * mode = 0:中央寄せ
	 * mode = 1:右詰め
	 * mode = 2:左詰め
	 */
	static public GameObject objectFactory		= null;

	static public void ShowNumber(GameObject parent, int score ){
		int remaining = score;
		int digitPosition = 1;
		// The do-while draws at least one digit, so zero still shows as "0".
		do{
			int digit = remaining % 10;
			GameObject newObject;
			// Child names end in the digit index: for a parent named Score, the ones digit is
			// Score0 and the tens digit is Score1.
			if( parent.transform.FindChild(parent.name + string.Empty +( digitPosition - 1 )) == null){
				if(resourceObject != null){
					newObject = Object.Instantiate(resourceObject) as GameObject;
				}else{
					newObject = new GameObject();
				}
				newObject.AddComponent("SpriteRenderer");
				newObject.transform.parent = parent.transform;
				newObject.name = parent.name + string.Empty + ( digitPosition - 1 );
				newObject.transform.localScale = new Vector2(scale,scale);
				newObject.GetComponent<SpriteRenderer>().color = color;
				newObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
				newObject.layer = LayerMask.NameToLayer(nameLayer);
				if(mode == 0){
					// In centre mode, each new digit goes 0.25 further left per place, then every
					// digit moves right by 0.25. For two fresh digits, the ones digit ends at 0.5
					// and the tens digit at 0.
					newObject.transform.localPosition = new Vector3( - ( digitPosition - 1 ) * 0.25f,0,0);
					AdjustCenterNumber( digitPosition , parent );
				}else if(mode == 1){
					newObject.transform.localPosition = new Vector3( - ( digitPosition - 1 ) * 0.5f,0,0);
				}else if(mode == 2){
					// Mode 2 places each new digit at 0, then shifts all digits right by 0.5, so
					// with two fresh digits the ones digit sits at 1.0 and the tens digit at 0.5.
					newObject.transform.localPosition = new Vector3( 0,0,0);
					AdjustRightNumber( digitPosition , parent );
				}
			}else{
				newObject = parent.transform.FindChild(parent.name + string.Empty +( digitPosition - 1 )).gameObject;
			}
			digitPosition ++;
			showOneDigit(newObject,digit);
			// Integer division drops the digit just drawn, so 123 shows 3, then 2, then 1.
			remaining /= 10;
		}while(remaining > 0);
		// 前に表示した数字の上の桁が残っていれば消す
		Transform rest;
		// When the number is shorter than the last one shown, the extra higher digits have their
		// sprites cleared but keep their objects.
		while( ( rest = parent.transform.FindChild(parent.name + string.Empty +( digitPosition - 1 )) ) != null ){
			rest.GetComponent<SpriteRenderer>().sprite = null;
			digitPosition ++;
		}
		// Restores the defaults, so callers must set their options again before each call;
		// objectFactory is not reset.
		Reset ();
	}

	static void Reset () {
		color 			= Color.white;
		mode 			= 0;
		scale 			= 1f;
		nameLayer 		= "RankBox";
		resourceObject	= null;
	}

	public static void showOneDigit (GameObject newObject,int var ){
		newObject.GetComponent<SpriteRenderer>().sprite = Common.SpriteNumber( var );
	}

	static private void AdjustCenterNumber(int digitCount , GameObject parent ){
		for(int i = 0; i < digitCount ;i++ ){
			GameObject workObject = parent.transform.FindChild(parent.name + string.Empty + i).gameObject;
			workObject.transform.localPosition = new Vector3( workObject.transform.localPosition.x + 0.25f , workObject.transform.localPosition.y , 0 );
		}
	}

	static private void AdjustRightNumber(int digitCount , GameObject parent ){
		for(int i = 0; i < digitCount ;i++ ){
			GameObject workObject = parent.transform.FindChild(parent.name + string.Empty + i).gameObject;
			workObject.transform.localPosition = new Vector3( workObject.transform.localPosition.x + ( 0.5f ) , workObject.transform.localPosition.y , 0 );
		}
	}

}
