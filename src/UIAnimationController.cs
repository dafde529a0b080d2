/*
 * Plays delayed menu animations chosen by the static UIMenuController.menuCursor. For the ranking
 * menu it waits one second, then instantiates a mail icon under the given parent. The icon shows
 * the message count from ResultDataManager as sprite digits, capped at 99.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

/// <summary>
/// UIアニメーションコントロール
/// </summary>
public class UIAnimationController : MonoBehaviour {

    /// <summary>
    /// メソッド名管理用
    /// </summary>
    protected struct Method
    {
        /// <summary>
        /// Must match the coroutine method's name, since StartCoroutine with a string looks the
        /// method up by name.
        /// </summary>
        public const string RankingMenu = "RankingMenu";
    }

    public void SetAnimation(GameObject parent)
    {
        // Cursor states other than RANKING_MENU start nothing.
        switch (UIMenuController.menuCursor)
        {
            case UIMenu.State.RANKING_MENU:
                StartCoroutine(Method.RankingMenu,parent);
                break;
        }
    }

    IEnumerator RankingMenu(GameObject parent)
    {
        yield return new WaitForSeconds(1.0f);
        SetmailIcon(parent);
    }

    /// <summary>
    /// メールアイコン表示
    /// 
    /// </summary>
    /// <param name="parent">親</param>
    private void SetmailIcon(GameObject parent)
    {
        List<MessageList> messageData = ResultDataManager.GetInstances.GetMessageListData();
        if (messageData != null)
        {
            //件数
            int count = messageData.Count;
            Log.D("-----> messageData.Count = " + messageData.Count.ToString());

            //件数が0件以下なら処理を実行しない
            if (count <= 0) { return; }

            //メールアイコン出力
            GameObject OutputGameObject = UnityEngine.Object.Instantiate(UIMenuPrefab.GetUIPart("mail_icon")) as GameObject;
            Transform OutputTransform = OutputGameObject.transform;
            // Assigning Transform.parent keeps the icon's world position rather than its local
            // one.
            OutputTransform.parent = parent.transform;

            //桁数設定
            GameObject num2 = OutputTransform.FindChild("num2").gameObject;
            GameObject num1 = OutputTransform.FindChild("num1").gameObject;
            GameObject num0 = OutputTransform.FindChild("num0").gameObject;

            //表示は最大99件
            if (count > 99)
            {
                // Example: 150 messages are shown as 99.
                count = 99;
            }

            // Integer division already floors, so this branch covers 1 to 9: the two upper digit
            // sprites are hidden and num0 shows the count.
            if (Mathf.FloorToInt(count/10) < 1)
            {
                //2桁目
                num2.GetComponent<SpriteRenderer>().enabled = false;
                //1桁目
                num1.GetComponent<SpriteRenderer>().enabled = false;
                //セット（一桁仕様）
                MenuNumbering.showOneDigit(num0, count);


            }
            else if (Mathf.FloorToInt(count / 100) < 1)
            {
                //0桁目
                num0.GetComponent<SpriteRenderer>().enabled = false;

                // Example: 47 gives x1 = 4 on num2 and x0 = 7 on num1, with num0 hidden.
                int x1 = Mathf.FloorToInt(count / 10);
                int x0 = Mathf.FloorToInt(count % 10);


                //1桁目
                //セット
                MenuNumbering.showOneDigit(num1, x0);
                //2桁目
                //セット
                MenuNumbering.showOneDigit(num2, x1);
            }
        }

    }

}
