/*
 * Fills in one row of the invitation list. It turns the parent row into a touch button bounded to
 * the scroll area, shows a trimmed display name and an optional thumbnail, and then reveals the
 * name through the ShowData coroutine. SetData reads a FivetalkUserData record and SetFivetalkUser
 * reads an address-map entry. Both run the same setup and differ only in which fields they read
 * and how strictly they test the image URL. A touch copies the stored user id into
 * Common.Cache.Invite.UserID and then reports the row index through callback.
 */
using System.Collections;
using UnityEngine;

public class InvitationItem : MonoBehaviour
{
    public delegate void Callback(string id);

    /// <summary>
    /// Assigned by the owner after SetData or SetFivetalkUser, and invoked on every touch with the
    /// row index as text.
    /// </summary>
    public Callback callback;
    private string id;
    private CustomButton sendInviteButton;
	/// <summary>
	/// User id of this row, kept so the touch handler can publish it into the shared invite cache.
	/// </summary>
	private string _userID;

    public void SetData(int i, FivetalkUserData data)
    {
        GameObject parent = gameObject.transform.parent.gameObject;
        
        ListButton sendInviteButtonScript = gameObject.transform.parent.GetComponent<ListButton>();
        // These bounds match the ones InvitationListPart gives its CustomScrollView, so change
        // both together.
        sendInviteButtonScript.isLimited = true;
        sendInviteButtonScript.Left = -6.0f;
        sendInviteButtonScript.Right = 6.0f;
        sendInviteButtonScript.Top = 8.3f;
        sendInviteButtonScript.Bottom = -4.0f;
        sendInviteButtonScript.OnTouchUp = SendInviteButtonOnClick;
        sendInviteButtonScript.animationName = UIMenu.AnimationName.XLargeSquareButton;
        sendInviteButtonScript.touchUpAnimator = parent.transform.FindChild("00__touch").gameObject.GetComponent<Animator>();
        
        string displayName = data.display_name;
		_userID = data.user_id;

        Transform displayNameObject = parent.transform.FindChild("name");
		
	    TextMesh displayNameText = displayNameObject.GetComponent<TextMesh>();

		// Scale is reset before the multiply below, so a second call does not compound the ratio.
		displayNameObject.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
	    // The font size is set before GetScrollFontRatio reads the TextMesh.
	    displayNameText.fontSize = 4;
		
        float scrollRatio = FontPixel.GetScrollFontRatio(displayNameText);
		displayNameObject.localScale *= scrollRatio;
        // A null or empty name, or the literal text "null", leaves the prefab's name text
        // untouched. A longer name keeps NameLength characters plus "...", so a name one character
        // over the limit loses its last character.
        if (displayName != null && displayName != string.Empty && displayName != "null")
        {
            if (displayName.Length > Define.Max.NameLength)
            {
                displayName = displayName.Substring(0, Define.Max.NameLength) + "...";
            }
            parent.transform.FindChild("name").gameObject.GetComponent<TextMesh>().text = displayName;
        }
        // The index as text, e.g. 3 becomes "3". This is the value callback receives.
        id = string.Empty + i;

        if (data.image_url != null)
        {
            LoadImageClass loadImage = parent.transform.FindChild("thum").gameObject.AddComponent<LoadImageClass>();
            loadImage.LoadImage(data.image_url);
        }

        // Started by name, so renaming ShowData breaks this call without a compile error.
        StartCoroutine("ShowData");
    }
	
	public void SetFivetalkUser(int i, FivetalkDataMap.AddressMap aFivetalkUser) {
		GameObject parent = gameObject.transform.parent.gameObject;
       
		ListButton sendInviteButtonScript = gameObject.transform.parent.GetComponent<ListButton>();
		sendInviteButtonScript.isLimited = true;
		sendInviteButtonScript.Left = -6.0f;
		sendInviteButtonScript.Right = 6.0f;
		sendInviteButtonScript.Top = 8.3f;
		sendInviteButtonScript.Bottom = -4.0f;
		sendInviteButtonScript.OnTouchUp = SendInviteButtonOnClick;
		sendInviteButtonScript.animationName = UIMenu.AnimationName.XLargeSquareButton;
		sendInviteButtonScript.touchUpAnimator = parent.transform.FindChild("00__touch").gameObject.GetComponent<Animator>();
       
		string displayName = aFivetalkUser.FivetalkDisplayName;
		_userID = aFivetalkUser.FollowerFivetalkUserID;

		Transform displayNameObject = parent.transform.FindChild("name");
		
	    TextMesh displayNameText = displayNameObject.GetComponent<TextMesh>();

		displayNameObject.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
	    displayNameText.fontSize = 4;
		
        float scrollRatio = FontPixel.GetScrollFontRatio(displayNameText);
		displayNameObject.localScale *= scrollRatio;
		
        if (displayName != null && displayName != string.Empty && displayName != "null")
        {
            if (displayName.Length > Define.Max.NameLength)
            {
                displayName = displayName.Substring(0, Define.Max.NameLength) + "...";
            }
            parent.transform.FindChild("name").gameObject.GetComponent<TextMesh>().text = displayName;
        }
        id = string.Empty + i;

        if (aFivetalkUser.FivetalkImageUrl != null && aFivetalkUser.FivetalkImageUrl != string.Empty)
        {
            LoadImageClass loadImage = parent.transform.FindChild("thum").gameObject.AddComponent<LoadImageClass>();
            loadImage.LoadImage(aFivetalkUser.FivetalkImageUrl);
        }

        StartCoroutine("ShowData");
    }

    IEnumerator ShowData()
    {        
        // Looks up the name child through the parent row, the same object the setup methods wrote
        // the text to.
        gameObject.transform.parent.FindChild("name").gameObject.SetActive(true);

        yield return new WaitForSeconds(0.3f);
    }

    private void SendInviteButtonOnClick()
    {
		// The cache is written before callback runs, so the listener can read the chosen user.
		Common.Cache.Invite.UserID = _userID;
        callback(id);
    }
}
