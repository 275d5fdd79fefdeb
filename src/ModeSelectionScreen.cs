/*
 * The screen between the main menu and the two activities. Each choice sets lockTouch, starts the
 * chosen screen or the main menu, and switches this object off after timeToToggleScreenOnOff
 * seconds through a coroutine. ShowMyself cancels that coroutine, reactivates the object and
 * replays its tweens.
 */
using UnityEngine;
using System.Collections;

public class ModeSelectionScreen : MonoBehaviour {


	/// <summary>
	/// Set by any button or Escape and cleared only in ShowMyself, so Escape is ignored after a choice.
	/// </summary>
	private bool lockTouch;

	public MainMenuScreen mainMenuScreen;
	public GameObject backbutton;

	public float timeToToggleScreenOnOff = 2.0f;


	void OnEnable(){
		// Off Android the on-screen back button is shown; on Android the back key arrives as
		// Escape in Update, which handles it on every platform.
		if (Application.platform != RuntimePlatform.Android) {
			backbutton.SetActive (true);
		}

		// No null check, so AdController must exist before this enables.
		AdController.SharedInstance ().HideAdmobBanner ();
	}

	public void OnClickDressUp()
	{
		if(!lockTouch){
			lockTouch = true;
			SoundController.PlayTapFX();
			DressupScreen.InstantiateMyself();
			HideMyself();
		}
	}

	public void OnClickDishWashing()
	{
		if(!lockTouch){
			lockTouch = true;
			SoundController.PlayTapFX();
			DishWashingScreen.InstantiateMyself();
			HideMyself();
		}
	}

	public void OnClickBack()
	{
		if(!lockTouch){
			lockTouch = true;
			SoundController.PlayTapFX();
			HideMyself();
			mainMenuScreen.ShowMySelf();
		}
	}
	
	void Update()
	{
		if(!lockTouch){
			if (Input.GetKeyDown (KeyCode.Escape)) {
				lockTouch = true;
				HideMyself();
				mainMenuScreen.ShowMySelf();
			}
		}
	}
	

	
	public void ShowMyself()
	{
		lockTouch = false;
		// Stopping a pending deactivation keeps a screen reopened within the delay from switching
		// off afterwards; stopping by name matches HideMyself starting it by name.
		StopCoroutine ("deactivateGameObject");

		gameObject.SetActive(true);


		transform.SetAsLastSibling();

		GetComponent<TweenPosition>().ResetAndPlayForward ();

		TweenScale ts;

		// Child names, including "DishWasingButton", must match the hierarchy exactly or FindChild
		// returns null.
		Transform dressUp = transform.FindChild("DressUpButton");
		ts = dressUp.GetComponent<TweenScale>();
		ts.ResetAndPlayForward();
		
		Transform dishWashing = transform.FindChild("DishWasingButton");
		ts = dishWashing.GetComponent<TweenScale>();
		ts.ResetAndPlayForward();
		
	
	}

	public void HideMyself()
	{
		TurnOffButtonAnimations();

		StartCoroutine ("deactivateGameObject");
	}

	IEnumerator deactivateGameObject(){
		// WaitForSeconds counts scaled time, so a timeScale of 0 holds off the deactivation.
		yield return new WaitForSeconds (timeToToggleScreenOnOff);

		gameObject.SetActive (false);
	}

	public void TurnOnButtonAnimations()
	{
		Animator dressUp = transform.FindChild("DressUpButton").GetComponent<Animator>();
		dressUp.enabled = true;
		
		Animator dishWashing = transform.FindChild("DishWasingButton").GetComponent<Animator>();
		dishWashing.enabled = true;
	}
	
	void TurnOffButtonAnimations()
	{
		Animator dressUp = transform.FindChild("DressUpButton").GetComponent<Animator>();
		dressUp.enabled = false;

		Animator dishWashing = transform.FindChild("DishWasingButton").GetComponent<Animator>();
		dishWashing.enabled = false;
	}
}
