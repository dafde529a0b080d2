/*
 * Yes/no dialog of the menu (the guest play warning of the title). ShowSelectDialog puts the view
 * "Ui/Dialog_select" on the Canvas the way UIMenuController places its screens, writes the message
 * into its child "text" (TextMesh), and answers the callback with true for the child "btn_yes" and
 * false for "btn_no" (both CustomButton on a BoxCollider2D), closing the dialog first.
 * One dialog at a time: a new one replaces the open one.
 */
using UnityEngine;

public class DialogManager
{
    // Resources path of the yes/no dialog view: children "text" (TextMesh), "btn_yes", "btn_no"
    private const string SELECT_DIALOG = "Ui/Dialog_select";

    public delegate void OnSelectEvent(bool result);

    private static DialogManager instance;

    private GameObject dialogObject;
    private OnSelectEvent onSelect;

    public static DialogManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DialogManager();
            }
            return instance;
        }
    }

    private DialogManager()
    {
    }

    /// <summary>
    /// はい/いいえ ダイアログを表示する. 押されたボタンを callback(true/false) で返す.
    /// </summary>
    public void ShowSelectDialog(string message, OnSelectEvent callback)
    {
        Close();

        dialogObject = Object.Instantiate(Resources.Load(SELECT_DIALOG)) as GameObject;
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas != null)
        {
            dialogObject.transform.parent = canvas.transform;
            if (dialogObject.GetComponent<RectTransform>() != null)
            {
                dialogObject.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
                dialogObject.transform.localScale = new Vector3(32f, 32f, 1.0f);
            }
            dialogObject.transform.localPosition = Vector3.zero;
        }
        dialogObject.SetActive(true);
        onSelect = callback;

        dialogObject.transform.Find("text").GetComponent<TextMesh>().text = message;

        CustomButton yesButton = dialogObject.transform.Find("btn_yes").gameObject.AddComponent<CustomButton>();
        yesButton.OnTouchUp = YesButtonOnClick;
        yesButton.animationName = UIMenu.AnimationName.SmallSquareButton;

        CustomButton noButton = dialogObject.transform.Find("btn_no").gameObject.AddComponent<CustomButton>();
        noButton.touchUpSound = SoundManager.GetInstance().GetSoundFileName(SoundList.BUTTON2);
        noButton.OnTouchUp = NoButtonOnClick;
        noButton.animationName = UIMenu.AnimationName.SmallSquareButton;
    }

    private void YesButtonOnClick()
    {
        Answer(true);
    }

    private void NoButtonOnClick()
    {
        Answer(false);
    }

    private void Answer(bool result)
    {
        OnSelectEvent callback = onSelect;
        Close();
        if (callback != null)
        {
            callback(result);
        }
    }

    private void Close()
    {
        if (dialogObject != null)
        {
            Object.Destroy(dialogObject);
        }
        dialogObject = null;
        onSelect = null;
    }
}
