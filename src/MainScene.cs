using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the game's main scene holds: the ad and sound hubs, the canvas with the mode selection behind
/// the main menu, and the prefabs that the screens load by name. Objects are built inactive, their
/// fields set, then activated.
/// </summary>
public static class MainScene {

	public static void Load ()
	{
		// The screens ask for AdController's shared instance in OnEnable, so it comes first.
		Make ("AdController", null, typeof (AdController)).SetActive (true);

		GameObject sound = Make ("SoundController", null, typeof (SoundController), typeof (AudioSource));
		SoundController soundController = sound.GetComponent<SoundController> ();
		soundController.TapSound = new AudioClip { name = "Tap" };
		soundController.MoreFunSound = new AudioClip { name = "MoreFun" };
		soundController.LoveYouSound = new AudioClip { name = "LoveYou" };
		sound.SetActive (true);

		GameObject canvas = Make ("Canvas", null);
		canvas.tag = "Canvas";

		GameObject modes = Make ("ModeSelectionScreen", canvas.transform, typeof (TweenPosition), typeof (ModeSelectionScreen));
		Button ("DressUpButton", modes);
		Button ("DishWasingButton", modes);
		ModeSelectionScreen modeSelection = modes.GetComponent<ModeSelectionScreen> ();
		modeSelection.backbutton = Make ("BackButton", modes.transform);
		modeSelection.backbutton.SetActive (false);

		GameObject menu = Make ("MainMenuScreen", canvas.transform, typeof (TweenPosition), typeof (MainMenuScreen));
		MainMenuScreen mainMenu = menu.GetComponent<MainMenuScreen> ();
		mainMenu.childs = new Transform[] { Button ("PlayButton", menu).transform, Button ("MoreGamesButton", menu).transform, Button ("FeedbackButton", menu).transform, Button ("QuitButton", menu).transform };
		modeSelection.mainMenuScreen = mainMenu;

		Resources.builders ["DressUpScreen"] = DressUpPrefab;
		Resources.builders ["DishWashingScreen"] = DishWashingPrefab;
		Resources.builders [NAB.Dialogue.PREFAB_FULL_PATH] = InfoDialoguePrefab;
		canvas.SetActive (true);
	}

	static GameObject DressUpPrefab ()
	{
		GameObject screen = Make ("DressUpScreen", null, typeof (TweenPosition), typeof (DressupScreen));
		DressupScreen dressUp = screen.GetComponent<DressupScreen> ();
		dressUp.tweenAnimations = new UITweener[] { SlideIn (screen, 1500), Button ("HomeButton", screen), Button ("MoveForwardButton", screen), Button ("ReplayButton", screen) };
		dressUp.paintingButton = Make ("PaintingButton", screen.transform);
		dressUp.paintingButton.SetActive (false);
		return screen;
	}

	static GameObject DishWashingPrefab ()
	{
		GameObject screen = Make ("DishWashingScreen", null, typeof (TweenPosition), typeof (DishWashingScreen));
		screen.GetComponent<DishWashingScreen> ().tweenAnimations = new UITweener[] { SlideIn (screen, 1000), Button ("HomeButton", screen), Button ("ReplayButton", screen) };
		Make ("TapToPlay", screen.transform, typeof (CanvasGroup));
		return screen;
	}

	static GameObject InfoDialoguePrefab ()
	{
		GameObject dialogue = Make ("InfoDialogue", null, typeof (NAB.Dialogue));
		NAB.Dialogue info = dialogue.GetComponent<NAB.Dialogue> ();
		info.title = Make ("Title", dialogue.transform);
		info.descriptionText = Make ("Description", dialogue.transform, typeof (Text)).GetComponent<Text> ();
		info.okayButton = Make ("OkayButton", dialogue.transform);
		info.closeButton = Make ("CloseButton", dialogue.transform);
		return dialogue;
	}

	/// <summary>
	/// A blank UI object; one without a parent is made inactive.
	/// </summary>
	static GameObject Make (string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject (name, typeof (RectTransform));
		go.transform.SetParent (parent, false);
		go.SetActive (parent != null);
		foreach (Type type in components) {
			go.AddComponent (type);
		}
		return go;
	}

	/// <summary>
	/// A button that scales in from nothing, with its idle animation.
	/// </summary>
	static TweenScale Button (string name, GameObject screen)
	{
		return Make (name, screen.transform, typeof (TweenScale), typeof (Animator)).GetComponent<TweenScale> ();
	}

	/// <summary>
	/// The screen's move from where InstantiateMyself places it into view.
	/// </summary>
	static TweenPosition SlideIn (GameObject screen, float fromX)
	{
		TweenPosition slide = screen.GetComponent<TweenPosition> ();
		slide.from = new Vector2 (fromX, 0);
		return slide;
	}
}
