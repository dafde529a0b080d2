/*
 * Connects the app to Tapjoy and logs the plugin's callbacks. Awake subscribes every handler to
 * the static TapjoyPlugin events and OnDisable removes them, so the handlers are attached before
 * Start sends the connect request. Start makes sure a TapjoyPlugin object exists, then connects
 * with platform-specific logging options; platforms other than Android and iOS never connect. A
 * successful connect requests the point balance and sends a preloaded "video_unit" event with this
 * object as its listener. That event is recreated each time its content closes, so the next video
 * is already loading. Pause and resume are forwarded to the plugin unless ShowOffers has flagged
 * an expected transition, which the next resume ends.
 */
using UnityEngine;


public class TapJoyClass : MonoBehaviour, ITapjoyEvent
{
	private const string ENABLE_LOGGING_IOS = "TJC_OPTION_ENABLE_LOGGING";
	private const string ENABLE_LOGGING_ANDROID = "enable_logging";
	/// <summary>
	/// Set by ShowOffers; while it is true, OnApplicationPause forwards neither pause nor resume to
	/// the plugin, until the resume that ends the offer wall.
	/// </summary>
	private bool shouldTransition;
	/// <summary>
	/// The current preloaded video event; it is replaced by a fresh instance after each of its
	/// displays ends.
	/// </summary>
	private TapjoyEvent directPlayEvent;
	private TapjoyEvent sampleEvent;
	
	void Start(){
		if (Application.platform == RuntimePlatform.Android) {
			// Attaches the calling thread to the Java VM before any plugin call reaches native
			// Android code.
			AndroidJNI.AttachCurrentThread();
		}

		// Reuses a TapjoyPlugin object already in the scene, so a second plugin component is not
		// added.
		var go = GameObject.Find ("TapjoyPlugin");
		if (go == null) {
			go = new GameObject ("TapjoyPlugin");
			go.AddComponent<TapjoyPlugin>();
		}

		// Options passed with the connect request; the keys differ per platform, which is why
		// Android and iOS fill them separately.
		var connectOptions = new System.Collections.Generic.Dictionary<string, object>();
		if(Application.platform == RuntimePlatform.Android)
		{
			connectOptions.Add(ENABLE_LOGGING_ANDROID, true);
			TapjoyPlugin.RequestTapjoyConnect("YOUR_TAPJOY_ANDROID_APP_ID", "YOUR_TAPJOY_SECRET_KEY", connectOptions);
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			connectOptions.Add(ENABLE_LOGGING_IOS, true);
			connectOptions.Add("TJC_OPTION_COLLECT_MAC_ADDRESS", "1");
			TapjoyPlugin.RequestTapjoyConnect("YOUR_TAPJOY_IOS_APP_ID", "YOUR_TAPJOY_SECRET_KEY", connectOptions);
		}
	}
	
	
	void Awake()
	{
		Log.D("C#: Awaking and adding Tapjoy Events");
		//add all the Tapjoy events. Yes, it is this easy
		TapjoyPlugin.connectCallSucceeded += HandleTapjoyConnectSuccess;
		TapjoyPlugin.connectCallFailed += HandleTapjoyConnectFailed;
		TapjoyPlugin.getTapPointsSucceeded += HandleGetTapPointsSucceeded;
		TapjoyPlugin.getTapPointsFailed += HandleGetTapPointsFailed;
		TapjoyPlugin.spendTapPointsSucceeded += HandleSpendTapPointsSucceeded;
		TapjoyPlugin.spendTapPointsFailed += HandleSpendTapPointsFailed;
		TapjoyPlugin.awardTapPointsSucceeded += HandleAwardTapPointsSucceeded;
		TapjoyPlugin.awardTapPointsFailed += HandleAwardTapPointsFailed;
		TapjoyPlugin.tapPointsEarned += HandleTapPointsEarned;
		TapjoyPlugin.getFullScreenAdSucceeded += HandleGetFullScreenAdSucceeded;
		TapjoyPlugin.getFullScreenAdFailed += HandleGetFullScreenAdFailed;
		TapjoyPlugin.videoAdStarted += HandleVideoAdStarted;
		TapjoyPlugin.videoAdFailed += HandleVideoAdFailed;
		TapjoyPlugin.videoAdCompleted += HandleVideoAdCompleted;
		TapjoyPlugin.viewOpened += HandleViewOpened;
		TapjoyPlugin.viewClosed += HandleViewClosed;
		TapjoyPlugin.showOffersFailed += HandleShowOffersFailed;
	}
	
	
	void OnApplicationPause( bool pause )
	{
		Log.D("C#: Application Pause: "+pause+" expected transition: "+shouldTransition);
		
		// Only fire sessions if this pause wasn't from an expected transition
		if( !shouldTransition )
		{
			if( pause )
				TapjoyPlugin.AppPause();
			else
				TapjoyPlugin.AppResume();
		}
		// The return from the offer wall ends the expected transition.
		if( !pause )
			shouldTransition = false;
	}
	
	
	void OnDisable()
	{
		// Removes the same handlers Awake added; because the events are static, leaving them
		// attached would keep calling into this component after it is disabled.
		Log.D("C#: Disabling and removing Tapjoy Events");
		
		// remove all our events when this script goes away
		TapjoyPlugin.connectCallSucceeded -= HandleTapjoyConnectSuccess;
		TapjoyPlugin.connectCallFailed -= HandleTapjoyConnectFailed;
		TapjoyPlugin.getTapPointsSucceeded -= HandleGetTapPointsSucceeded;
		TapjoyPlugin.getTapPointsFailed -= HandleGetTapPointsFailed;		
		TapjoyPlugin.spendTapPointsSucceeded -= HandleSpendTapPointsSucceeded;
		TapjoyPlugin.spendTapPointsFailed -= HandleSpendTapPointsFailed;
		TapjoyPlugin.awardTapPointsSucceeded -= HandleAwardTapPointsSucceeded;
		TapjoyPlugin.awardTapPointsFailed -= HandleAwardTapPointsFailed;
		TapjoyPlugin.tapPointsEarned -= HandleTapPointsEarned;
		TapjoyPlugin.getFullScreenAdSucceeded -= HandleGetFullScreenAdSucceeded;
		TapjoyPlugin.getFullScreenAdFailed -= HandleGetFullScreenAdFailed;
		TapjoyPlugin.videoAdStarted -= HandleVideoAdStarted;
		TapjoyPlugin.videoAdFailed -= HandleVideoAdFailed;
		TapjoyPlugin.videoAdCompleted -= HandleVideoAdCompleted;
		TapjoyPlugin.viewOpened -= HandleViewOpened;
		TapjoyPlugin.viewClosed -= HandleViewClosed;
		TapjoyPlugin.showOffersFailed -= HandleShowOffersFailed;

	}
	
	
	// use this to set the user's id for awarding virtual currency
	public void SetUserId( string gameUserId )
	{
		TapjoyPlugin.SetUserID( gameUserId );
	}
	

	#region Connect Events
	
	public void HandleTapjoyConnectSuccess()
	{
		Log.D("C#: HandleTapjoyConnectSuccess");
		// not all card games have virtual currency, but Tapjoy allows you to track your currency within our system with functions like GetTapPoints.
		TapjoyPlugin.GetTapPoints();
		
		// preload ads, right away in this example
		// 広告リクエストをアプリの起動直後に送ります。
		directPlayEvent = new TapjoyEvent("video_unit", this);
		// Preloading requests content ahead of display; SendEventSucceeded and ContentIsReady on
		// this object report the outcome.
		directPlayEvent.EnablePreload(true);
		directPlayEvent.Send();
	}
	
	
	/// <summary>
	/// This handler and the other connect, points, ad and view handlers only write to the log,
	/// except HandleTapPointsEarned, which also shows the plugin's default alert.
	/// </summary>
	public void HandleTapjoyConnectFailed()
	{
		Log.D("C#: HandleTapjoyConnectFailed");
	}


	void HandleGetTapPointsSucceeded( int points )
	{
		Log.D("C#: HandleGetTapPointsSucceeded: "+points );
	}


	public void HandleGetTapPointsFailed()
	{
		Log.D("C#: HandleGetTapPointsFailed");
	}
	
	
	public void HandleSpendTapPointsSucceeded( int points )
	{
		Log.D("C#: HandleSpendTapPointsSucceeded: "+points );
	}
	
	
	public void HandleSpendTapPointsFailed()
	{
		Log.D("C#: HandleSpendTapPointsFailed");
	}
	
	
	// Called on successful virtual currency award
	public void HandleAwardTapPointsSucceeded()
	{
		Log.D("C#: HandleAwardTapPointsSucceeded");
	}
	
	
	public void HandleAwardTapPointsFailed()
	{
		Log.D("C#: HandleAwardTapPointsFailed");
	}
	
	
	// Called for both direct and offer wall currency awards.
	public void HandleTapPointsEarned( int points )
	{
		Log.D("C#: CurrencyEarned: "+points);
		// Shows the plugin's own earned-currency alert; no balance is kept on the game side here.
		TapjoyPlugin.ShowDefaultEarnedCurrencyAlert();
	}
	
	
	public void HandleGetFullScreenAdSucceeded()
	{
		Log.D("C#: HandleGetFullScreenAdSucceeded");
	}
	
	
	public void HandleGetFullScreenAdFailed()
	{
		Log.D("C#: HandleGetFullScreenAdFailed");
	}
	
	
	public void HandleVideoAdStarted()
	{
		Log.D("C#: HandleVideoAdStarted");
	}
	
	
	public void HandleVideoAdFailed()
	{
		Log.D("C#: HandleVideoAdFailed");
	}
	
	
	// called regardless of whether award is received.
	public void HandleVideoAdCompleted()
	{
		Log.D("C#: HandleVideoAdCompleted");
	}
	
	
	// List of possible Tapjoy views that have open/close functions 
	//   TJC_AD_BANNER
	//   TJC_AD_SHOW_FULLSCREEN
	//   TJC_AD_SHOW_VIDEO_AD
	//   TJC_OFFER_WALL
	public void HandleViewOpened( TapjoyViewType viewType )
	{
		Log.D("C#: HandleViewOpened");
	}
	
	
	public void HandleViewClosed( TapjoyViewType viewType )
	{
		Log.D("C#: HandleViewClosed");
	}
	
	
	public void HandleShowOffersFailed()
	{
		Log.D("C#: HandleShowOffersFailed");
	}
	
	#endregion Connect Events
	
	
	#region TapjoyEvent Handlers
	
	// called when <contentIsAvailable> updates
	public void SendEventSucceeded( TapjoyEvent tapjoyEvent, bool contentIsAvailable )
	{
		// The handlers in this region are ITapjoyEvent callbacks, invoked for events created with
		// this object as listener, such as the video event.
		Log.D("C#: SendEventSucceeded, contentIsAvailable: "+contentIsAvailable+" for event: "+tapjoyEvent.GetName());
	}
	
	
	// called when content is received (if preloaded)
	public void ContentIsReady( TapjoyEvent tapjoyEvent, int status )
	{
		Log.D("C#: ContentIsReady for event: "+tapjoyEvent.GetName()+" with status: "+status);
	}
	
	
	// called when a content request has failed with some error
	public void SendEventFailed( TapjoyEvent tapjoyEvent, string error )
	{
		Log.D("C#: SendEventFailed for event: "+tapjoyEvent.GetName()+" with error: "+error);
	}
	
	
	// called when the content is visible
	public void ContentDidAppear( TapjoyEvent tapjoyEvent )
	{
		Log.D("C#: ContentDidAppear for event: "+tapjoyEvent.GetName());
	}
	
	
	// called when the content goes away
	public void ContentDidDisappear( TapjoyEvent tapjoyEvent )
	{
		Log.D("C#: ContentDidDisappear for event: "+tapjoyEvent.GetName());
		// Matches by name, so whenever a "video_unit" event closes, a new preloaded request is
		// sent and one video stays ready for the next display.
		if(tapjoyEvent.GetName() == directPlayEvent.GetName()){
			directPlayEvent = new TapjoyEvent("video_unit", this);
			directPlayEvent.EnablePreload(true);
			directPlayEvent.Send();
		}
	}
	
	
	// called when there is content to show, do so now
	// 広告画面からアプリに戻ってきたときにコールされます。
	// ゲーム側で動画視聴後の処理をこのメソッドに記述することができます。
	public void DidRequestAction( TapjoyEvent tapjoyEvent, TapjoyEventRequest request )
	{
		Log.D("C#: DidRequestAction type:"+request.type+", identifier:"+request.identifier+", quantity:"+request.quantity);
		// Completes the request right after logging; no reward or game-side action is taken here.
		request.EventRequestCompleted();
	}
	
	#endregion TapjoyEvent Handlers
	
	
	public void ShowOffers()
	{
		// Set before opening the offer wall so the pause it causes is not reported as a session
		// pause; the resume that follows sets it back to false.
		shouldTransition = true;
		TapjoyPlugin.ShowOffers();
	}

}
