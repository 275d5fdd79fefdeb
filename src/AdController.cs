/*
 * Picks and shows ads from three SDKs (AdMob, Chartboost, AppLovin) from one persistent object
 * that other screens reach through SharedInstance. Start, outside the editor, sets up AppLovin and
 * schedules caching of interstitials and rewarded videos. From the fourth launch on, it also
 * schedules a fullscreen ad, and Update tries one about every 300 seconds. Each Show method
 * returns true only when its network had an ad ready; otherwise it starts a load, so callers chain
 * them with || and fall through to the next network. Rewarded completions from any network are
 * reported through the static onRewardedVideoAd event.
 */
using GoogleMobileAds;
using GoogleMobileAds.Api;
using ChartboostSDK;
using System;
using UnityEngine;
using UnityEngine.UI;

public class AdController : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake to the one instance that is kept; callers that run before any Awake get null.
	/// </summary>
	private static AdController sharedInstance = null;

	/// <summary>
	/// Null until the first RequestAdmobInterstitial call, made by CacheInterstitials or
	/// ShowAdmobFullscreenAd; each request replaces the object.
	/// </summary>
	private InterstitialAd admobInterstitialAd;
	private BannerView admobBannerView;
	/// <summary>
	/// The banner state last asked for, kept apart from the view because a banner that finishes
	/// loading after Show or Hide calls must still end up in that state.
	/// </summary>
	private bool canShowBanner = false;


	private const string Admob_iOS_Banner_ID = "";
	private const string Admob_iOS_Interestitial_ID = "";
	private const string Admob_Android_Banner_ID = "YOUR_ADMOB_ANDROID_BANNER_ID";
	private const string Admob_Android_Interestitial_ID = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";
	private const string Unity_Ads_iOS_GAME_ID = "";
	private const string Unity_Ads_Android_GAME_ID = "";
	private const string Unity_Ads_VIDEO_PLACEMENT_ID = "defaultZone";
	private const string Unity_Ads_REWARDED_VIDEO_PLACEMENT_ID = "rewardedVideo";
	private const AdPosition bannerPosition = AdPosition.Bottom;
	
	// PlayerPrefs
	private const string App_Launches = "PREFS_App_Launches";

	/// <summary>
	/// Optional on-screen log target; AddLog skips it when unassigned.
	/// </summary>
	public Text logText;
	public bool InternalLoggingEnabled = true;
	public bool ExternalLoggingEnabled = true;
	public bool isAdsEnabled = true;
	private string AppLovin_SDK_KEY = string.Empty;

	/// <summary>
	/// Seconds of scaled game time between timer-driven ad attempts in Update.
	/// </summary>
	private float showAdAt = 300;
	/// <summary>
	/// Seconds accumulated since the last timer attempt.
	/// </summary>
	private float time = 0;

	void Awake ()
	{
		// A second copy, made when the scene loads again, destroys itself, so the kept one alone
		// handles ad events.
		if (sharedInstance) {
			Destroy (gameObject);
			return;
		}
		sharedInstance = this;
		DontDestroyOnLoad (this.gameObject);
	}

	void Start ()
	{

		// SDK calls are skipped in the editor; isEditor only recognizes the macOS and Windows
		// editors.
		if(!isEditor())
		{
			AppLovin.SetSdkKey(AppLovin_SDK_KEY);
			AppLovin.InitializeSdk();
			AppLovin.SetUnityAdListener(gameObject.name);

			// Caching starts at 2 s, two seconds before the launch ad below, giving the networks a
			// head start on loading.
			Invoke ("CacheInterstitials", 2);
			Invoke ("CacheRewardedVideos", 2);

			// Launch count kept in PlayerPrefs. Trace: stored 0, 1 and 2 become 1, 2 and 3 on the
			// first three launches, with no ad. From the fourth launch the stored 3 passes the
			// check, an ad is tried at 4 s and the count stays at 3.
			int launches = PlayerPrefs.GetInt (App_Launches, 0);
			if (launches > 2) {
				Invoke ("ShowBestFullscreenAd", 4);
			} else {
				launches++;
				PlayerPrefs.SetInt (App_Launches, launches);
			}
		}

		Chartboost.setShouldDisplayLoadingViewForMoreApps (true);
	}



	/// <summary>
	/// Chartboost events are static, so each copy subscribes while enabled. The matching removals
	/// in OnDisable stop a disabled or destroyed copy, including the duplicate that Awake destroys,
	/// from still getting callbacks.
	/// </summary>
	void OnEnable() {
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;
		Chartboost.didFailToLoadMoreApps += didFailToLoadMoreApps;
		Chartboost.didCacheMoreApps += didCacheMoreApps;
		Chartboost.didCloseMoreApps +=  didCloseMoreApps;
		Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
		Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
	}
	
	void OnDisable() {
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		Chartboost.didCacheInterstitial -= didCacheInterstitial;
		Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
		Chartboost.didFailToLoadMoreApps -= didFailToLoadMoreApps;
		Chartboost.didCacheMoreApps -= didCacheMoreApps;
		Chartboost.didCloseMoreApps  -=  didCloseMoreApps;
		Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
		Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
	}

	/// <summary>
	/// Releases the AdMob ad objects; on a destroyed duplicate both fields are still null and
	/// nothing happens.
	/// </summary>
	void OnDestroy()
	{
		if (admobInterstitialAd != null)
		{
			admobInterstitialAd.Destroy();
		}
		
		if (admobBannerView != null)
		{
			admobBannerView.Destroy();
		}
	}
	
	void Update(){

		// Time.deltaTime is scaled, so the timer stops while timeScale is 0, as
		// Dialogue.PauseScene sets it. At about 60 frames per second, 300 s is roughly 18000
		// frames. Any overshoot past 300 is dropped on reset.
		if (time > showAdAt) {
			time = 0;

			// AppLovin is tried first; Chartboost is asked only if AppLovin had nothing, and AdMob
			// isn't tried here. The timer resets whether or not an ad showed.
			if(ShowAppLovinFullScreenAd() || ShowChartboostFullscreenAd())
			{
				AddLog("Timer has shown ads");
			}
		} else {
			time += Time.deltaTime;
		}
	}	
	
	/// <summary>
	/// Raised with Completed and a message when a Chartboost or AppLovin rewarded video finishes,
	/// or at once in the editor from ShowBestRewardedVideo.
	/// </summary>
	public static event Action<AdStatus, string> onRewardedVideoAd;

	public static AdController SharedInstance(){
		return sharedInstance;
	}

	public static bool isEditor()
	{
		return Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor;
	}
	

	#region Chartboost
	void didDisplayInterstitial(CBLocation location) {
		AddLog("CB didDisplayInterstitial: " + location);

	}
	
	void didFailToLoadInterstitial(CBLocation location, CBImpressionError error) {
		AddLog(string.Format("CB didFailToLoadInterstitial: {0} at location {1}", error, location));
	}
	
	void didCacheInterstitial(CBLocation location) {
		AddLog("CB didCacheInterstitial: " + location);
	}
	
	void didFailToLoadMoreApps(CBLocation location, CBImpressionError error) {
		AddLog(string.Format("CB didFailToLoadMoreApps: {0} at location: {1}",  error, location));
	}

	void didCloseMoreApps(CBLocation location) {
		AddLog(string.Format("CB didCloseMoreApps at location: {0}",  location));

		// Closing More Apps chains straight into a fullscreen ad.
		ShowMoreAppsCloseAd();
	}
	void didCacheMoreApps(CBLocation location) {
		AddLog(string.Format("CB didCacheMoreApps at location: {0}", location));
	}
	void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error) {
		AddLog(string.Format("CB didFailToLoadRewardedVideo: {0} at location {1}", error, location));
	}
	
	void didCacheRewardedVideo(CBLocation location) {
		AddLog("CB didCacheRewardedVideo: "+location);
	}
	void didCompleteRewardedVideo(CBLocation location, int reward) {
		AddLog(string.Format("CB didCompleteRewardedVideo: reward {0} at location {1}", reward, location));
		if (onRewardedVideoAd != null) {
			onRewardedVideoAd (AdStatus.Completed,"CB Rewarded Video Ad was successfully Completed.");
		}
	}
	#endregion
	
	#region AppLovin
	/// <summary>
	/// Receives AppLovin event strings sent to the object named in SetUnityAdListener in Start. The
	/// two if chains are independent, so each string is checked against both the interstitial and
	/// the rewarded cases. Every case except LOADINTERFAILED is matched as a substring.
	/// </summary>
	void onAppLovinEventReceived(string ev) {
		if (ev.Contains("DISPLAYEDINTER")) {
			AddLog ("AppLovin Shown");

		} else if (ev.Contains("HIDDENINTER")) {
			// Once a shown interstitial is hidden, the next one is preloaded so a later show finds
			// it ready.
			AppLovin.PreloadInterstitial();
		} else if (ev.Contains("LOADEDINTER")) {
			AddLog ("AppLovin interstitial ad was successfully loaded");
		} else if (ev.Equals("LOADINTERFAILED")) {
			AddLog ("AppLovin interstitial ad failed to load.");
		}

		if (ev.Contains("REWARDAPPROVEDINFO")) {
			AddLog ("AppLovin didCompleteRewardedVideo");
			if (onRewardedVideoAd != null) {
				onRewardedVideoAd (AdStatus.Completed, "AppLovin Rewarded Video Ad was successfully Completed.");
			}
		} else if (ev.Contains("LOADEDREWARDED")) {
			AddLog ("AppLovin didCacheRewardedVideo: " );
		} else if (ev.Contains("LOADREWARDEDFAILED")) {
			AddLog ("AppLovin didFailToLoadRewardedVideo");
		} else if (ev.Contains("HIDDENREWARDED")) {
			// Same reload as for interstitials, done for the rewarded ad once it closes.
			AppLovin.LoadRewardedInterstitial();
		}
		
	}
	#endregion
	
	/// <summary>
	/// Appends to logText when it is assigned, and writes to the Unity console only when
	/// InternalLoggingEnabled is set.
	/// </summary>
	void AddLog(string text)
	{
		if (logText != null) {
			logText.text += text + "\n";
		}
		
		if (InternalLoggingEnabled) {
			Debug.Log(text);
		}
	}
	
	/// <summary>
	/// Each request is made only for a slot not already cached, so repeated calls don't queue
	/// duplicate loads; in the editor it does nothing.
	/// </summary>
	public void CacheInterstitials() {

		if (!isEditor ()) {

			if (!Chartboost.hasMoreApps (CBLocation.Default)) {
				Chartboost.cacheMoreApps (CBLocation.Default);
			}

			if (!Chartboost.hasInterstitial(CBLocation.Default)) {
				Chartboost.cacheInterstitial(CBLocation.Default);
			}

		
			if (! AppLovin.HasPreloadedInterstitial ()) {
				AppLovin.PreloadInterstitial ();
			}

		
			Chartboost.setShouldDisplayLoadingViewForMoreApps (true);
			// Covers both the first call, when no AdMob object exists, and an object whose earlier
			// load hasn't produced an ad.
			if (admobInterstitialAd == null || !admobInterstitialAd.IsLoaded ()) {
				RequestAdmobInterstitial ();
			}
		}

	}
	
	/// <summary>
	/// Same guarded caching as CacheInterstitials, for the rewarded slots of Chartboost and
	/// AppLovin; AdMob has no rewarded path here.
	/// </summary>
	public void CacheRewardedVideos() {
		
		if (!isEditor ()) {		

			if (!Chartboost.hasRewardedVideo(CBLocation.Default)) {
				Chartboost.cacheRewardedVideo(CBLocation.Default);
			}

			
			if (!AppLovin.IsIncentInterstitialReady ()) {
				AppLovin.LoadRewardedInterstitial ();
			}
		}
		
	}
	
	public void ShowBestFullscreenAd(){
		bool shown = false;
		
		int abTest = UnityEngine.Random.Range (0, 2);
		abTest = 0;
		if (abTest == 0) {
			// Short-circuit order: the second network is called only when the first returns false,
			// and that false call has already started a load on the first.
			shown = ShowAppLovinFullScreenAd() || ShowChartboostFullscreenAd();
		} else {
			shown = ShowChartboostFullscreenAd() || ShowAppLovinFullScreenAd();
		}
		
		// AdMob is tried last, only when neither other network showed.
		shown = shown || ShowAdmobFullscreenAd();
	}
	
	public bool ShowBestRewardedVideo(){
		// In the editor no SDK runs, so completion is reported at once, letting reward handling be
		// tested.
		if (isEditor ()) {
			if (onRewardedVideoAd != null) {
				onRewardedVideoAd (AdStatus.Completed, "Unity Test");
			}
			return true;
		}
		
		// Chartboost is tried first; AppLovin only when Chartboost had nothing cached.
		if (!ShowChartboostRewardedVideoAd ()) {
			ShowAppLovinRewardedVideoAd ();
		}
		
		return true;
	}
	
	public void ShowMoreAppsCloseAd(){

		// The order here is AdMob, Chartboost, AppLovin, unlike ShowBestFullscreenAd; each network
		// that can't show starts loading.
		if (!ShowAdmobFullscreenAd () && !ShowChartboostFullscreenAd ()) {
			ShowAppLovinFullScreenAd ();
		}
	}

	#region fullscreenAd
	
	/// <summary>
	/// Returns true only when the AdMob interstitial was loaded and shown. With no object yet, it
	/// creates and loads one; with an unloaded one, it requests again on the same object. Both of
	/// those cases return false.
	/// </summary>
	public bool ShowAdmobFullscreenAd(){
		
		if (admobInterstitialAd == null) {
			RequestAdmobInterstitial ();
			return false;
		}
		
		if (admobInterstitialAd.IsLoaded ()) {
			admobInterstitialAd.Show();
			return true;
		} else {
			admobInterstitialAd.LoadAd(new AdRequest.Builder ().Build());
			return false;
		}
	}
	
	/// <summary>
	/// Shows the cached Chartboost interstitial at the default location, or queues a cache and
	/// returns false.
	/// </summary>
	public bool ShowChartboostFullscreenAd(){

		if (Chartboost.hasInterstitial(CBLocation.Default)) {
			Chartboost.showInterstitial(CBLocation.Default);
			return true;
		} else {
			Chartboost.cacheInterstitial(CBLocation.Default);
			return false;
		}
	}
	
	public bool ShowChartboostMoreApps(){
		if (Chartboost.hasMoreApps(CBLocation.Default)) {
			Chartboost.showMoreApps(CBLocation.Default);
			return true;
		} else {
			Chartboost.cacheMoreApps(CBLocation.Default);
			return false;
		}
	}
	
	public bool ShowAppLovinFullScreenAd(){
		if(AppLovin.HasPreloadedInterstitial ()) {
			AppLovin.ShowInterstitial ();
			return true;
		} else {
			AppLovin.PreloadInterstitial();
			return false;
		}
	}
	#endregion
	
	#region RewardedVideo
	/// <summary>
	/// Shows the AppLovin rewarded ad when ready; otherwise starts loading one and returns false.
	/// </summary>
	public bool ShowAppLovinRewardedVideoAd(){
		if(AppLovin.IsIncentInterstitialReady ()) {
			AppLovin.ShowRewardedInterstitial ();
			return true;
		} else {
			AppLovin.LoadRewardedInterstitial ();
			return false;
		}
	}
	public bool ShowChartboostRewardedVideoAd(){
		
		if (Chartboost.hasRewardedVideo(CBLocation.Default)) {
			Chartboost.showRewardedVideo(CBLocation.Default);
			return true;
		} else {
			Chartboost.cacheRewardedVideo(CBLocation.Default);
			return false;
		}
	}
	#endregion
	
	#region Banner Ad
	/// <summary>
	/// The first call creates and loads the view, and HandleBannerAdLoaded shows it later; later
	/// calls show the existing view.
	/// </summary>
	public void ShowAdmobBanner()
	{
		canShowBanner = true;
		
		if (admobBannerView == null) {
			
			RequestBanner (bannerPosition);
		} else {
			admobBannerView.Show();
		}
	}
	
	/// <summary>
	/// Hiding keeps the view for reuse; a banner still loading is hidden when it arrives because
	/// canShowBanner is false.
	/// </summary>
	public void HideAdmobBanner(){
		canShowBanner = false;
		
		if (admobBannerView != null) {
			admobBannerView.Hide();
		}
	}
	
	/// <summary>
	/// Platforms other than Android and iOS get the unit id "unexpected_platform". Handlers are
	/// attached before LoadAd so the load result reaches them.
	/// </summary>
	private void RequestBanner(AdPosition position)
	{
		string adUnitId = "unexpected_platform";
		if (Application.platform == RuntimePlatform.Android) {
			adUnitId = Admob_Android_Banner_ID;
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			adUnitId = Admob_iOS_Banner_ID;
		}
		admobBannerView = new BannerView(adUnitId, AdSize.SmartBanner, position);
		
		// Register for ad events.
		admobBannerView.AdLoaded += HandleBannerAdLoaded;
		admobBannerView.AdFailedToLoad += HandleBannerAdFailedToLoad;
		
		// Load a banner ad.
		AdRequest request = new AdRequest.Builder().Build();
		admobBannerView.LoadAd(request);
	}
	/// <summary>
	/// Applies the wanted state. Example: ShowAdmobBanner then HideAdmobBanner before loading ends
	/// leaves canShowBanner false, so the loaded banner is hidden.
	/// </summary>
	public void HandleBannerAdLoaded(object sender, EventArgs args)
	{
		if (admobBannerView != null) {
			if (canShowBanner) {
				admobBannerView.Show();
			} else {
				admobBannerView.Hide();
			}
		}
		AddLog("Admob Banner HandleAdLoaded event received.");
	}
	
	public void HandleBannerAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		AddLog("Admob Banner Failed to load: " + args.Message);
	}
	#endregion

	#region Admob InterstitialAd
	
	
	/// <summary>
	/// Uses the same platform choice as RequestBanner; overwrites admobInterstitialAd with a new
	/// object and starts its load.
	/// </summary>
	private void RequestAdmobInterstitial()
	{
		string adUnitId = "unexpected_platform";
		if (Application.platform == RuntimePlatform.Android) {
			adUnitId = Admob_Android_Interestitial_ID;
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			adUnitId = Admob_iOS_Interestitial_ID;
		}
		
		// Create an interstitial.
		admobInterstitialAd = new InterstitialAd(adUnitId);
		
		// Register for ad events.
		admobInterstitialAd.AdLoaded += HandleInterstitialAdLoaded;
		admobInterstitialAd.AdFailedToLoad += HandleInterstitialAdFailedToLoad;
		

		
		// Load an interstitial ad.
		AdRequest request = new AdRequest.Builder().Build();
		admobInterstitialAd.LoadAd(request);
	}
	
	// Callbacks from the InterstitialAd.
	public void HandleInterstitialAdLoaded(object sender, EventArgs args)
	{
		AddLog("Admob Interstitial HandleAdLoaded event received.");
	}
	
	public void HandleInterstitialAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		AddLog("Admob Interstitial Failed to load: " + args.Message);
	}
	
	#endregion

	#region UnityAds
	
	private void InitUnityAds() {
		
	}
	
	#endregion
}
