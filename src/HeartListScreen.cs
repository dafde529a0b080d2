/*
 * Screen listing players to send a heart to: it wires a back button and puts the "heart" list
 * prefab under the body. Both a back press and a chosen entry set UIMenuController.menuCursor and
 * then call nextEvent(0).
 */
using UnityEngine;
using System.Collections.Generic;

public class HeartListScreen : UIMenu
{
	CustomButton[] sendHeartButton;
	CustomButton backButton;
	
	public HeartListScreen(Dictionary<string, GameObject> UIObject)
	{
		GameObject UIBody = UIObject["UIBody"];
		backButton = UIBody.transform.Find("back").gameObject.AddComponent<CustomButton>();
		backButton.touchUpSound = SoundManager.GetInstance().GetSoundFileName( SoundFile.SE_DECIDE);
		backButton.OnTouchUp = BackButtonOnClick;
		backButton.animationName = "Ani__UI__touch_btn_square_1";
		
		// The list is instantiated and then reparented so it sits inside UIBody.
		GameObject heartList = (GameObject)Object.Instantiate(UIMenuPrefab.GetPrefabMenuList("heart"));
		heartList.transform.parent = UIBody.transform;
		SendHeartListPart component = heartList.GetComponentInChildren<SendHeartListPart>();
		// The list reports the chosen entry as a string, which SendHeartButtonOnClick stores as
		// the user id.
		component.callback = SendHeartButtonOnClick;
		component.StartListAnimation();
	}
	
	public override void SetScreen()
	{
	}
	
	//おくるボタンで呼ぶ
	void SendHeartButtonOnClick(string var){
		UIMenuController.menuCursor = UIMenu.State.HEART_SEND;
		// The id goes into parameter under "gameUserId" before the screen moves on.
		parameter = DicSafeInput.Append(parameter, "gameUserId", var);
		nextEvent(0);
	}
	
	void BackButtonOnClick()
	{
		UIMenuController.menuCursor = UIMenu.State.HEART_SELECTION;
		nextEvent(0);
	}
}
