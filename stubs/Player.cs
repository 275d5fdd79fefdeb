// Stand-in for the Unity player, the host's part: sets the platform, loads the main scene, and takes
// typed commands from standard input, printing the active objects after each (see README.md).
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Player {

	public static void Main (string[] args)
	{
		if (args.Length > 0) {
			Application.platform = Enum.Parse<RuntimePlatform> (args [0]);
		}
		MainScene.Load ();
		Engine.Run (Engine.Step);
		PrintScene ();
		string line;
		while (!Application.quit && (line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ');
			if (words [0] == "tap") {
				GameObject target = GameObject.Find (words [1]);
				if (target) {
					target.SendMessage (words [2], words.Length > 3 ? GameObject.Find (words [3]) : null);
				} else {
					Console.WriteLine ("No active object " + words [1]);
				}
			} else if (words [0] == "key") {
				Engine.Press (Enum.Parse<KeyCode> (words [1]));
			} else if (words [0] == "wait") {
				Engine.Run (float.Parse (words [1]));
			} else if (words [0] == "dialogue") {
				NAB.Dialogue.InstantiateInfoDialogue ().SetDescription (line.Substring ("dialogue ".Length)).SetOnClickOkay (() => Debug.Log ("Okay callback")).SetOnClickClose (() => Debug.Log ("Close callback")).PauseScene ();
			}
			PrintScene ();
		}
	}

	static void PrintScene ()
	{
		foreach (Transform root in Engine.roots) {
			Print (root, "");
		}
	}

	/// <summary>
	/// An active object with its anchored position, scale, text and alpha, then its children, back to front.
	/// </summary>
	static void Print (Transform t, string indent)
	{
		if (!t.gameObject.activeSelf) {
			return;
		}
		RectTransform rect = t as RectTransform;
		Text text = t.GetComponent<Text> ();
		CanvasGroup group = t.GetComponent<CanvasGroup> ();
		Console.WriteLine (indent + t.gameObject.name + (rect != null ? " " + rect.anchoredPosition : "") + " " + t.localScale + (text != null ? " \"" + text.text + "\"" : "") + (group != null ? " alpha " + group.alpha.ToString ("0.00") : ""));
		foreach (Transform child in t.children) {
			Print (child, indent + "  ");
		}
	}
}
