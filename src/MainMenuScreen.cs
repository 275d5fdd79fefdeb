/*
 * The root menu scales its listed children in one after another, routes button taps, and hands
 * over to the mode selection screen by reordering siblings rather than deactivating itself.
 * lockTouch blocks a second Play or Quit tap until ShowMySelf clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScreen : MonoBehaviour {

	public const string RATE_APP_URL_IOS = "https://itunes.apple.com/app/idcom.samplestudio.dressupwash";
	public const string RATE_APP_URL_ANDROID = "https://play.google.com/store/apps/details?id=com.samplestudio.dressupwash";
	
	public Transform[] childs;
	
	private bool lockTouch = false;

	// Use this for initialization
	void Start () {
		TweenChildren ();
	}
	
	void OnEnable()
	{
		// The null check lets this run while no AdController has set the instance yet.
		if(AdController.SharedInstance() != null) {
			AdController.SharedInstance().HideAdmobBanner();
		}
	}

	public void OnClickPlay()
	{
		if (!lockTouch) {
			lockTouch = true;

			SoundController.PlayTapFX();
			HideMyself ();
			transform.parent.FindChild ("ModeSelectionScreen").GetComponent<ModeSelectionScreen> ().ShowMyself ();
		}
	}
	
	public void OnClickMoreGames()
	{
		SoundController.PlayFX(SoundController.SharedController().MoreFunSound);
		// With no More Apps page cached, a fullscreen ad is shown instead; the failed call has
		// already queued a More Apps cache.
		if (!AdController.SharedInstance ().ShowChartboostMoreApps ()) {
			AdController.SharedInstance().ShowBestFullscreenAd();
		}
	}
	
	public void OnClickFeedback()
	{
		SoundController.PlayFX(SoundController.SharedController().LoveYouSound);
		
		// Other platforms open nothing.
		if (Application.platform == RuntimePlatform.Android) {
			Application.OpenURL(RATE_APP_URL_ANDROID);
			
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Application.OpenURL(RATE_APP_URL_IOS);
		}
	}
	
	public void OnClickQuit()
	{
		if (!lockTouch) {
			lockTouch = true;
			SoundController.PlayTapFX();
			
			Application.Quit ();
		}
	}
	
	public void ShowMySelf()
	{
		// Clearing lockTouch here is the only way Play and Quit work again after one of them was
		// used.
		lockTouch = false;
		TurnOffButtonAnimations ();

		transform.SetAsLastSibling();

		// Expects a TweenPosition on this object; each entry in childs likewise needs a TweenScale
		// for TweenChildren.
		GetComponent<TweenPosition>().ResetAndPlayForward ();
		
		TweenChildren ();
	}
	
	public void TweenChildren() {
		// Child k, counting from 0, scales in at 1 + 0.3k s for 0.35 s.
		float delay = 1;
		float interval = 0.30f;
		
		foreach (Transform i in childs) {
			
			TweenScale ts = i.GetComponent<TweenScale>();
			ts.delay = delay;
			ts.duration = 0.35f;
			ts.ResetAndPlayForward();
			
			delay += interval;
		}
	}

	public void TurnOnButtonAnimations()
	{
		foreach(Transform i in childs){
			Animator anim = i.GetComponent<Animator>();
			if(anim){
				anim.enabled = true;
			}
		}
	}
	
	void TurnOffButtonAnimations()
	{
		foreach(Transform i in childs){
			Animator anim = i.GetComponent<Animator>();
			if(anim){
				anim.enabled = false;
			}
		}
	}

	public void HideMyself()
	{
		// Moving to first sibling draws this menu behind the other UI siblings, which hides it
		// without disabling it.
		transform.SetAsFirstSibling();
		TurnOffButtonAnimations ();
	}
}
