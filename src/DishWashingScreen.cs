/*
 * A screen that InstantiateMyself loads from Resources, parents under the object tagged Canvas and
 * brings to the front with staggered tweens. Home and Replay reverse the tweens and, 2.5 s later,
 * show the mode selection screen or spawn a fresh copy.
 */
using UnityEngine;

public class DishWashingScreen : MonoBehaviour {

	public UITweener[] tweenAnimations;

	private ModeSelectionScreen modeSelectionScreen;

	// Use this for initialization
	void Start () {
		Transform canvas = transform.parent;
		
		// Looks for a sibling named ModeSelectionScreen under the same parent; without it the
		// field stays null and ShowMainMenu has nothing to show.
		Transform m = canvas.FindChild("ModeSelectionScreen");
		if(m){
			modeSelectionScreen = m.GetComponent<ModeSelectionScreen>();
		} else {
			print("Can't find Main Menu");
		}
	
	}
	
	public static DishWashingScreen InstantiateMyself()
	{
		DishWashingScreen prefab = Resources.Load<DishWashingScreen>("DishWashingScreen");

		DishWashingScreen obj = (DishWashingScreen)Instantiate (prefab);
		RectTransform rt = obj.GetComponent<RectTransform> (); 
		
		// Passing false keeps the local layout values instead of the world position.
		rt.SetParent (GameObject.FindGameObjectWithTag("Canvas").transform, false);
		rt.localScale = new Vector3(1,1,1);
		rt.anchoredPosition = new Vector2 (1000, 0);
		
		obj.ShowMyself ();
		
		return obj;
	}
	
	public void ShowMyself()
	{
		transform.SetAsLastSibling ();

		// Tweens start at 1 s, 1.3 s, 1.6 s and so on, each lasting 0.35 s.
		float delay = 1;
		float interval = 0.30f;
	
		foreach (UITweener i in tweenAnimations) {
			i.delay = delay;
			i.duration = 0.35f;
			i.ResetAndPlayForward ();
			
			delay += interval;
		}
	}

	public void HideMyself()
	{
		float delay = 1;
		float interval = 0.30f;
		
		foreach (UITweener i in tweenAnimations) {
			i.delay = delay;
			i.duration = 0.35f;
			i.PlayReverse();
			
			delay += interval;
		}
		
		// Destroys at 2 + 0.3 × tween count seconds, e.g. 2.9 s for three tweens. The 2.5 s Invoke
		// calls run only if destruction comes later, which holds from two tweens up.
		Destroy (gameObject, delay + 1);
	}

	public void OnClickHome()
	{
		HideMyself ();
		Invoke ("ShowMainMenu", 2.5f);
	}

	void ShowMainMenu(){
		modeSelectionScreen.ShowMyself ();
	}

	public void OnClickReplay()
	{
		HideMyself ();
		Invoke ("CreateNewObject", 2.5f);
	}
	void CreateNewObject()
	{
		InstantiateMyself ();
	}

	public void BlinkTapToPlay(GameObject go){
		// The alpha goes between 0.2 and 1 over 1.2 s and repeats back and forth.
		TweenAlpha ta = TweenAlpha.Begin (go, 1.2f, 1);
		ta.from = 0.2f;
		ta.method = UITweener.Method.EaseOut;
		ta.style = UITweener.Style.PingPong;
	}
}
