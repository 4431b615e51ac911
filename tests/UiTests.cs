/*
 * Exercises the pause menu in the first level through one ordered test. Pausing stops time and
 * player movement, and the resume button or a second pause press closes the menu. During a
 * two-shot cutscene, the menu's skip button ends it at once and turns on the flag set by its final
 * shot. Reset to checkpoint reloads the level at the saved spot, and quit loads the title with
 * time running.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests : LevelTest
{
	[Fact]
	public void J8_PauseMenuOpensResumesAndCloses ()
	{
		GameObject menu = GameUIController.instance.PauseMenuObject;
		Assert.False (menu.activeSelf);

		Press ("Pause");
		Assert.True (menu.activeSelf);
		Assert.Equal (0f, Time.timeScale);
		Assert.True (GameManager.Paused ());
		Vector3 before = player.transform.position;
		input.SetAction ("Move Vertical", 1f);
		Engine.Step (10);
		Assert.True (player.transform.position == before); // nothing moves while paused

		menu.GetComponent<PauseMenu> ().ResumeButton.GetComponent<Button> ().onClick.Invoke ();
		Assert.False (menu.activeSelf);
		Assert.Equal (1f, Time.timeScale);
		Engine.Step (10);
		// The forward input set while paused is still held, so ten steps after resuming must move
		// the player along positive z.
		Assert.True (player.transform.position.z > before.z);

		Press ("Pause");
		Assert.True (menu.activeSelf);
		// The button is held through one step so the open menu reads it, then released so the next
		// Press starts from an unheld button.
		Input.SetButton ("Pause", true); // the menu's own close key
		Engine.Step ();
		Assert.False (menu.activeSelf);
		Assert.False (GameManager.Paused ());
		Input.SetButton ("Pause", false);

		// Skip: a cutscene of two shots plays; its pause menu offers to skip to its end.
		PauseMenu pause = menu.GetComponent<PauseMenu> ();
		Cutscene cutscene = null;
		Engine.Build (() => {
			cutscene = new GameObject ("Cutscene").AddComponent<Cutscene> ();
			cutscene.PlayOnStart = true;
			CameraCommand still = new CameraCommand { LookType = CameraCommandType.STATIC, MoveType = CameraCommandType.STATIC };
			cutscene.Shots.Add (new CutsceneShot { cameraCommand = still, time = 5f });
			// Only this last shot sets the flag, so the flag proves the skip ran the cutscene to
			// its end.
			cutscene.Shots.Add (new CutsceneShot { cameraCommand = still, time = 5f, TurnOnFlags = { GlobalFlag.Boss1Activation } });
		});
		Engine.Step ();
		Press ("Pause");
		Assert.True (menu.activeSelf);
		Assert.True (pause.SkipButton.activeSelf);
		pause.SkipButton.GetComponent<Button> ().onClick.Invoke ();
		Assert.False (menu.activeSelf);
		Assert.False (GameManager.Paused ());
		Assert.True (GameManager.GetGlobalFlag (GlobalFlag.Boss1Activation)); // what the rest of it would do
		Assert.True (Camera.main.GetComponent<AudioSource> ().isPlaying);
		Engine.Step ();
		// Unity's overloaded == reports a destroyed object as null, so this checks the cutscene
		// was removed a step after the skip.
		Assert.True (cutscene == null);

		// Reset to checkpoint: the level starts again where the player last saved.
		Engine.Build (() => Scenes.BuildCheckpoint (player.transform.position));
		Engine.Step ();
		Vector3 saved = GameManager.CheckpointLocation;
		input.SetAction ("Move Vertical", 1f);
		Engine.Step (10);
		input.SetAction ("Move Vertical", 0f);
		Press ("Pause");
		// With the cutscene gone, the menu hides its skip button.
		Assert.False (pause.SkipButton.activeSelf);
		pause.ResetToCheckpointButton.GetComponent<Button> ().onClick.Invoke ();
		Engine.Step (4);
		Assert.Equal ("Level1", UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
		Assert.True (Player.instance.position == saved);

		// Quit: to the title, where time runs again.
		Press ("Pause");
		GameUIController.instance.PauseMenuObject.GetComponent<PauseMenu> ().QuitButtonText.GetComponentInParent<Button> ().onClick.Invoke ();
		Engine.Step (4);
		Assert.Equal ("StartScreen", UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name);
		Assert.Equal (1f, Time.timeScale);
	}
}
