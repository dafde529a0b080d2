/*
 * Drives the menu scene. Start chooses between a title screen and the ranking menu. SelectMenu
 * turns the static menuCursor into a screen object, plus body and header prefabs kept in the
 * UIObject dictionary. Each screen reports back through nextEvent into ShowNextScreen, which plays
 * a transition overlay. It then starts one of five coroutines that tear down the old body or
 * header, wait on ConnectionManager.WaitingConnection and call SelectMenu again. The parameter
 * dictionary carries data from the outgoing screen to the next, and resuming the app can restart
 * this loop after an external token request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIMenuController : MonoBehaviour
{
    /// <summary>
    /// Token and user id must be longer than this to count as valid: a 16-character value passes, a
    /// 15-character one does not.
    /// </summary>
    public const int CheckLength = 15;
    /// <summary>
    /// Checked on resume in OnApplicationPause; when it equals FiveTalkWaitingToken the controller
    /// reads a token and resets it to Normal.
    /// </summary>
    public static UIMenu.Status menuStatus;
    /// <summary>
    /// Static, so other classes can choose the next screen before ShowNextScreen or SelectMenu
    /// runs; Start resets it to TITLE_MENU.
    /// </summary>
    public static UIMenu.State menuCursor = UIMenu.State.TITLE_MENU;
    /// <summary>
    /// Read by the ERROR case of SelectMenu, which sets AlreadyInvited back to None after building
    /// its screen.
    /// </summary>
    public static ErrorKind Error = ErrorKind.None;

    public GameObject NoNetwork;
    public GameObject whiteUIObject;
    public GameObject titleUIObject;

    private GameObject ItemSelectUIObject;

    /// <summary>
    /// Holds the current screen objects under the keys UIBody and UIHeader; the same dictionary
    /// instance is handed to the screen constructors, so screens and the transition coroutines work
    /// on one shared set.
    /// </summary>
    private Dictionary<string, GameObject> UIObject = new Dictionary<string, GameObject>();
    /// <summary>
    /// Copied from the outgoing screen in ShowNextScreen and handed to the next screen in
    /// SelectMenu, so data passes from one screen to the next.
    /// </summary>
    private Dictionary<string, string> parameter;
    private LoginController loginObject;
    private UserNetworkSaveData userNetworkData;
    private UIMenu menu;
    private ConnectionManager connection;

    #region 色
    /// <summary>
    /// Components are written in 0-255 and divided by 255 to get Unity's 0-1 range, e.g. 47/255
    /// gives about 0.184 for red.
    /// </summary>
    private Color MENU_COLOR = new Color(47f, 183f, 143f, 255f) / 255.0f;
    private Color HEART_COLOR = new Color(251f, 116f, 110f, 255f) / 255.0f;
    private Color INVITE_COLOR = new Color(250f, 180f, 92f, 255f) / 255.0f;
    private Color MESSAGE_COLOR = new Color(97f, 135f, 182f, 255f) / 255.0f;
    private Color SETTING_COLOR = new Color(153f, 170f, 170f, 255f) / 255.0f;

    #endregion

    public AppCCloud appCCloud;

    private string titleName = string.Empty;

    public enum ErrorKind
    {
        None,
        AlreadyInvited,
    }

    /// <summary>
    /// Runs before Start, so the menu sound files are loaded and screen sleep is turned off before
    /// any screen is built.
    /// </summary>
    private void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        Common.Sound.LoadFileSound( SoundManager.SceneKind.Menu );

        // Builds the ad client in one chain: enables the App_Ad API, sets the iOS media key, then
        // starts it.
        appCCloud = new AppCCloud()
        .On ( AppCCloud.API.App_Ad )
        .SetMK_iOS ( "YOUR_APPC_MEDIA_KEY" )
        .Start ();
    }

	void Start()
	{
        Log.D("GetHighScores:" +SaveDataManager.Instance.GetHighScores());

        menuCursor = UIMenu.State.TITLE_MENU;

        connection = GameObject.Find("ConnectionManager").GetComponent<ConnectionManager>();
        userNetworkData = UserNetworkSaveData.GetInstance;
        string token = userNetworkData.GetUserToken();
        string userId = userNetworkData.GetGameUserId();
        Log.D("Start's token = " + token);

        if (string.IsNullOrEmpty(userId))
        {
            Log.D("SaveUserGameId is null --> userNetworkData.SaveUserGameId('')");
            userNetworkData.SaveUserGameId(string.Empty);
        }

        if (string.IsNullOrEmpty(token))
        {
            Log.D("SaveUserToken is null  --> userNetworkData.SaveUserToken('')");
            userNetworkData.SaveUserToken(string.Empty);
        }

        // When GetFirstStart reports false, the connection manager is put into its
        // FIRST_CONNECTION state before any screen loads.
        if (!userNetworkData.GetFirstStart())
        {
            Log.D("first start = false");

            connection.SetConnection(ConnectionManager.StateKind.FIRST_CONNECTION);
        }

        // Scheduled through Invoke with zero delay instead of called inline; ShowBanner skips the
        // banner if the cursor has become PLAY_GAME by then.
        Invoke("ShowBanner", 0f);

        loginObject = LoginController.GetInstances();

        // Users without a login see the title screen; logged-in users go straight to RANKING_MENU
        // with no transition overlay.
        if (loginObject.isNOLogin())
        {
            TitleScreenMode();
        }
        else
        {
            menuCursor = UIMenu.State.RANKING_MENU;
            SelectMenu();
        }
	}

    /// <summary>
    /// Polls the Escape key each frame; on Android the back button arrives as Escape.
    /// </summary>
    private void Update()
    {
        InputEscapeKey();
    }

    private void ShowBanner()
    {
        if(menuCursor != UIMenu.State.PLAY_GAME) {
            Common.Advert.ShowBanner();
        }
    }

    /// <summary>
    /// Builds the screen for the current menuCursor. A body prefab is instantiated only when none
    /// is stored, so a transition must remove UIBody for a new body to appear. A stored header is
    /// reused and only rescaled, repositioned and reactivated. The switch then sets the header
    /// title and colour and creates the UIMenu subclass; some cases also pass parameter and call
    /// SetScreen. Cases that do not assign titleName keep the previous title.
    /// </summary>
    public void SelectMenu()
    {
        // Cleared first so that a case that builds no screen, such as LOGIN, leaves menu null and
        // skips the nextEvent hookup at the end.
        menu = null;
        
        GameObject obj = UIMenuPrefab.GetPrefabLink((int)menuCursor);
        // Dictionary.Add would throw on a duplicate key, which is why the body is created only
        // when UIBody is absent.
        if ( null != obj && !UIObject.ContainsKey( "UIBody" ) )
        {
            AddToUIObject( "UIBody", Instantiate( obj ) as GameObject );
        }

        if ( null != UIMenuPrefab.GetPrefabHeader((int)menuCursor) )
        {
            if ( !UIObject.ContainsKey( "UIHeader" ) )
            {
                AddToUIObjectNew( "UIHeader", Instantiate( UIMenuPrefab.GetPrefabHeader((int)menuCursor) ) as GameObject);
            }
            UIObject["UIHeader"].SetActive(true);
            
            // Objects with a RectTransform keep scale 1; other objects are enlarged 32 times in x
            // and y.
            if (UIObject["UIHeader"].GetComponent<RectTransform>() != null)
            {
                UIObject["UIHeader"].transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
                UIObject["UIHeader"].transform.localScale = new Vector3(32f, 32f, 1.0f);
            }
            UIObject["UIHeader"].transform.localPosition = Vector3.zero;

            // Refreshes the heart display as soon as the header is active.
            gameObject.GetComponent<HeartController>().UpdateImmediately();
        }

        Log.D("-> menuCursor = " + menuCursor.ToString());

        switch (menuCursor )
        {
            case UIMenu.State.TITLE_MENU:
                TitleScreenMode();
                break;

            case UIMenu.State.RANKING_MENU:

                titleName = "Home";

                gameObject.GetComponent<HeartController>().ShowHeart();

                Common.Sound.playBGM( Common.Sound.GetBgmFileName(0) );

                menu = new RankingScreen( UIObject );
                menu.parameter = parameter;
                menu.SetScreen();

                // The header prefab receives the colour through SendMessage, so it needs a
                // component with a ChangeColor method taking a Color.
                UIObject["UIHeader"].SendMessage("ChangeColor", MENU_COLOR);
                break;

            case UIMenu.State.RANKING_SEND:

                titleName = "Home";

                menu = new RankingSendConfirmation( UIObject );
                menu.parameter = parameter;
                menu.SetScreen();

                UIObject["UIHeader"].SendMessage("ChangeColor", MENU_COLOR);
                break;

            case UIMenu.State.RANKING_SENT:

                titleName = "Home";

                menu = new RankingHeartSentScreen( UIObject );
                menu.parameter = parameter;

                UIObject["UIHeader"].SendMessage("ChangeColor", MENU_COLOR);
                break;

            case UIMenu.State.HEART_SELECTION:

                titleName = "Heart Get";

                menu = new HeartSelectionScreen( UIObject );

                UIObject["UIHeader"].SendMessage("ChangeColor", HEART_COLOR);
                break;

            case UIMenu.State.HEART_LIST:

                titleName = "Heart Get";

                menu = new HeartListScreen( UIObject );

                UIObject["UIHeader"].SendMessage("ChangeColor", HEART_COLOR);
                break;

            case UIMenu.State.HEART_SEND:

                titleName = "Heart Get";

                menu = new HeartSendConfirmationScreen( UIObject );
                menu.parameter = parameter;
                menu.SetScreen();

                UIObject["UIHeader"].SendMessage("ChangeColor", HEART_COLOR);
                break;

            case UIMenu.State.HEART_SENT:

                titleName = "Heart Get";

                menu = new HeartSentScreen( UIObject );

                UIObject["UIHeader"].SendMessage("ChangeColor", HEART_COLOR);
                break;

            case UIMenu.State.INVITE_LIST:

                titleName = "Invite Friends";

                menu = new InvitationScreen( UIObject );

                UIObject["UIHeader"].SendMessage("ChangeColor", INVITE_COLOR);
                break;

            case UIMenu.State.INVITE_SEND:

                titleName = "Invite Friends";

                menu = new InvitationHeartSendScreen( UIObject );
                menu.parameter = parameter;
                menu.SetScreen();

                UIObject["UIHeader"].SendMessage("ChangeColor", INVITE_COLOR);
                break;

            case UIMenu.State.INVITE_SENT:

                titleName = "Invite Friends";

                menu = new InvitationHeartSentScreen( UIObject );

                UIObject["UIHeader"].SendMessage("ChangeColor", INVITE_COLOR);
                break;

            case UIMenu.State.MESSAGEBOX:

                titleName = "Message Box";

                menu = new MessageBoxScreen( UIObject );

                UIObject["UIHeader"].SendMessage("ChangeColor", MESSAGE_COLOR);
                break;

            case UIMenu.State.MESSAGEBOX_HEART:

                titleName = "Message Box";

                menu = new MessageBoxHeartScreen( UIObject );
                menu.parameter = parameter;
                menu.SetScreen();

                UIObject["UIHeader"].SendMessage("ChangeColor", MESSAGE_COLOR);
                break;

            case UIMenu.State.MESSAGEBOX_HEART_CONF:

                titleName = "Message Box";

                menu = new MessageBoxHeartConfirmScreen( UIObject );
                menu.parameter = parameter;

                UIObject["UIHeader"].SendMessage("ChangeColor", MESSAGE_COLOR);
                break;

            case UIMenu.State.MESSAGEBOX_SEND:

                titleName = "Message Box";

                menu = new MessageBoxSendScreen( UIObject );
                menu.parameter = parameter;
                menu.SetScreen();

                UIObject["UIHeader"].SendMessage("ChangeColor", MESSAGE_COLOR);
                break;

            case UIMenu.State.MESSAGEBOX_SENT:

                titleName = "Message Box";

                menu = new MessageBoxSentScreen( UIObject );

                UIObject["UIHeader"].SendMessage("ChangeColor", MESSAGE_COLOR);
                break;

            case UIMenu.State.MESSAGEBOX_ALL:

                titleName = "Message Box";

                menu = new MessageBoxAllScreen( UIObject );
                menu.parameter = parameter;

                UIObject["UIHeader"].SendMessage("ChangeColor", MESSAGE_COLOR);
                break;

            case UIMenu.State.MESSAGEBOX_ALL_CONF:

                titleName = "Message Box";

                menu = new MessageBoxAllConfirmScreen( UIObject );

                UIObject["UIHeader"].SendMessage("ChangeColor", MESSAGE_COLOR);
                break;

            case UIMenu.State.MESSAGEBOX_INVITATION:

                titleName = "Message Box";

                menu = new MessageBoxInvitationScreen( UIObject );
                menu.parameter = parameter;
                menu.SetScreen();

                UIObject["UIHeader"].SendMessage("ChangeColor", MESSAGE_COLOR);
                break;

            case UIMenu.State.MESSAGEBOX_INVITATION_CONF:

                titleName = "Message Box";

                menu = new MessageBoxInvitationConfirmScreen( UIObject );

                UIObject["UIHeader"].SendMessage("ChangeColor", MESSAGE_COLOR);
                break;

            case UIMenu.State.MESSAGEBOX_ADVERT:

                titleName = "Message Box";

                menu = new MessageBoxAdvertScreen( UIObject );
                menu.parameter = parameter;
                menu.SetScreen();

                UIObject["UIHeader"].SendMessage("ChangeColor", MESSAGE_COLOR);
                break;

            case UIMenu.State.MESSAGEBOX_ADVERT_CONF:

                titleName = "Message Box";

                menu = new MessageBoxAdvertConfirmScreen( UIObject );
                menu.parameter = parameter;
                menu.SetScreen();

                UIObject["UIHeader"].SendMessage("ChangeColor", MESSAGE_COLOR);
                break;

            case UIMenu.State.SETTING:

                titleName = "Setting";

                // Hearts are enabled here before being shown, since the pattern 4 transition
                // (EndAnimationPattern5) disables them.
                gameObject.GetComponent<HeartController>().EnableHeart();

                menu = new SettingScreen( UIObject );

                gameObject.GetComponent<HeartController>().ShowHeart();

                UIObject["UIHeader"].SendMessage("ChangeColor", SETTING_COLOR);
                break;

            case UIMenu.State.ERROR:

                // AlreadyInvited is passed to the error screen once and then cleared, so a later
                // ERROR visit shows the default error screen.
                switch (Error)
                {
                    case ErrorKind.AlreadyInvited:
                        menu = new ErrorScreen( UIObject, Error );
                        Error = ErrorKind.None;
                        break;

                    case ErrorKind.None:
                    default:
                        menu = new ErrorScreen( UIObject );
                        break;
                }

                break;

            case UIMenu.State.PLAY_GAME_ERROR:

                menu = new ErrorGameStartScreen( UIObject );

                break;

            case UIMenu.State.FIVE_TALK_ERROR:

                menu = new ErrorFiveTalk( UIObject );
                menu.parameter = parameter;

                break;

            case UIMenu.State.PLAY_GAME:

                menu = new GameStartScreen( UIObject );

                break;

            case UIMenu.State.CONDITION_OF_USE:

                menu = new ConditionOfUse( UIObject );
                menu.parameter = parameter;
                menu.SetScreen();

                break;

            case UIMenu.State.LOGIN:

                // LOGIN builds no screen: it redirects the cursor to RANKING_MENU and starts
                // transition 3, whose coroutine waits on the connection and then calls SelectMenu
                // again with the new cursor.
                menuCursor = UIMenu.State.RANKING_MENU;

                ShowNextScreen(3);

                break;

            case UIMenu.State.TUTORIAL_1:
                
                // All four tutorial states build the same TutorialScreen class; the body prefab
                // above is looked up per state.
                menu = new TutorialScreen( UIObject );
                
                break;

            case UIMenu.State.TUTORIAL_2:
                
                menu = new TutorialScreen( UIObject );
                
                break;

            case UIMenu.State.TUTORIAL_3:
                
                menu = new TutorialScreen( UIObject );
                
                break;

            case UIMenu.State.TUTORIAL_4:
                
                menu = new TutorialScreen( UIObject );
                
                break;

            case UIMenu.State.AGREEMENT:
                
                menu = new Agreement( UIObject );

                break;

            case UIMenu.State.HOW_TO_PLAY:
            case UIMenu.State.HOW_TO_PLAY_2:
            case UIMenu.State.HOW_TO_PLAY_3:
            case UIMenu.State.HOW_TO_PLAY_4:

                menu = new HowToPlay( UIObject );
                
                break;
            case UIMenu.State.PRIVACY:

                menu = new Privacy( UIObject );

                break;

            case UIMenu.State.TOKUTEI:

                menu = new Tokutei( UIObject );

                break;
            case UIMenu.State.ITEMSELECT_DIALOG:

                titleName = "Stage";

                menu = new ItemSelectDialogScreen( UIObject );
                menu.parameter = parameter;

                break;
        }

        // Header text is updated only when a header exists, since a state may have no header
        // prefab.
        if(UIObject.ContainsKey("UIHeader") && UIObject["UIHeader"] != null ) { 
            UIObject["UIHeader"].GetComponent<UIHeaderController>().UpdateHeaderText(titleName);

            UIObject["UIHeader"].GetComponent<UIHeaderController>().UpdateHeaderAll();
        }

        // The ad banner is told the new cursor after every screen change.
        Common.Advert.BannerActivity(menuCursor);

        // Wiring nextEvent lets the screen call ShowNextScreen with an animation pattern when the
        // user moves on.
        if(menu != null) {
            menu.nextEvent = ShowNextScreen;
        }
    }

    /// <summary>
    /// Chooses between two title prefabs. A token and user id both longer than CheckLength load the
    /// login title; otherwise the unregistered title is shown. AlterUIObject overwrites the UIBody
    /// entry instead of adding, so it works whether or not a body is already stored. Both title
    /// screens receive only the body object, not the whole dictionary.
    /// </summary>
    private void TitleScreenMode()
    {
        string token = userNetworkData.GetUserToken();
        string userId = userNetworkData.GetGameUserId();
        Log.D("userToken = " + token);
        Log.D("length:"+token.Length);
        Log.D("userID = " + userId);
        Log.D("length:"+userId.Length);
        if ( null != token && token != string.Empty && token.Length > CheckLength && null != userId && userId != string.Empty && userId.Length > CheckLength )
        {
            AlterUIObject( "UIBody", Instantiate( Resources.Load( UIMenuPrefab.TITLE_USER_LOGIN ) ) as GameObject );
            menu = new TitleScreenLogin( UIObject["UIBody"] );
        }
        else
        {
            AlterUIObject( "UIBody", Instantiate( Resources.Load( UIMenuPrefab.TITLE_UNREGISTERED ) ) as GameObject );
            menu = new TitleScreen( UIObject["UIBody"] );
        }

        menu.nextEvent = ShowNextScreen;
    }

    /// <summary>
    /// Starts a transition: saves the outgoing screen's parameter, instantiates the overlay prefab,
    /// moves its children to the ChangeScreenFadeOut layer and starts the matching coroutine.
    /// Patterns above 2 reuse overlay 2, e.g. pattern 4 loads Ui/TRN__UI_2 and runs
    /// EndAnimationPattern5.
    /// </summary>
    private void ShowNextScreen( int animationPattern )
    {
        // When menu is null, as after LOGIN, the previous parameter is kept.
        if(menu != null) {
            parameter = menu.parameter;
        }

        int selectAnimPattern = animationPattern;
        if( animationPattern > 2) {
            selectAnimPattern = 2;
        }

        whiteUIObject = Instantiate( Resources.Load( "Ui/TRN__UI_"+selectAnimPattern ) ) as GameObject;

        whiteUIObject.GetComponent<Animator>().enabled = true;
        for(int i = 0; i < whiteUIObject.transform.childCount; i++ ) {
            whiteUIObject.transform.GetChild(i).gameObject.layer = LayerMask.NameToLayer("ChangeScreenFadeOut");
        }

        // The coroutine names do not follow the numbers: 0 runs EndAnimationPattern3, 1 runs 2, 2
        // runs 1, 3 runs 4, 4 runs 5. Any other value starts no coroutine, so SelectMenu is not
        // called.
        switch( animationPattern )
        {
            case 4:
            StartCoroutine("EndAnimationPattern5");
            break;

            case 3:
            StartCoroutine("EndAnimationPattern4");
            break;

            case 2:
            StartCoroutine("EndAnimationPattern1");
            break;

            case 1:
            StartCoroutine("EndAnimationPattern2");
            break;

            case 0:
            StartCoroutine("EndAnimationPattern3");
            break;
        }
    }

    /// <summary>
    /// Pattern 0: after 0.3 s it removes the body and shows a loading object. It hands parameter to
    /// the connection manager and waits for WaitingConnection, then waits 1 s before removing the
    /// overlay and building the next screen. It is the only pattern that passes parameter to the
    /// connection, and it leaves the header in place.
    /// </summary>
    IEnumerator EndAnimationPattern3()
    {
        yield return new WaitForSeconds(0.3f);

        GameObject.Destroy( UIObject[ "UIBody" ] );
        // Removing the key, not just destroying the object, makes SelectMenu instantiate a fresh
        // body.
        UIObject.Remove( "UIBody" );

        GameObject loadingObject = Instantiate( Resources.Load("Ui/Loading_0") ) as GameObject;

        connection.parameter = parameter;

        yield return StartCoroutine( connection.WaitingConnection() );

        if( loadingObject != null ) {
            GameObject.Destroy(loadingObject);
        }
        
        yield return new WaitForSeconds(1f);

        if( whiteUIObject != null ) {
            GameObject.Destroy(whiteUIObject);
        }

        SelectMenu();
    }

    /// <summary>
    /// Pattern 2: like pattern 0 but checks for a body first, hides the header before the
    /// connection wait and waits 0.5 s afterwards.
    /// </summary>
    IEnumerator EndAnimationPattern1()
    {
        yield return new WaitForSeconds(0.3f);

        if (UIObject.ContainsKey("UIBody"))
        {
            GameObject.Destroy(UIObject["UIBody"]);
            UIObject.Remove("UIBody");
        }

        GameObject loadingObject = Instantiate(Resources.Load("Ui/Loading_0")) as GameObject;

        if (UIObject.ContainsKey("UIHeader"))
        {
            UIObject["UIHeader"].SetActive(false);
        }

        yield return StartCoroutine(connection.WaitingConnection());

        if( loadingObject != null )
        {
            GameObject.Destroy(loadingObject);
        }

        yield return new WaitForSeconds(0.5f);

        if (whiteUIObject != null)
        {
            GameObject.Destroy(whiteUIObject);
        }

        SelectMenu();
    }

    /// <summary>
    /// Pattern 1: hides the header only after the connection wait and builds the next screen with
    /// no extra delay.
    /// </summary>
    IEnumerator EndAnimationPattern2()
    {
        yield return new WaitForSeconds(0.3f);

        if (UIObject.ContainsKey("UIBody"))
        {
            GameObject.Destroy(UIObject["UIBody"]);
            UIObject.Remove("UIBody");
        }

        GameObject loadingObject = Instantiate(Resources.Load("Ui/Loading_0")) as GameObject;

        yield return StartCoroutine(connection.WaitingConnection());

        if (UIObject.ContainsKey("UIHeader"))
        {
            UIObject["UIHeader"].SetActive(false);
        }

        if (loadingObject != null)
        {
            GameObject.Destroy(loadingObject);
        }

        if (whiteUIObject != null)
        {
            GameObject.Destroy(whiteUIObject);
        }

        SelectMenu();
    }

    /// <summary>
    /// Pattern 3: keeps body and header, so SelectMenu finds UIBody still stored and builds no new
    /// body; only the overlay is removed after the connection wait.
    /// </summary>
    IEnumerator EndAnimationPattern4()
    {
        yield return StartCoroutine( connection.WaitingConnection() );

        if( whiteUIObject != null ) {
            GameObject.Destroy(whiteUIObject);
        }
        
        SelectMenu();
    }

    /// <summary>
    /// Pattern 4: also turns off the heart display and destroys the header instead of hiding it, so
    /// SelectMenu instantiates the header from the new state's prefab.
    /// </summary>
    IEnumerator EndAnimationPattern5()
    {
        yield return new WaitForSeconds(0.3f);

        if (UIObject.ContainsKey("UIBody"))
        {
            GameObject.Destroy(UIObject["UIBody"]);
            UIObject.Remove("UIBody");
        }

        gameObject.GetComponent<HeartController>().DisableHeart();

        GameObject loadingObject = Instantiate(Resources.Load("Ui/Loading_0")) as GameObject;

        yield return StartCoroutine(connection.WaitingConnection());

        if (UIObject.ContainsKey("UIHeader"))
        {
            GameObject.Destroy(UIObject["UIHeader"]);
            UIObject.Remove("UIHeader");
        }

        if (loadingObject != null)
        {
            GameObject.Destroy(loadingObject);
        }

        if (whiteUIObject != null)
        {
            GameObject.Destroy(whiteUIObject);
        }

        SelectMenu();
    }

    /// <summary>
    /// Lets other components remove the transition overlay early.
    /// </summary>
    public void DeleteWhite()
    {
        if( whiteUIObject != null ) {
            GameObject.Destroy(whiteUIObject);
        }
    }

    /// <summary>
    /// Loads the game scene after a 2 s delay.
    /// </summary>
    public void ChangeScene()
    {
        StartCoroutine( "AdjustChangeScene" );
    }
    
    IEnumerator AdjustChangeScene()
    {
        yield return new WaitForSeconds(2f);
        Application.LoadLevel( "game" );
    }

    /// <summary>
    /// Saves PlayerPrefs when the app goes to the background; on resume, handles a pending external
    /// token request.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            PlayerPrefs.Save();
        }
        else
        {
            if (menuStatus == UIMenu.Status.FiveTalkWaitingToken)
            {
                string token = string.Empty;
                // The status is reset before reading, so a later resume does not repeat the
                // request handling.
                menuStatus = UIMenu.Status.Normal;

                token = FiveTalkAndroidAPI.GetTokenData();

                // A token longer than CheckLength logs the user in, clears the game id and routes
                // through LOGIN, which SelectMenu turns into RANKING_MENU; any other result
                // returns to the title via pattern 2.
                if (token != null && token != string.Empty && token.Length > CheckLength)
                {
                    UserNetworkSaveData.GetInstance.SaveUserToken(token);
                    LoginController.GetInstances().SetUserStatus("login");
                    userNetworkData.SaveUserGameId(string.Empty);

                    menuCursor = UIMenu.State.LOGIN;
                    ShowNextScreen(2);
                }
                else
                {
                    menuCursor = UIMenu.State.TITLE_MENU;
                    ShowNextScreen(2);
                }
            }
        }
    }

    private void InputEscapeKey()
    {
        // Shows an exit confirmation banner and passes CloseGame as the callback for confirming.
        if (Input.GetKeyDown(KeyCode.Escape))
        {    
            //ゲーム終了確認バナー表示
            Common.Advert.ShowGameclose(CloseGame);
        }
    }
    
    /// ゲーム終了処理
    private void CloseGame() {
        //---アプリを終了する
        Application.Quit();
        // Application.Quit is ignored in the editor, where only this log line appears.
        Debug.Log("Game is closed");
    }

    /// <summary>
    /// Debug overlay switch; while false, OnGUI draws nothing.
    /// </summary>
    private bool ShowLog = false;

    /// <summary>
    /// Debug panel with buttons to clear the log, reset the user to the unregistered title and load
    /// the game scene directly, plus a text area showing Log.Text.
    /// </summary>
    protected virtual void OnGUI()
    {
        if(ShowLog == false) {
            return;
        }

        if (GUI.Button(new Rect(64 * 2, 32, 96, 64), "Clear"))
        {
            Log.Text = string.Empty;
        }

        // Destroys body and header and clears the saved token before SelectMenu, so
        // TitleScreenMode sees a zero-length token and loads the unregistered title.
        if (GUI.Button(new Rect(432, 32, 96, 64), "five talk kaijo"))
        {
            menuCursor = UIMenu.State.TITLE_MENU;

            if (UIObject.ContainsKey("UIBody"))
            {
                Destroy( UIObject[ "UIBody" ]);
                UIObject.Remove( "UIBody" );
            }

            if( UIObject.ContainsKey("UIHeader"))
            {
                Destroy( UIObject["UIHeader"]);
                UIObject.Remove( "UIHeader" );
            }

            userNetworkData.SaveUserToken(string.Empty);
            Common.Cache.ClearInvitedList();
            
            SelectMenu();
        }

        if (GUI.Button(new Rect(560, 32, 96, 64), "free play"))
        {
            Application.LoadLevel( "game" );
        }

        GUI.TextArea(new Rect(16.0f, 128.0f, 64.0f * 8.0f, 64.0f * 10.0f), Log.Text);
    }

    /// <summary>
    /// Parents the object under the object named Canvas, scales it like the header in SelectMenu
    /// and places it 100 units forward locally; Add throws if the name is already stored.
    /// </summary>
    void AddToUIObject(string name, GameObject go)
    {
        go.transform.parent = GameObject.Find("Canvas").transform;

        if (go.GetComponent<RectTransform>() != null)
        {
            go.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            go.transform.localScale = new Vector3(32f, 32f, 1.0f);
        }

        go.transform.localPosition = Vector3.zero + Vector3.forward * 100;
        go.SetActive(true);
        UIObject.Add(name, go);
    }

    /// <summary>
    /// Same as AddToUIObject except the object sits at the local origin; SetParent with true keeps
    /// the world position, as the parent setter does.
    /// </summary>
    void AddToUIObjectNew(string name, GameObject go)
    {
        go.transform.SetParent ( GameObject.Find ( "Canvas" ).transform, true );

        if (go.GetComponent<RectTransform>() != null)
        {
            go.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            go.transform.localScale = new Vector3(32f, 32f, 1.0f);
        }

        go.transform.localPosition = Vector3.zero;
        go.SetActive(true);
        UIObject.Add(name, go);
    }

    /// <summary>
    /// Same placement as AddToUIObjectNew, but assigns through the indexer, so an existing entry is
    /// replaced instead of causing an exception.
    /// </summary>
    void AlterUIObject(string name, GameObject go)
    {
        go.transform.parent = GameObject.Find("Canvas").transform;

        if (go.GetComponent<RectTransform>() != null)
        {
            go.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            go.transform.localScale = new Vector3(32f, 32f, 1.0f);
        }

        go.transform.localPosition = Vector3.zero;
        go.SetActive(true);
        UIObject[name] = go;
    }
    
    /// <summary>
    /// The cast holds only while menuCursor is ITEMSELECT_DIALOG, the state in which SelectMenu
    /// builds an ItemSelectDialogScreen.
    /// </summary>
    public void UpdateItemBeforePurchase()
    {
        if( menuCursor == UIMenu.State.ITEMSELECT_DIALOG )
            ((ItemSelectDialogScreen)menu).UnselectAllItem();
    }
    
    /// <summary>
    /// Refreshes all items in the dialog after a purchase, under the same cursor check.
    /// </summary>
    public void UpdateItemAfterPurchase()
    {
        if( menuCursor == UIMenu.State.ITEMSELECT_DIALOG )
        {
            ((ItemSelectDialogScreen)menu).updateAllItem();
        }
    }

}
