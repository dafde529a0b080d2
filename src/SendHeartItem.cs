/*
 * Fills one send-heart row and wires the parent's ListButton so that a tap reports the row index
 * through callback. It has two entry points, taking either a FivetalkUserData or an address-map
 * entry. Both do the same work: they set the bounds, animation and handler, and take the display
 * name from the profile looked up by game user id. They then load the thumbnail from the source's
 * own image URL and start ShowData. Unlike the other list rows, long names here are cut without
 * "...".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

public class SendHeartItem : MonoBehaviour {

    public delegate void Callback(string  i);
    public Callback callback;

    private string id;
    private CustomButton sendHeartButton;

    public void SetData(int i, FivetalkUserData data){
        GameObject parent = gameObject.transform.parent.gameObject;
        ListButton list = gameObject.transform.parent.GetComponent<ListButton>();
        list.isLimited = true;
        list.Left = -6.0f;
        list.Right = 6.0f;
        list.Top = 8.3f;
        list.Bottom = -4.0f;
		list.OnTouchUp = SendHeartButtonOnClick;
        list.animationName = "Ani__UI__touch_btn_square_2";
        list.touchUpAnimator = parent.transform.FindChild("00__touch").gameObject.GetComponent<Animator>();

        //プロフの名前を変更するように変える
        ProfileData pro = ResultDataManager.GetInstances.GetFiveTalkProfileById(data.game_user_id);
        
        Transform t = parent.transform.FindChild("name");
        TextMesh tm = t.GetComponent<TextMesh>();
        // Resets the scale to 1 at font size 5 before applying the ratio, so repeated calls don't
        // compound.
        t.localScale = new Vector3(1f, 1f, 1f);
        tm.fontSize = 5;
        float fRatio = FontPixel.GetScrollFontRatio(tm);
        t.localScale = t.localScale * fRatio;
        // The name comes from the profile lookup, not from data.
        string des = pro.display_name;
        
        if (pro.display_name != null && pro.display_name != string.Empty && pro.display_name != "null")
        {
            if (des.Length > Define.Max.NameLength)
            {
                // With a limit of 8, a 10-character name shows only its first 8 characters.
                des = des.Substring(0, Define.Max.NameLength);
            }
            tm.text = des;
        }

        // The tap reports the list index, e.g. "4".
        id = i.ToString();

        // The thumbnail URL comes from data itself, not from the profile.
        if (data.image_url != null && data.image_url != string.Empty) {
            LoadImageClass load = parent.transform.FindChild("thum").gameObject.AddComponent<LoadImageClass>();
            load.LoadImage(data.image_url);
        }

        StartCoroutine("ShowData");
    }

    /// <summary>
    /// Set the fivetalk user.
    /// </summary>
    /// <param name="i">The index.</param>
    /// <param name="aFivetalkUser">A fivetalk user.</param>
	public void SetFivetalkUser(int i, FivetalkDataMap.AddressMap aFivetalkUser){
        GameObject parent = gameObject.transform.parent.gameObject;
        ListButton list = gameObject.transform.parent.GetComponent<ListButton>();
        list.isLimited = true;
        list.Left = -6.0f;
        list.Right = 6.0f;
        list.Top = 8.3f;
        list.Bottom = -4.0f;
		list.OnTouchUp = SendHeartButtonOnClick;
        list.animationName = "Ani__UI__touch_btn_square_2";
        list.touchUpAnimator = parent.transform.FindChild("00__touch").gameObject.GetComponent<Animator>();
        
        //プロフの名前を変更するように変える
        ProfileData pro = ResultDataManager.GetInstances.GetFiveTalkProfileById(aFivetalkUser.GameUserID);
        
        Transform t = parent.transform.FindChild("name");
        TextMesh tm = t.GetComponent<TextMesh>();
        t.localScale = new Vector3(1f, 1f, 1f);
        tm.fontSize = 5;
        float fRatio = FontPixel.GetScrollFontRatio(tm);
        t.localScale = t.localScale * fRatio;
        string des = pro.display_name;
        
        if (pro.display_name != null && pro.display_name != string.Empty && pro.display_name != "null")
        {
            if (des.Length > Define.Max.NameLength)
            {
                des = des.Substring(0, Define.Max.NameLength);
            }
            tm.text = des;
        }
        
        id = i.ToString();

		// Each call adds a new LoadImageClass to "thum".
		if (aFivetalkUser.FivetalkImageUrl != null && aFivetalkUser.FivetalkImageUrl != string.Empty) {
            LoadImageClass load = parent.transform.FindChild("thum").gameObject.AddComponent<LoadImageClass>();
			load.LoadImage(aFivetalkUser.FivetalkImageUrl);
        }
        
        StartCoroutine("ShowData");
    }

	IEnumerator ShowData()
	{
		// The name is activated at once, before the 0.3 s wait.
		gameObject.transform.parent.FindChild("name").gameObject.SetActive(true);
		yield return new WaitForSeconds(0.3f);
	}

	void SendHeartButtonOnClick()
    {
        // callback is invoked without a null check, so the owning list must assign it before a
        // tap.
        callback(id);
    }

}
