using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, fresh preferences and an empty log, on Android.
/// </summary>
public abstract class SceneTest : IDisposable {

	protected readonly StringWriter log = new StringWriter ();

	protected SceneTest ()
	{
		Engine.Clear ();
		Application.platform = RuntimePlatform.Android;
		PlayerPrefs.path = Path.Combine (Path.GetTempPath (), "prefs-" + Guid.NewGuid ());
		Console.SetOut (log);
	}

	public void Dispose ()
	{
		File.Delete (PlayerPrefs.path);
	}

	/// <summary>
	/// Starts the game as the player does: the main scene and its first frame.
	/// </summary>
	protected static void Load (RuntimePlatform platform = RuntimePlatform.Android)
	{
		Application.platform = platform;
		MainScene.Load ();
		Engine.Run (Engine.Step);
	}

	/// <summary>
	/// Sends the method to the active object, as a button's click does.
	/// </summary>
	protected static void Tap (string name, string method, object arg = null)
	{
		GameObject.Find (name).SendMessage (method, arg);
	}

	/// <summary>
	/// The name of the canvas's front child.
	/// </summary>
	protected static string Front ()
	{
		Transform canvas = GameObject.Find ("Canvas").transform;
		return canvas.children [canvas.children.Count - 1].gameObject.name;
	}

	/// <summary>
	/// What was logged since the last call.
	/// </summary>
	protected string Logged ()
	{
		string text = log.ToString ();
		log.GetStringBuilder ().Clear ();
		return text;
	}
}
