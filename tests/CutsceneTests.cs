/*
 * Plays cutscenes built in code through the engine's frame loop and checks what they leave behind.
 * A trigger volume or a countdown starts one. Each shot moves the camera and runs its events and
 * dialogue, and Select pages through the lines before moving on to the next shot. Skipping or
 * finishing a cutscene leaves its actors where the last shot puts them, marks the cutscene's ID as
 * destroyed and gives back the level's music. Shot and Event build the data, Engine.Build spawns
 * the scene objects, and Walk, Press and Engine.Step supply input and time between the assertions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CutsceneTests : DungeonTest
{
	/// <summary>
	/// Builds a shot that lasts time seconds and makes one absolute camera move to the given point,
	/// looking down at a fixed 30 degree pitch; the events are copied into a fresh list, so each
	/// shot owns its own.
	/// </summary>
	static CutsceneShot Shot (float time, Vector3 camera, params CutsceneEvent[] events)
	{
		return new CutsceneShot {
			time = time,
			cameraCommand = new CameraCommand { MoveType = CameraCommandType.ABSOLUTE, LookType = CameraCommandType.STATIC, EndPosition = camera, EndDirection = Quaternion.Euler (30f, 0f, 0f) },
			CutsceneCommands = new List<CutsceneEvent> (events),
		};
	}
	/// <summary>
	/// Builds one event for the actor at the given index in the cutscene's actor array; the
	/// optional arguments default to empty, so each call sets only what its event type uses here.
	/// </summary>
	static CutsceneEvent Event (CutsceneEventType command, int actor, Vector3 target = default (Vector3), string name = null, float delay = 0f, AudioClip sound = null)
	{
		return new CutsceneEvent { command = command, actor = actor, target = target, AnimationName = name, Delay = delay, Sfx = sound };
	}

	[Fact]
	public void J48_Cutscenes ()
	{
		Transform guide = null;
		GameObject gate = null;
		Cutscene scene = null;
		// The first shot teleports actor 0 (the guide) to its mark at once and starts Wave after
		// half a second; its two dialogue lines hold the shot until they are read.
		CutsceneShot meet = Shot (2f, new Vector3 (0f, 4f, -4f), Event (CutsceneEventType.TELEPORT, 0, new Vector3 (2f, 0f, 4f)), Event (CutsceneEventType.ANIMATION, 0, name: "Wave", delay: 0.5f));
		meet.Dialogue.Add (new CutsceneDialogue { Name = "Guide", Text = "Wait!" });
		meet.Dialogue.Add (new CutsceneDialogue { Name = "Guide", Text = "Open it." });
		// The second shot turns on actor 1 (the gate), walks the guide on to x 6 and sets the boss
		// flag; it is skipped rather than played out, so the test shows that skipping still
		// applies its end state.
		CutsceneShot leave = Shot (2f, new Vector3 (0f, 6f, -6f), Event (CutsceneEventType.ACTIVATION, 1), Event (CutsceneEventType.MOVE, 0, new Vector3 (6f, 0f, 4f)));
		leave.TurnOnFlags.Add (GlobalFlag.Boss1Activation);
		Engine.Build (() => {
			guide = Scenes.Make ("Guide", null, new Vector3 (-3f, 0f, 4f)).transform;
			Scenes.Add<Animator> (guide.gameObject);
			gate = Scenes.Make ("Gate");
			gate.SetActive (false);
			Scenes.Add<DestroyOnCutscene> (Scenes.Make ("Crate"));
			// Actors are listed by index, so the guide is 0 and the gate is 1, matching the actor
			// numbers in the events; 200 is the cutscene's ID and 201 is the trigger's own ID.
			scene = TestScenes.BuildCutscene (200, new[] { guide, gate.transform }, meet, leave);
			TestScenes.BuildCutsceneTrigger (new Vector3 (0f, 1f, 1f), new Vector3 (4f, 2f, 0.5f), scene, 201);
		});
		// A cutscene stays inactive until something starts it.
		Assert.False (scene.gameObject.activeSelf);

		Walk ("Move Vertical", 1f, 10); // into the trigger
		Assert.True (GameManager.InCutscene);
		Vector3 stand = player.transform.position;
		// Starting the cutscene removes the trigger that fired it and every DestroyOnCutscene
		// object, the crate here.
		Assert.Null (GameObject.Find ("CutsceneTrigger"));
		Assert.Null (GameObject.Find ("Crate"));
		// TELEPORT puts the guide exactly on its mark, so an exact compare works; the camera, by
		// contrast, eases toward its end over the length of the shot.
		Assert.True (guide.position == new Vector3 (2f, 0f, 4f));
		Assert.True (Camera.main.transform.position != new Vector3 (0f, 4f, -4f)); // on its way there
		DialogueHandler dialogue = DialogueHandler.Instance;
		Assert.True (dialogue.UI.activeSelf);
		Assert.Equal ("Guide", dialogue.NameBox.text);
		Press ("Select"); // the whole line at once
		Assert.Equal ("Wait!", dialogue.DialogueBox.text);
		Press ("Select");
		// The twenty steps pass Wave's half second delay while the second line is on screen.
		Engine.Step (20);
		Assert.Equal ("Open it.", dialogue.DialogueBox.text);
		Assert.Equal ("Wave", guide.GetComponent<Animator> ().CurrentState); // its delay is up
		Press ("Select"); // done talking: the next shot
		// The last Select ends the first shot's dialogue and starts the second shot, whose
		// ACTIVATION and flag take effect at once.
		Assert.True (gate.activeSelf);
		Assert.True (GameManager.GetGlobalFlag (GlobalFlag.Boss1Activation));
		Assert.False (dialogue.UI.activeSelf);
		Assert.InRange (Camera.main.transform.position.y, 4f, 4.2f); // from the first shot's end on to the next

		Assert.Equal (stand, player.transform.position); // held still all along
		// Pausing during a cutscene shows a skip button; clicking it ends the cutscene on the next
		// step.
		Press ("Pause");
		PauseMenu menu = GameUIController.instance.PauseMenuObject.GetComponent<PauseMenu> ();
		Assert.True (menu.gameObject.activeSelf);
		Assert.True (menu.SkipButton.activeSelf);
		menu.SkipButton.GetComponent<Button> ().onClick.Invoke ();
		Engine.Step ();
		// Unity's overloaded == treats a destroyed object as null, so this checks that the
		// cutscene object was destroyed.
		Assert.True (scene == null);
		Assert.False (GameManager.InCutscene);
		Assert.True (guide.position == new Vector3 (6f, 0f, 4f)); // where the skipped shot leaves it
		Assert.True (GameManager.GetDestroyed (200)); // played for good
		// Control has come back, so walking north moves the player again.
		Walk ("Move Vertical", 1f, 10);
		Assert.True (player.transform.position.z > stand.z);
	}

	[Fact]
	public void ATimedCutscenePlaysThroughOnItsOwn ()
	{
		// Named clips let the asserts tell which clip the camera's music source holds and which
		// clip the cutscene's own source has played.
		AudioClip theme = new AudioClip { name = "CutsceneTheme" }, boom = new AudioClip { name = "Boom" };
		AudioSource music = Camera.main.GetComponent<AudioSource> ();
		AudioClip level = music.clip;
		Transform guide = null;
		TimerDisplay timer = null;
		Cutscene scene = null;
		CutsceneShot bow = Shot (0.5f, new Vector3 (0f, 4f, -4f), Event (CutsceneEventType.ANIMATION, 0, name: "Bow", delay: 0.2f), Event (CutsceneEventType.SOUND_EFFECT, 0, sound: boom));
		CutsceneShot pan = Shot (1f, new Vector3 (10f, 4f, -4f));
		Engine.Build (() => {
			guide = Scenes.Make ("Guide", null, new Vector3 (-3f, 0f, 4f)).transform;
			Scenes.Add<Animator> (guide.gameObject);
			timer = TestScenes.BuildTimerDisplay (GameObject.Find ("Canvas").transform);
			scene = TestScenes.BuildCutscene (200, new[] { guide }, bow, pan);
			scene.HasMusic = true;
			scene.Music = theme;
			// A countdown of 1.5 s starts the cutscene with no trigger, and the timer display
			// shows the seconds left.
			Scenes.Add<TriggerCutsceneOnTimer> (Scenes.Make ("Countdown"), t => { t.TimeToCutscene = 1.5f; t.CutsceneObject = scene.transform; });
		});
		// The frame counts fit a step of 0.02 s. After 80 steps it is 1.6 s, past the countdown;
		// 10 more pass the 0.2 s Bow delay; 36 more reach 2.52 s, halfway through the 1 s pan that
		// follows the 0.5 s bow shot; and 30 more pass the end at 3 s.
		Engine.Step (20);
		Assert.True (timer.textbox.enabled);
		Assert.Equal ("1", timer.textbox.text);
		Engine.Step (60);
		Assert.True (GameManager.InCutscene);
		Assert.False (timer.textbox.enabled); // the countdown is over
		// While the cutscene plays, its theme replaces the clip on the camera's music source.
		Assert.Same (theme, music.clip);
		// SOUND_EFFECT plays on the cutscene's own AudioSource, and Played records each clip in
		// order.
		Assert.Equal ("Boom", scene.GetComponent<AudioSource> ().Played[0].name);
		Engine.Step (10);
		Assert.Equal ("Bow", guide.GetComponent<Animator> ().CurrentState); // its delay is up
		Engine.Step (36); // half way through the pan
		// Halfway through a pan from x 0 to x 10 the camera is near x 5; the 0.5 tolerance absorbs
		// where the step falls.
		Assert.Equal (5f, Camera.main.transform.position.x, 0.5);
		Engine.Step (30);
		Assert.True (scene == null);
		Assert.False (GameManager.InCutscene);
		Assert.Same (level, music.clip);
	}

	[Fact]
	public void J48_ARelativeShotEndsWhereItFollowedAndAZeroLengthEasedCutStaysFinite ()
	{
		Transform guide = null;
		CutsceneShot follow = Shot (0.4f, new Vector3 (0f, 2f, -4f)); // 2 above and 4 behind the guide
		// RELATIVE makes the end position an offset from the actor; with the guide at (-3, 0, 4)
		// the camera ends at (-3, 2, 0).
		follow.cameraCommand.MoveType = CameraCommandType.RELATIVE;
		CutsceneShot pan = Shot (1f, new Vector3 (10f, 4f, -4f));
		CutsceneShot cut = Shot (0f, new Vector3 (0f, 8f, -8f));
		// A shot of zero length eased by the cosine curve must still put the camera exactly on its
		// end, not at a non-finite position.
		cut.cameraCommand.CosMovementCurve = true;
		// The dialogue holds the cut open, so the camera can be read after it has arrived.
		cut.Dialogue.Add (new CutsceneDialogue { Name = "Guide", Text = "Look." });
		Engine.Build (() => {
			guide = Scenes.Make ("Guide", null, new Vector3 (-3f, 0f, 4f)).transform;
			TestScenes.BuildCutscene (200, new[] { guide }, follow, pan, cut).PlayOnStart = true;
		});
		// 22 steps go past the 0.4 s follow shot and into the pan, which starts from where the
		// follow shot ended, next to the guide.
		Engine.Step (22);
		Assert.InRange ((Camera.main.transform.position - new Vector3 (-3f, 2f, 0f)).magnitude, 0f, 1f); // the pan starts from the guide
		// By now the pan is over and the cut has jumped straight to its end.
		Engine.Step (60);
		Assert.True (Camera.main.transform.position == new Vector3 (0f, 8f, -8f));
	}

	[Fact]
	public void J48_SkippingAfterADestroyAndDestroyingAnUnplayedCutsceneLeaveNoTrace ()
	{
		List<string> log = new List<string> ();
		// Log lines are captured by swapping Debug.Output for a list, which is put back before the
		// asserts run.
		System.Action<string> output = Debug.Output;
		Debug.Output = log.Add;
		AudioSource music = Camera.main.GetComponent<AudioSource> ();
		AudioClip level = music.clip;
		Transform crate = null;
		Cutscene played = null, unplayed = null;
		// The only shot destroys its actor, a crate that is also a PersistantObject with its own
		// ID 202.
		CutsceneShot smash = Shot (2f, new Vector3 (0f, 4f, -4f), Event (CutsceneEventType.DESTROY, 0));
		Engine.Build (() => {
			crate = Scenes.Make ("Crate").transform;
			Scenes.Add<PersistantObject> (crate.gameObject, p => p.ID = 202);
			played = TestScenes.BuildCutscene (200, new[] { crate }, smash);
			played.PlayOnStart = true;
			// A second cutscene that never plays but carries music shows that destroying it leaves
			// the level's music alone.
			unplayed = TestScenes.BuildCutscene (201, new Transform[0], Shot (1f, Vector3.zero));
			unplayed.HasMusic = true;
			unplayed.Music = new AudioClip { name = "CutsceneTheme" };
		});
		// A few steps in, the DESTROY event has already removed the crate, so the skip must cope
		// with an actor that no longer exists.
		Engine.Step (5);
		Assert.True (crate == null);
		played.SkipCutscene ();
		Engine.Step ();
		Assert.True (played == null);
		Object.Destroy (unplayed.gameObject);
		Engine.Step (20);
		Debug.Output = output;
		// No error was logged, and the field of view, fog distance and music clip all read the
		// level's values.
		Assert.Empty (log.FindAll (l => l.StartsWith ("Error")));
		Assert.Equal (60f, Camera.main.fieldOfView);
		Assert.Equal (300f, RenderSettings.fogEndDistance);
		Assert.Same (level, music.clip);
	}
}
