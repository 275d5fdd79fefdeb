/*
 * Drives the main menu scene through SceneTest's Load, Tap and Logged helpers. It checks launch
 * counting, button tweens, ad timing by launch count and platform, the Play, Escape and Quit flow,
 * and the More Games and Feedback buttons. Logged empties the captured console, so each assertion
 * sees only the output since the previous call.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : SceneTest {

	[Fact]
	public void StartTweensButtonsInAndCountsLaunches ()
	{
		Load ();
		// Buttons start at zero scale and reach full size within 5 s.
		Assert.Equal (0, GameObject.Find ("PlayButton").transform.localScale.x);
		Engine.Run (5);
		Assert.Equal (1, GameObject.Find ("QuitButton").transform.localScale.x);
		// With a fresh preferences file, this start counts as launch 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("PREFS_App_Launches", 0));
		string logged = Logged ();
		Assert.Contains ("2.02 CB didCacheInterstitial", logged);
		Assert.DoesNotContain ("Showing", logged);
	}

	[Fact]
	public void FourthLaunchShowsAnAdAt4sAndTheTimerEvery300s ()
	{
		// Seeding 3 makes this the fourth launch. The ad is expected between 3.9 s and 4.1 s, and
		// the stored count still reads 3 afterwards.
		PlayerPrefs.SetInt ("PREFS_App_Launches", 3);
		Load ();
		Engine.Run (3.9f);
		Assert.DoesNotContain ("Showing", Logged ());
		Engine.Run (0.2f);
		Assert.Contains ("Showing AppLovin interstitial", Logged ());
		Assert.Equal (3, PlayerPrefs.GetInt ("PREFS_App_Launches", 0));
		Engine.Run (300);
		Assert.Contains ("Timer has shown ads", Logged ());
	}

	[Fact]
	public void EditorSetsUpNoNetworksAndCompletesRewardedVideosAtOnce ()
	{
		// On an editor platform no network logs appear, launches go uncounted, and a rewarded
		// video completes at once with the editor's message.
		Load (RuntimePlatform.OSXEditor);
		Engine.Run (5);
		Assert.DoesNotContain ("CB ", Logged ());
		Assert.Equal (0, PlayerPrefs.GetInt ("PREFS_App_Launches", 0));
		string message = null;
		System.Action<AdStatus, string> completed = (status, text) => message = text;
		AdController.onRewardedVideoAd += completed;
		AdController.SharedInstance ().ShowBestRewardedVideo ();
		// The event is static, so unsubscribing keeps this lambda out of later tests.
		AdController.onRewardedVideoAd -= completed;
		Assert.Equal ("Unity Test", message);
	}

	[Fact]
	public void PlayPutsModeSelectionInFrontOnceUntilEscapeShowsTheMenu ()
	{
		Load ();
		Tap ("MainMenuScreen", "OnClickPlay");
		Assert.Contains ("Sound Tap", Logged ());
		Assert.Equal ("ModeSelectionScreen", Front ());
		// While mode selection is in front, more Play and Quit taps log nothing.
		Tap ("MainMenuScreen", "OnClickPlay");
		Tap ("MainMenuScreen", "OnClickQuit");
		Assert.Equal ("", Logged ());

		Engine.Press (KeyCode.Escape);
		Assert.Equal ("MainMenuScreen", Front ());
		Engine.Run (3);
		Engine.Press (KeyCode.Escape);
		Assert.Equal (1, GameObject.Find ("PlayButton").transform.localScale.x);
		Tap ("MainMenuScreen", "OnClickPlay");
		Assert.NotNull (GameObject.Find ("ModeSelectionScreen"));
		Engine.Press (KeyCode.Escape);
		Tap ("MainMenuScreen", "OnClickQuit");
		Assert.Contains ("Quit", Logged ());
		Assert.True (Application.quit);
	}

	[Fact]
	public void MoreGamesFallsBackToAFullscreenAdThenShowsMoreAppsLeadingIntoAnAd ()
	{
		Load ();
		Tap ("MainMenuScreen", "OnClickMoreGames");
		string logged = Logged ();
		Assert.Contains ("Sound MoreFun", logged);
		Assert.Contains ("CB didCacheMoreApps", logged);
		Assert.DoesNotContain ("Showing", logged);

		// The first tap only caches; the second shows the more-apps page and then a fullscreen ad.
		Tap ("MainMenuScreen", "OnClickMoreGames");
		logged = Logged ();
		Assert.Contains ("Showing Chartboost More Apps", logged);
		Assert.Contains ("Showing AdMob interstitial", logged);
	}

	[Theory]
	[InlineData (RuntimePlatform.Android, MainMenuScreen.RATE_APP_URL_ANDROID)]
	[InlineData (RuntimePlatform.IPhonePlayer, MainMenuScreen.RATE_APP_URL_IOS)]
	public void FeedbackOpensThePlatformsStore (RuntimePlatform platform, string url)
	{
		Load (platform);
		Tap ("MainMenuScreen", "OnClickFeedback");
		string logged = Logged ();
		Assert.Contains ("Sound LoveYou", logged);
		Assert.Contains ("OpenURL " + url, logged);
	}
}
