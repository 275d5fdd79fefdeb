using UnityEngine;
using Xunit;

public class AdControllerTests : SceneTest {

	[Fact]
	public void FullscreenAdBeforeAnyIsCachedOnlyStartsLoads ()
	{
		AdController ads = new GameObject ("AdController", typeof (AdController)).GetComponent<AdController> ();
		Engine.Run (Engine.Step);
		Logged ();

		ads.ShowBestFullscreenAd ();
		string logged = Logged ();
		Assert.DoesNotContain ("Showing", logged);
		Assert.Contains ("AppLovin interstitial ad was successfully loaded", logged);
		Assert.Contains ("CB didCacheInterstitial", logged);
		Assert.Contains ("Admob Interstitial HandleAdLoaded", logged);

		ads.ShowBestFullscreenAd ();
		Assert.Contains ("Showing AppLovin interstitial", Logged ());
	}
}
