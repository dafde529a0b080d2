/*
 * Screen listing players to invite: it wires a back button to the ranking menu and puts the
 * "invitation" list prefab under the body. Picking an entry stores its user id in parameter and
 * moves the cursor to INVITE_SEND.
 */
using UnityEngine;
using System.Collections.Generic;

public class InvitationScreen : UIMenu
{
	CustomButton[] inviteButton;
	CustomButton backButton;
	
	public InvitationScreen(Dictionary<string, GameObject> UIObject)
	{
		GameObject UIBody = UIObject["UIBody"];
		GameObject UIHeader = UIObject["UIHeader"];
		backButton = UIBody.transform.Find("back").gameObject.AddComponent<CustomButton>();
		backButton.touchUpSound = SoundManager.GetInstance().GetSoundFileName( SoundFile.SE_DECIDE);
		backButton.OnTouchUp = BackButtonOnClick;
		backButton.animationName = "Ani__UI__touch_btn_square_1";

        GameObject inviteList = (GameObject)Object.Instantiate(UIMenuPrefab.GetPrefabMenuList("invitation"));
        // Reparenting places the instantiated list inside UIBody.
        inviteList.transform.parent = UIBody.transform;
        InvitationListPart component = inviteList.GetComponentInChildren<InvitationListPart>();
        component.callback = InviteButtonOnClick;
        component.StartListAnimation();
	}
	
	public override void SetScreen()
	{
	}
	
	void InviteButtonOnClick(string var){
		UIMenuController.menuCursor = UIMenu.State.INVITE_SEND;
		if(parameter == null)
		{
			// parameter is created here on first use.
			parameter = new Dictionary<string, string>();
		}
		// Dictionary.Add needs "gameUserId" to be absent from parameter; an existing key raises
		// ArgumentException.
		parameter.Add("gameUserId", var);
		nextEvent(0);
	}

	void BackButtonOnClick()
	{
		UIMenuController.menuCursor = UIMenu.State.RANKING_MENU;
		nextEvent(1);	// back to pre screen
	}
}
