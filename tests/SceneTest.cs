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
		Engine.Clear ();
		File.Delete (PlayerPrefs.path);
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
