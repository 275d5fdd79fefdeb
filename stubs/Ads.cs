// Stand-ins for the three ad networks, whose SDKs can't be had here: AdMob (GoogleMobileAds.Api),
// Chartboost (ChartboostSDK) and AppLovin, with only the members that AdController calls. A load makes
// the ad ready at once and says so; showing a ready ad prints a line naming network and kind, and
// raises what the network raises once the user has watched or closed it. No failure is simulated.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Chartboost and AppLovin ads held ready; Engine.Clear empties it.
/// </summary>
public static class ReadyAds {

	internal static HashSet<string> ready = new HashSet<string> ();

	public static bool Has (string ad)
	{
		return ready.Contains (ad);
	}

	public static void Load (string ad)
	{
		ready.Add (ad);
	}

	public static bool Show (string ad)
	{
		if (!ready.Remove (ad)) {
			return false;
		}
		Debug.Log ("Showing " + ad);
		return true;
	}
}

public static class AppLovin {

	private static string listener;

	public static void SetSdkKey (string sdkKey)
	{
	}

	public static void InitializeSdk ()
	{
	}

	/// <summary>
	/// Events go by SendMessage to onAppLovinEventReceived of the object with this name.
	/// </summary>
	public static void SetUnityAdListener (string gameObjectName)
	{
		listener = gameObjectName;
	}

	public static bool HasPreloadedInterstitial ()
	{
		return ReadyAds.Has ("AppLovin interstitial");
	}

	public static void PreloadInterstitial ()
	{
		ReadyAds.Load ("AppLovin interstitial");
		Send ("LOADEDINTER");
	}

	public static void ShowInterstitial ()
	{
		if (ReadyAds.Show ("AppLovin interstitial")) {
			Send ("DISPLAYEDINTER");
			Send ("HIDDENINTER");
		}
	}

	public static bool IsIncentInterstitialReady ()
	{
		return ReadyAds.Has ("AppLovin rewarded video");
	}

	public static void LoadRewardedInterstitial ()
	{
		ReadyAds.Load ("AppLovin rewarded video");
		Send ("LOADEDREWARDED");
	}

	public static void ShowRewardedInterstitial ()
	{
		if (ReadyAds.Show ("AppLovin rewarded video")) {
			Send ("REWARDAPPROVEDINFO");
			Send ("HIDDENREWARDED");
		}
	}

	static void Send (string ev)
	{
		GameObject go = GameObject.Find (listener);
		if (go) {
			go.SendMessage ("onAppLovinEventReceived", ev);
		}
	}
}

namespace ChartboostSDK {

	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation ();

		public override string ToString ()
		{
			return "Default";
		}
	}

	public enum CBImpressionError { Internal }

	public static class Chartboost {

		public static event Action<CBLocation> didCacheInterstitial, didDisplayInterstitial, didCacheMoreApps, didCloseMoreApps, didCacheRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
#pragma warning disable 67
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadMoreApps, didFailToLoadRewardedVideo;
#pragma warning restore 67

		public static void setShouldDisplayLoadingViewForMoreApps (bool shouldDisplay)
		{
		}

		public static bool hasInterstitial (CBLocation location)
		{
			return ReadyAds.Has ("Chartboost interstitial");
		}

		public static void cacheInterstitial (CBLocation location)
		{
			ReadyAds.Load ("Chartboost interstitial");
			didCacheInterstitial?.Invoke (location);
		}

		public static void showInterstitial (CBLocation location)
		{
			if (ReadyAds.Show ("Chartboost interstitial")) {
				didDisplayInterstitial?.Invoke (location);
			}
		}

		public static bool hasMoreApps (CBLocation location)
		{
			return ReadyAds.Has ("Chartboost More Apps");
		}

		public static void cacheMoreApps (CBLocation location)
		{
			ReadyAds.Load ("Chartboost More Apps");
			didCacheMoreApps?.Invoke (location);
		}

		public static void showMoreApps (CBLocation location)
		{
			if (ReadyAds.Show ("Chartboost More Apps")) {
				didCloseMoreApps?.Invoke (location);
			}
		}

		public static bool hasRewardedVideo (CBLocation location)
		{
			return ReadyAds.Has ("Chartboost rewarded video");
		}

		public static void cacheRewardedVideo (CBLocation location)
		{
			ReadyAds.Load ("Chartboost rewarded video");
			didCacheRewardedVideo?.Invoke (location);
		}

		/// <summary>
		/// The reward is the one unit a video is worth.
		/// </summary>
		public static void showRewardedVideo (CBLocation location)
		{
			if (ReadyAds.Show ("Chartboost rewarded video")) {
				didCompleteRewardedVideo?.Invoke (location, 1);
			}
		}
	}
}

namespace GoogleMobileAds.Api {

	public class AdRequest {
		public class Builder {
			public AdRequest Build ()
			{
				return new AdRequest ();
			}
		}
	}

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize ();
	}

	public enum AdPosition { Bottom }

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message;
	}

	/// <summary>
	/// What the interstitial and the banner share: a load makes the ad loaded at once.
	/// </summary>
	public class AdMobAd {
		public event EventHandler<EventArgs> AdLoaded;
#pragma warning disable 67
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
#pragma warning restore 67
		protected bool loaded;

		public void LoadAd (AdRequest request)
		{
			loaded = true;
			AdLoaded?.Invoke (this, EventArgs.Empty);
		}

		public void Destroy ()
		{
			loaded = false;
		}
	}

	public class InterstitialAd : AdMobAd {
		public InterstitialAd (string adUnitId)
		{
		}

		public bool IsLoaded ()
		{
			return loaded;
		}

		public void Show ()
		{
			if (loaded) {
				loaded = false;
				Debug.Log ("Showing AdMob interstitial");
			}
		}
	}

	public class BannerView : AdMobAd {
		public BannerView (string adUnitId, AdSize adSize, AdPosition position)
		{
		}

		public void Show ()
		{
			Debug.Log ("Showing AdMob banner");
		}

		public void Hide ()
		{
			Debug.Log ("Hiding AdMob banner");
		}
	}
}
