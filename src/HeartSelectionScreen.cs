/*
 * Menu for getting or asking for hearts: the first button leads to the heart list, or to an error
 * state for guest logins; the second opens offers through TapJoyClass on a scene object; back
 * returns to the ranking menu. Each handler sets UIMenuController.menuCursor before calling
 * nextEvent.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeartSelectionScreen : UIMenu
{
	CustomButton onedariButton;
	CustomButton getButton;
	CustomButton backButton;
	
	public HeartSelectionScreen(Dictionary<string, GameObject> UIObject)
	{
		
		var UIBody = UIObject["UIBody"];
		var UIHeader = UIObject["UIHeader"];
		
		
		onedariButton = UIBody.transform.Find("btn_0").gameObject.AddComponent<CustomButton>();
		getButton = UIBody.transform.Find("btn_1").gameObject.AddComponent<CustomButton>();
		backButton = UIBody.transform.Find("back").gameObject.AddComponent<CustomButton>();
		backButton.touchUpSound = SoundManager.GetInstance().GetSoundFileName( SoundFile.SE_DECIDE);

		onedariButton.OnTouchUp = OnedariButtonOnClick;
		getButton.OnTouchUp = GetButtonOnClick;
		backButton.OnTouchUp = BackButtonOnClick;
		
		onedariButton.animationName = "Ani__UI__touch_btn_square_1";
		getButton.animationName = "Ani__UI__touch_btn_square_1";
		backButton.animationName = "Ani__UI__touch_btn_square_1";
	}
	
	public override void SetScreen()
	{
	}
	
	void GetButtonOnClick(){
		// Needs a scene object named "AdObject" carrying TapJoyClass; GameObject.Find returns null
		// when no such object is active.
		GameObject AdObject = GameObject.Find("AdObject");
		AdObject.GetComponent<TapJoyClass>().ShowOffers();
	}
	
	void OnedariButtonOnClick()
	{
		// Guest logins go to FIVE_TALK_ERROR instead of the heart list.
		if(LoginController.GetInstances().isGuest()){
			UIMenuController.menuCursor = UIMenu.State.FIVE_TALK_ERROR;
		}
		else{

			UIMenuController.menuCursor = UIMenu.State.HEART_LIST;
		}
		nextEvent(0);
	}
	
	void BackButtonOnClick(){
		UIMenuController.menuCursor = UIMenu.State.RANKING_MENU;
		// Unlike the other handlers this passes 1 to nextEvent.
		nextEvent(1);	// back to pre screen
	}
	
	void HeartButtonOnClick(int var){
		UIMenuController.menuCursor = UIMenu.State.HEART_SEND;
		nextEvent(0);
	}
}
