// Stand-in for the tween scripts that the screens use, written from their callers: UITweener moves a
// value from `from` to `to` in game time, and TweenPosition, TweenScale and TweenAlpha apply it.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {

	public enum Method { Linear, EaseOut }
	public enum Style { Once, PingPong }

	public float delay;
	public float duration = 1;
	public Method method = Method.Linear;
	public Style style = Style.Once;

	/// <summary>
	/// How far along the tween is: 0 at from, 1 at to.
	/// </summary>
	private float factor;
	private float waited;
	/// <summary>
	/// 1 playing forward, -1 in reverse, 0 stopped.
	/// </summary>
	private int direction;

	public void ResetAndPlayForward ()
	{
		factor = 0;
		Play (1);
	}

	public void PlayReverse ()
	{
		Play (-1);
	}

	void Play (int dir)
	{
		direction = dir;
		waited = 0;
		Sample ();
	}

	void Update ()
	{
		if (direction == 0 || (waited += Time.deltaTime) < delay) {
			return;
		}
		factor += direction * Time.deltaTime / duration;
		if (factor >= 1 || factor <= 0) {
			factor = Math.Clamp (factor, 0, 1);
			direction = style == Style.PingPong ? -direction : 0;
		}
		Sample ();
	}

	void Sample ()
	{
		OnUpdate (method == Method.EaseOut ? (float)Math.Sin (factor * Math.PI / 2) : factor);
	}

	protected abstract void OnUpdate (float f);

	protected static float Lerp (float from, float to, float f)
	{
		return from + (to - from) * f;
	}
}

public class TweenPosition : UITweener {

	public Vector2 from, to;

	protected override void OnUpdate (float f)
	{
		GetComponent<RectTransform> ().anchoredPosition = new Vector2 (Lerp (from.x, to.x, f), Lerp (from.y, to.y, f));
	}
}

public class TweenScale : UITweener {

	public Vector3 from, to = new Vector3 (1, 1, 1);

	protected override void OnUpdate (float f)
	{
		transform.localScale = new Vector3 (Lerp (from.x, to.x, f), Lerp (from.y, to.y, f), Lerp (from.z, to.z, f));
	}
}

public class TweenAlpha : UITweener {

	public float from = 1, to = 1;

	protected override void OnUpdate (float f)
	{
		GetComponent<CanvasGroup> ().alpha = Lerp (from, to, f);
	}

	public static TweenAlpha Begin (GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = go.GetComponent<TweenAlpha> () ?? go.AddComponent<TweenAlpha> ();
		tween.from = go.GetComponent<CanvasGroup> ().alpha;
		tween.to = alpha;
		tween.duration = duration;
		tween.ResetAndPlayForward ();
		return tween;
	}
}
