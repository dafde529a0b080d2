/*
 * Error screen offering three ways out when a game cannot start. btn_0 moves to HEART_LIST, btn_1
 * opens offers through the TapJoyClass component on the scene object "AdObject", and btn returns
 * to RANKING_MENU. Everything is bound in the constructor, and the navigation handlers pass 0 to
 * nextEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public class ErrorGameStartScreen : UIMenu
{
		private CustomButton onedariButton;
		private CustomButton getButton;
		private CustomButton backButton;

		public ErrorGameStartScreen(Dictionary<string, GameObject> UIObject)
		{
				GameObject UIBody = UIObject ["UIBody"];
		
				onedariButton = UIBody.transform.Find ("btn_0").gameObject.AddComponent<CustomButton> ();
				getButton = UIBody.transform.Find ("btn_1").gameObject.AddComponent<CustomButton> ();
				backButton = UIBody.transform.Find ("btn").gameObject.AddComponent<CustomButton> ();
		// Only the back button gets the BUTTON2 touch-up sound; the other two keep CustomButton's
		// default.
		backButton.touchUpSound = SoundManager.GetInstance().GetSoundFileName(SoundList.BUTTON2);

		onedariButton.OnTouchUp = new CustomButton.OnTouchUpEvent (OnedariButtonOnClick);
		getButton.OnTouchUp = new CustomButton.OnTouchUpEvent (GetButtonOnClick);
		backButton.OnTouchUp = new CustomButton.OnTouchUpEvent (BackButtonOnClick);

		onedariButton.animationName = "Ani__UI__touch_btn_square_1";
		getButton.animationName = "Ani__UI__touch_btn_square_1";
		backButton.animationName = "Ani__UI__touch_btn_square_1";
		}

		public override void SetScreen ()
		{
		}

		void GetButtonOnClick ()
		{
				// Requires an active object named "AdObject" with a TapJoyClass component, since
				// GameObject.Find returns null when no active object has that name.
				GameObject AD_object = GameObject.Find ("AdObject");

				AD_object.GetComponent<TapJoyClass> ().ShowOffers ();

		}

		void OnedariButtonOnClick ()
		{
				UIMenuController.menuCursor = UIMenu.State.HEART_LIST;

				nextEvent (0);
		}

		void BackButtonOnClick ()
		{
				UIMenuController.menuCursor = UIMenu.State.RANKING_MENU;
				nextEvent (0);
		}


		void HeartButtonOnClick (int var)
		{
				UIMenuController.menuCursor = UIMenu.State.HEART_SEND;
				nextEvent (0);
		}


}
