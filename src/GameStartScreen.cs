/*
 * Spends one heart as a side effect of construction, then asks the UIMenuController on
 * "MenuUIManager" to change scene. On the first, tutorial play it only records the tutorial as
 * cleared. Otherwise it hides the matching heart icon and plays a loss effect. The recovery timer
 * starts when spending from a full count of 5.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameStartScreen : UIMenu
{
		public GameStartScreen (Dictionary<string, GameObject> UIObject)
		{
				SaveDataManager sdm = SaveDataManager.Instance;
				// The tutorial path saves the flag and skips the icon effect, but the decrement
				// below still runs.
				if (!sdm.GetClearTutorialFlg ()) {
						sdm.SaveTutorial (true);
						PlayerPrefs.Save ();
				} else if (sdm.GetHeart () > 0 && sdm.GetHeart () <= 5) {
						Log.D ("h" + sdm.GetHeart ().ToString ());
						// Heart counts 1–5 map to children "h1"…"h5"; with 3 hearts, h3 is hidden
						// and the effect spawns at its position, scaled by 32 and flattened to z 0
						// under "Canvas".
						GameObject.Find ("MenuUIManager").GetComponent<HeartController> ().getHeartObject ().transform.Find ("h" + sdm.GetHeart ().ToString ()).GetComponent<SpriteRenderer> ().enabled = false;
						GameObject effect_object = (GameObject)Object.Instantiate (Resources.Load<GameObject> ("Prefabs/Menu/Heart/eff_UI__heart_lost"), GameObject.Find ("MenuUIManager").GetComponent<HeartController> ().getHeartObject ().transform.Find ("h" + sdm.GetHeart ().ToString ()).transform.position, Quaternion.identity);
						effect_object.transform.parent = GameObject.Find ("Canvas").transform;
						effect_object.transform.localScale = Vector3.one * 32;
						effect_object.transform.localPosition = new Vector3 (effect_object.transform.localPosition.x, effect_object.transform.localPosition.y, 0);
				}
				// Checked before the decrement, so the timer starts only when going from 5 to 4:
				// recovTime becomes now plus need_recover_time seconds, also saved as a string.
				if (sdm.GetHeart () == 5) {
						System.TimeSpan time = new System.TimeSpan (0, 0, HeartController.need_recover_time);
						GameObject.Find ("MenuUIManager").GetComponent<HeartController> ().recovTime = System.DateTime.Now + time;
						sdm.SaveRecoveryTime ((System.DateTime.Now + time).ToString ());
				}
		
				// Runs on every path, including the tutorial one.
				sdm.SaveHeart (sdm.GetHeart () - 1);
				PlayerPrefs.Save ();

				GameObject.Find ("MenuUIManager").GetComponent<UIMenuController> ().ChangeScene ();

		}	

		public override void SetScreen ()
		{
		}
}
