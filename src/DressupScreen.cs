/*
 * A dressing screen created the same way as DishWashingScreen; while enabled it asks AdController
 * to show the banner, and hides it again when disabled. Start caches rewarded videos and reveals
 * the painting button after 10 s. After the entry tweens, the buttons' Animators are switched on.
 * Home, forward and replay destroy this copy 2 s later and bring up the next screen at once.
 */
using UnityEngine;

public class DressupScreen : MonoBehaviour {

	public UITweener[] tweenAnimations;

	private ModeSelectionScreen modeSelectionScreen;

	public GameObject paintingButton;

	// Use this for initialization
	void Start () {
		Transform canvas = transform.parent;
		
		Transform m = canvas.FindChild("ModeSelectionScreen");
		if(m){
			modeSelectionScreen = m.GetComponent<ModeSelectionScreen>();
		} else {
			print("Can't find Main Menu");
		}
		// Calls SharedInstance without a null check, so an AdController must already exist;
		// OnEnable and OnDisable rely on it too.
		AdController.SharedInstance ().CacheRewardedVideos ();

		Invoke ("ShowPaintingButton", 10);
	}
	
	void OnEnable(){
		AdController.SharedInstance ().ShowAdmobBanner ();
	}

	void OnDisable(){
		AdController.SharedInstance ().HideAdmobBanner ();
	}

	void ShowPaintingButton(){
		paintingButton.SetActive (true);
	}

	public void OnClickPainting(){
		// Loads the scene with build index 2.
		Application.LoadLevel (2);
	}

	public static DressupScreen InstantiateMyself()
	{
		// The resource name is "DressUpScreen", with a capital U unlike the class.
		DressupScreen prefab = Resources.Load<DressupScreen>("DressUpScreen");
		
		DressupScreen obj = (DressupScreen)Instantiate (prefab);
		RectTransform rt = obj.GetComponent<RectTransform> (); 
		
		rt.SetParent (GameObject.FindGameObjectWithTag("Canvas").transform, false);
		rt.localScale = new Vector3(1,1,1);
		rt.anchoredPosition = new Vector2 (1500, 0);
		
		obj.ShowMyself ();
		
		return obj;
	}

	public void ShowMyself()
	{
		transform.SetAsLastSibling ();
		
		float delay = 1;
		float interval = 0.30f;
		
		foreach (UITweener i in tweenAnimations) {
			i.delay = delay;
			i.duration = 0.35f;
			i.ResetAndPlayForward ();
			
			delay += interval;
		}

		// After the loop, delay is 1 + 0.3 × count, e.g. 2.2 s for four tweens, so the Animators
		// start once the last tween has begun.
		Invoke ("TurnOnButtonAnimations", delay);
	}

	public void HideMyself()
	{
		// No reverse tweens run here; callers that want them play them first, as OnClickReplay
		// does.
		Destroy (gameObject, 2);
	}
	
	public void OnClickHome()
	{
		HideMyself ();
		modeSelectionScreen.ShowMyself ();
	}



	public void OnClickMoveForward()
	{
		HideMyself ();
		DishWashingScreen.InstantiateMyself ();
	}
	
	public void OnClickReplay()
	{
		TurnOffButtonAnimations ();

		float delay = 1;
		float interval = 0.30f;
	
		// Runs from last to first, so the element that entered last leaves first.
		for (int i = tweenAnimations.Length - 1; i >= 0; i--) {
			UITweener ui = tweenAnimations[i];
			ui.delay = delay;
			ui.duration = 0.35f;
			ui.PlayReverse ();
			
			delay += interval;
		}

		HideMyself ();
		// The new copy is created at once while this one lives on for 2 s, so both exist for that
		// time.
		InstantiateMyself ();
	}

	public void TurnOnButtonAnimations()
	{
		foreach(UITweener f in tweenAnimations){
			Animator a = f.GetComponent<Animator>();
			// Tweens without an Animator are skipped.
			if(a){
				a.enabled = true;
			}
		}
	}

	void TurnOffButtonAnimations()
	{
		foreach(UITweener f in tweenAnimations){
			Animator a = f.GetComponent<Animator>();
			if(a){
				a.enabled = false;
			}
		}
	}
}
