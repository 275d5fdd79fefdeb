/*
 * Walks from the main menu into the dress-up and dish-washing screens and checks their timing:
 * which screen is in front, when a replaced screen is destroyed, when ads show or hide, and what
 * Home, Replay, Move Forward and Painting do. OpenDressUp runs one engine step after the tap so
 * the new screen exists before Find.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : SceneTest {

	GameObject OpenDressUp ()
	{
		Load ();
		Tap ("MainMenuScreen", "OnClickPlay");
		Tap ("ModeSelectionScreen", "OnClickDressUp");
		Engine.Run (Engine.Step);
		return GameObject.Find ("DressUpScreen(Clone)");
	}

	[Fact]
	public void DressUpComesInFrontAndModeSelectionGoesAfter2s ()
	{
		GameObject screen = OpenDressUp ();
		Assert.Equal ("DressUpScreen(Clone)", Front ());
		// The new screen starts 1500 units to the right and slides to 0 by about 2 s, when the
		// mode selection it replaced is destroyed.
		Assert.Equal (1500, screen.GetComponent<RectTransform> ().anchoredPosition.x);
		string logged = Logged ();
		Assert.Contains ("Showing AdMob banner", logged);
		Assert.Contains ("CB didCacheRewardedVideo", logged);
		Engine.Run (1.9f);
		Assert.NotNull (GameObject.Find ("ModeSelectionScreen"));
		Engine.Run (0.2f);
		Assert.Null (GameObject.Find ("ModeSelectionScreen"));
		Assert.Equal (0, screen.GetComponent<RectTransform> ().anchoredPosition.x);
	}

	[Theory]
	[InlineData (RuntimePlatform.Android, false)]
	[InlineData (RuntimePlatform.IPhonePlayer, true)]
	public void BackButtonShownExceptOnAndroidAndPutsTheMenuInFront (RuntimePlatform platform, bool shown)
	{
		Load (platform);
		// The back button exists on iPhone but not on Android.
		Assert.Equal (shown, GameObject.Find ("BackButton") != null);
		Tap ("MainMenuScreen", "OnClickPlay");
		Tap ("ModeSelectionScreen", "OnClickBack");
		Assert.Equal ("MainMenuScreen", Front ());
	}

	[Fact]
	public void DressUpShowsPaintingAfter10sAndHomeReturnsToModeSelection ()
	{
		GameObject screen = OpenDressUp ();
		// The painting button appears between 9.9 s and 10.1 s after dress-up opens.
		Engine.Run (9.9f);
		Assert.Null (GameObject.Find ("PaintingButton"));
		Engine.Run (0.2f);
		Assert.NotNull (GameObject.Find ("PaintingButton"));

		Tap ("DressUpScreen(Clone)", "OnClickHome");
		Assert.Equal ("ModeSelectionScreen", Front ());
		// The dress-up screen that was left is destroyed within 2.1 s, and the banner hides with
		// it.
		Engine.Run (2.1f);
		Assert.False (screen);
		Assert.Contains ("Hiding AdMob banner", Logged ());
	}

	[Fact]
	public void DressUpMovesForwardToDishWashingOrReplaysAFreshCopy ()
	{
		GameObject screen = OpenDressUp ();
		// Replay makes a new clone instead of reusing the old one, which is then removed like any
		// replaced screen.
		Tap ("DressUpScreen(Clone)", "OnClickReplay");
		GameObject copy = GameObject.Find ("DressUpScreen(Clone)");
		Assert.NotSame (screen, copy);
		Engine.Run (2.1f);
		Assert.False (screen);

		Tap ("DressUpScreen(Clone)", "OnClickMoveForward");
		Assert.Equal ("DishWashingScreen(Clone)", Front ());
		Engine.Run (2.1f);
		Assert.False (copy);
	}

	[Fact]
	public void PaintingLoadsLevel2KeepingOnlyTheAdHubWhichAReloadDoesNotCopy ()
	{
		OpenDressUp ();
		Tap ("DressUpScreen(Clone)", "OnClickPainting");
		Assert.Contains ("LoadLevel 2", Logged ());
		// Loading level 2 leaves only the ad object among the roots.
		Assert.Equal (new[] { "AdController" }, Engine.roots.ConvertAll (t => t.gameObject.name));

		// Reloading the main scene adds no second ad object, so the rewarded video logs exactly
		// one completion line.
		MainScene.Load ();
		Engine.Run (2.1f);
		// Discards the reload's log so that the split below counts only the video's output.
		Logged ();
		AdController.SharedInstance ().ShowBestRewardedVideo ();
		Assert.Single (Logged ().Split ('\n'), l => l.Contains ("CB didCompleteRewardedVideo"));
	}

	[Fact]
	public void DishWashingHomeShowsModeSelectionAt2_5sAndGoesAt2_9s ()
	{
		Load ();
		Tap ("ModeSelectionScreen", "OnClickDishWashing");
		Engine.Run (Engine.Step);
		GameObject screen = GameObject.Find ("DishWashingScreen(Clone)");
		Tap ("DishWashingScreen(Clone)", "OnClickHome");
		// Dish washing is slower: mode selection comes back between 2.4 s and 2.6 s, and the old
		// screen is gone by 2.9 s.
		Engine.Run (2.4f);
		Assert.Equal ("DishWashingScreen(Clone)", Front ());
		Engine.Run (0.2f);
		Assert.Equal ("ModeSelectionScreen", Front ());
		Assert.True (screen);
		Engine.Run (0.3f);
		Assert.False (screen);
	}

	[Fact]
	public void DishWashingReplayMakesAFreshCopyAt2_5s ()
	{
		Load ();
		Tap ("ModeSelectionScreen", "OnClickDishWashing");
		Engine.Run (Engine.Step);
		Tap ("DishWashingScreen(Clone)", "OnClickReplay");
		// The fresh copy appears only after 2.5 s. Until then there is one clone, and at 2.6 s
		// both exist.
		Engine.Run (2.4f);
		Assert.Single (Engine.All (), g => g.name == "DishWashingScreen(Clone)");
		Engine.Run (0.2f);
		Assert.Equal (2, Engine.All ().Count (g => g.name == "DishWashingScreen(Clone)"));
	}

	[Fact]
	public void BlinkTapToPlayGoesBetweenFadedAndFull ()
	{
		Load ();
		Tap ("ModeSelectionScreen", "OnClickDishWashing");
		GameObject tapToPlay = GameObject.Find ("TapToPlay");
		Tap ("DishWashingScreen(Clone)", "BlinkTapToPlay", tapToPlay);
		CanvasGroup group = tapToPlay.GetComponent<CanvasGroup> ();
		Engine.Run (Engine.Step);
		// Alpha starts near faded, is close to full about 1.2 s later, and is faded again 1.2 s
		// after that.
		Assert.InRange (group.alpha, 0.2f, 0.3f);
		Engine.Run (1.2f);
		Assert.InRange (group.alpha, 0.95f, 1);
		Engine.Run (1.2f);
		Assert.InRange (group.alpha, 0.2f, 0.25f);
	}

	[Fact]
	public void EachScreenSwitchesItsButtonAnimators ()
	{
		OpenDressUp ();
		foreach (string screen in new[] { "MainMenuScreen", "ModeSelectionScreen", "DressUpScreen(Clone)" }) {
			// Each screen's first child is taken as a button that carries an Animator.
			Transform button = GameObject.Find (screen).transform.children [0];
			Tap (screen, "TurnOnButtonAnimations");
			Assert.True (button.GetComponent<Animator> ().enabled);
			Tap (screen, "TurnOffButtonAnimations");
			Assert.False (button.GetComponent<Animator> ().enabled);
		}
	}
}
