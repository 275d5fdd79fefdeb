using UnityEngine;
using Xunit;

public class AdControllerTests : SceneTest {

	[Fact]
	public void FullscreenAdBeforeAnyIsCachedOnlyStartsLoads ()
	{
		AdController ads = new GameObject ("AdController", typeof (AdController)).GetComponent<AdController> ();
		Engine.Run (Engine.Step);
		// Discards whatever setup logged, so the asserts below see only what the first show
		// request wrote.
		Logged ();

		// Nothing is cached yet, so this call only starts loads on all three networks; the second
		// call then finds AppLovin ready.
		ads.ShowBestFullscreenAd ();
		string logged = Logged ();
		Assert.DoesNotContain ("Showing", logged);
		Assert.Contains ("AppLovin interstitial ad was successfully loaded", logged);
		Assert.Contains ("CB didCacheInterstitial", logged);
		Assert.Contains ("Admob Interstitial HandleAdLoaded", logged);

		ads.ShowBestFullscreenAd ();
		Assert.Contains ("Showing AppLovin interstitial", Logged ());
	}

	[Fact]
	public void RewardedVideoIsChartboostsElseAppLovinsAndRaisesCompleted ()
	{
		Load ();
		// 2.1s lets the networks finish caching; the menu test sees the Chartboost cache at 2.02.
		Engine.Run (2.1f);
		int completed = 0;
		System.Action<AdStatus, string> onCompleted = (status, text) => completed++;
		AdController.onRewardedVideoAd += onCompleted;
		AdController.SharedInstance ().ShowBestRewardedVideo ();
		Assert.Contains ("Showing Chartboost rewarded video", Logged ());
		AdController.SharedInstance ().ShowBestRewardedVideo ();
		Assert.Contains ("Showing AppLovin rewarded video", Logged ());
		AdController.onRewardedVideoAd -= onCompleted;
		// Each of the two calls raises the event once.
		Assert.Equal (2, completed);
	}
}
