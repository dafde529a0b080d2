/*
 * Fills one message row from a MessageList entry. It wires the parent's ListButton so that a tap
 * reports the row index and message type through callback. SetData does the setup: it caches the
 * parent and type, then sets the button's hit rectangle, animation and handler. SetPerType then
 * uses listId as the key into the ResultDataManager collection for that type. Present and request
 * rows show the sender's profile name and thumbnail plus a date. Advertising and invitation rows
 * show only the date, and any other type leaves the row unfilled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

public class MessageBoxItem : MonoBehaviour
{
    public delegate void Callback(string id, string type);
    public Callback callback;

    private string id;
    private string type;
    private GameObject parent;
	private static Dictionary<String, int> ss;

    public void SetData(int  i, MessageList data)
    {
        // SetName and SetThumb read parent, so it has to be set before SetPerType runs.
        parent = gameObject.transform.parent.gameObject;
        type = data.type;

		{
			ListButton list = gameObject.transform.parent.GetComponent<ListButton>();
	        list.isLimited = true;
	        // These world-space bounds go to ListButton.Limited, so taps landing outside the list
	        // area are ignored.
	        list.Left = -6.0f;
	        list.Right = 6.0f;
	        list.Top = 8.3f;
	        list.Bottom = -4.0f;
	        list.OnTouchUp = MessageBoxButtonOnClick;
	        list.animationName = "Ani__UI__touch_btn_square_2";
	        list.touchUpAnimator = parent.transform.FindChild("00__touch").gameObject.GetComponent<Animator>();
		}

        // The tap reports the row index as a string, e.g. 2 becomes "2", not the listId.
        id = "" + i;
        SetPerType(data);

    }

    private void SetPerType(MessageList data)
    {
        string type = data.type;
        string listId = data.listId;

        ResultDataManager rdmInstance = ResultDataManager.GetInstances;

        switch (type)
        {
        case "advertising":
            SetAdvertItem(rdmInstance.GetAdvert()[listId]);
            break;
        case "invitation":
            SetInvitationItem(rdmInstance.GetInvitation()[listId]);
            break;
        case "present":
            SetPresentItem(rdmInstance.GetPresentList()[listId]);
            break;
        case "request":
            SetRequestItem(rdmInstance.GetRequestList()[listId]);
            break;
        }
    }

    private void SetInvitationItem(ReceiveItemList receive)
    {
        SetDate(receive.date_at);
    }

    private void SetAdvertItem(ReceiveItemList receive)
    {
        SetDate(receive.date_at);
    }

    private void SetPresentItem(HeartList heart)
    {
        ProfileData proFile = ResultDataManager.GetInstances.GetFiveTalkProfileById(heart.game_user_id);

        SetName(proFile.display_name);
        SetThumb(proFile.image_url);
        SetDate(heart.friend_at);
    }

    private void SetRequestItem(HeartList heart)
    {
        ProfileData proFile = ResultDataManager.GetInstances.GetFiveTalkProfileById(heart.game_user_id);

        SetName(proFile.display_name);
        SetThumb(proFile.image_url);
        SetDate(heart.friend_at);
    }

    private void SetName(string  name)
    {
        Transform trns = parent.transform.FindChild("name");
        TextMesh tm = trns.GetComponent<TextMesh>();

		// Resetting the scale to 1 before applying the ratio keeps repeated calls from compounding
		// the scaling.
		trns.localScale = new Vector3(1f, 1f, 1f);
		tm.fontSize = 4;
		float fRatio = FontPixel.GetScrollFontRatio(tm);
		trns.localScale = trns.localScale*fRatio;

		// Null, empty and the literal "null" leave the existing text. A name longer than
		// Define.Max.NameLength is cut and gets "..."; with a limit of 8, a 10-character name
		// shows 8 characters plus "...".
		if(name != null && name != string.Empty && name != "null")
		{
			if (name.Length>Define.Max.NameLength) {
                name = name.Substring(0, Define.Max.NameLength) + "...";
			}
			trns.gameObject.GetComponent<TextMesh>().text = name;
		}
    }

    private void SetDate(string  date)
    {
        // Looks up "text" under the parent, and only writes the date when that object has a
        // tk2dTextMesh.
        GameObject t_temp = gameObject.transform.parent.Find("text").gameObject;
        tk2dTextMesh tm = t_temp.GetComponent<tk2dTextMesh>();
        if (tm != null)
        {
            tm.text = date;
        }
    }

    private void SetThumb(string  url)
    {
		if(url != null && url != string.Empty)
		{
	        // Every call adds another LoadImageClass component to "thum".
	        LoadImageClass load = parent.transform.FindChild("thum").gameObject.AddComponent<LoadImageClass>();
            load.LoadImage(url);
		}
    }

    private void MessageBoxButtonOnClick()
    {
        // MessageBoxListPart assigns callback right after SetData. It is invoked with no null
        // check.
        callback(id, type);
    }

}
