using UnityEngine;

/// <summary>
/// Sound hub that the screens call; it plays through its object's AudioSource.
/// </summary>
public class SoundController : MonoBehaviour {

	private static SoundController sharedController = null;

	public AudioClip TapSound;
	public AudioClip MoreFunSound;
	public AudioClip LoveYouSound;

	void Awake ()
	{
		sharedController = this;
	}

	public static SoundController SharedController ()
	{
		return sharedController;
	}

	public static void PlayTapFX ()
	{
		PlayFX (sharedController.TapSound);
	}

	public static void PlayFX (AudioClip clip)
	{
		sharedController.GetComponent<AudioSource> ().PlayOneShot (clip);
	}
}
