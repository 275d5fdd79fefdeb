/*
 * Builds an info dialogue through chained setters, then checks that it shows the text, hides the
 * title and pauses time, and that each button runs only its own callback and resumes time.
 */
using NAB;
using UnityEngine;
using Xunit;

public class DialogueTests : SceneTest {

	[Theory]
	[InlineData ("OnClickedOkay", "okay")]
	[InlineData ("OnClickedClose", "close")]
	public void ButtonRunsItsOwnCallbackResumesAndIsGoneAfter1s (string button, string expected)
	{
		Load ();
		string clicked = null;
		Dialogue dialogue = Dialogue.InstantiateInfoDialogue ().SetDescription ("Hello").SetTitleActive (false).SetOnClickOkay (() => clicked = "okay").SetOnClickClose (() => clicked = "close").PauseScene ();
		Assert.Equal ("Hello", dialogue.descriptionText.text);
		Assert.Null (GameObject.Find ("Title"));
		Assert.Equal (0, Time.timeScale);

		Tap ("InfoDialogue(Clone)", button);
		Assert.Equal (expected, clicked);
		Assert.Equal (1, Time.timeScale);
		Assert.Null (GameObject.Find ("InfoDialogue(Clone)"));
		// Find fails right after the tap, yet the object itself is destroyed only between 0.9 s
		// and 1.1 s.
		Engine.Run (0.9f);
		Assert.True (dialogue);
		Engine.Run (0.2f);
		Assert.False (dialogue);
	}
}
