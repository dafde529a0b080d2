/*
 * Base class for every menu screen. Subclasses wire their buttons in the constructor and draw in
 * SetScreen. They leave by setting UIMenuController.menuCursor and raising nextEvent with a
 * transition, while parameter carries string values between screens.
 */
using System.Collections.Generic;

public abstract class UIMenu
{
    /// <summary>
    /// Animator names assigned to CustomButton.animationName and ListButton.animationName for touch
    /// feedback.
    /// </summary>
    public struct AnimationName
    {
        public const string SmallCircleButton = "Ani__UI__touch_btn_circle_0";
        public const string LargeCircleButton = "Ani__UI__touch_btn_circle_1";
        public const string SmallSquareButton = "Ani__UI__touch_btn_square_0";
        public const string LargeSquareButton = "Ani__UI__touch_btn_square_1";
		public const string XLargeSquareButton = "Ani__UI__touch_btn_square_2";
    }

    /// <summary>
    /// Members take their integers from their position, so inserting one shifts the value of every
    /// later member.
    /// </summary>
    public enum State
    {
        //Standard
        TITLE_MENU,
        RANKING_MENU,
        RANKING_SEND,
        RANKING_SENT,
        HEART_SELECTION,
        HEART_LIST,
        HEART_SEND,
        HEART_SENT,
        INVITE_LIST,
        INVITE_SEND,
        INVITE_SENT,
        MESSAGEBOX,
        MESSAGEBOX_SEND,
        MESSAGEBOX_SENT,
        MESSAGEBOX_HEART,
        MESSAGEBOX_HEART_CONF,
        MESSAGEBOX_ALL,
        MESSAGEBOX_ALL_CONF,
        SETTING,
        ERROR,

        //Special
        FIVE_TALK_ERROR,
        PLAY_GAME_ERROR,
        PLAY_GAME,
        CONDITION_OF_USE,
        CONDITION_OF_USE_GUEST,
        LOGIN,
        TUTORIAL_1,
        TUTORIAL_2,
        TUTORIAL_3,
        HOW_TO_PLAY,
        HOW_TO_PLAY_2,
        HOW_TO_PLAY_3,
        AGREEMENT,
        PRIVACY,
        CREDIT,
        MESSAGEBOX_INVITATION,
        MESSAGEBOX_INVITATION_CONF,
        MESSAGEBOX_ADVERT,
        MESSAGEBOX_ADVERT_CONF,
        ITEMSELECT_DIALOG,
        TUTORIAL_4,
        HOW_TO_PLAY_4,
		TOKUTEI,
    }

    public enum Status {Normal, FiveTalkWaitingToken}

    public NextEventDelegate nextEvent;
    /// <summary>
    /// Screens replace this with the result of DicSafeInput.Append when adding keys such as
    /// messageId or heartReason.
    /// </summary>
    public Dictionary<string, string> parameter;
    
    public abstract void SetScreen();
}
