/*
 * Drives the game end to end through whole scenes. Each test loads a scene, clicks menu buttons or
 * presses actions, and steps the engine frame by frame. It then asserts on the active scene, the
 * player's position and stats, and what GameManager saved. FlowTest supplies the shared steps:
 * Load runs one frame after loading, StepUntil waits for a scene change within a frame limit, and
 * QuitToTitle goes through the pause menu. The tests depend on call order: a save happens only
 * when the player walks through a checkpoint, and each reload is checked against a location read
 * before quitting.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The game's build list, played from a scene the test loads: menus are clicked, the player walks.</summary>
public abstract class FlowTest : GameTest
{
	/// <summary>
	/// Scenes are registered in the constructor, and xUnit makes a new instance per test, so every
	/// test has them before its first Load.
	/// </summary>
	protected FlowTest ()
	{
		Scenes.Register ();
	}

	/// <summary>
	/// Read on every use, so it follows scene changes between steps.
	/// </summary>
	protected static string Scene { get { return SceneManager.GetActiveScene ().name; } }
	/// <summary>
	/// Looked up through Player.instance on every read rather than cached, so after a reload it
	/// returns the player of the new scene.
	/// </summary>
	protected static Player player { get { return Player.instance.GetComponent<Player> (); } }

	protected static void Load (string scene)
	{
		Engine.LoadScene (scene);
		// The frame after the load lets GameObject.Find and FindObjectOfType see the new scene's
		// objects.
		Engine.Step ();
	}
	protected static void Click (string button)
	{
		// Invokes onClick directly, skipping pointer events, so the button need not be visible or
		// under the cursor. If no active object has that name, GameObject.Find returns null and
		// this throws.
		GameObject.Find (button).GetComponent<Button> ().onClick.Invoke ();
	}
	/// <summary>Runs frames until that scene is loaded, then one frame of it.</summary>
	protected static void StepUntil (string scene, int frames = 400)
	{
		// Stops as soon as the scene matches. A load that never arrives uses up the frames and
		// fails the assert below instead of hanging.
		for (int i = 0; i < frames && Scene != scene; i++) Engine.Step ();
		Assert.Equal (scene, Scene);
		// One more frame so the arrived scene's objects have started before the caller inspects
		// them.
		Engine.Step ();
	}
	/// <summary>The first level with a checkpoint 5 m behind the player's start.</summary>
	protected static void LevelWithCheckpoint ()
	{
		Load ("Level1");
		// The checkpoint at z = -5 is what the tests reach by walking "Move Vertical" at -1 from
		// the origin.
		Engine.Build (() => Scenes.BuildCheckpoint (new Vector3 (0f, 1f, -5f)));
	}
	/// <summary>The pause menu's Quit: back to the title.</summary>
	protected void QuitToTitle ()
	{
		Press ("Pause");
		QuitFromPauseMenu ();
	}
	protected static void QuitFromPauseMenu ()
	{
		// Reaches the button through its label's parent, so the button needs no name of its own.
		// In survival the same button reads "Save and Quit".
		GameUIController.instance.PauseMenuObject.GetComponent<PauseMenu> ().QuitButtonText.GetComponentInParent<Button> ().onClick.Invoke ();
		StepUntil ("StartScreen");
	}
}

public class FlowTests : FlowTest
{
	[Fact]
	public void J1_StartScreenMenu_NewGameContinueGoToSceneQuit ()
	{
		Load ("StartScreen");
		Assert.True (Cursor.visible);
		Click ("Continue"); // nothing saved yet
		// Five frames give any load time to begin. Still being on StartScreen shows that Continue
		// did nothing.
		Engine.Step (5);
		Assert.Equal ("StartScreen", Scene);

		Click ("NewGame");
		StepUntil ("Level1");
		// A new game places the player at the origin.
		Assert.True (player.transform.position == Vector3.zero);
		Engine.Build (() => Scenes.BuildCheckpoint (new Vector3 (0f, 1f, -5f)));
		// Fifty frames backwards carry the player from the origin through the checkpoint at z =
		// -5, which sets CheckpointLocation.
		Walk ("Move Vertical", -1f, 50);
		// Read before quitting, so Continue is checked against the position that was saved.
		Vector3 saved = GameManager.CheckpointLocation;
		QuitToTitle ();

		Click ("Continue");
		StepUntil ("Level1");
		Assert.True (player.transform.position == saved);

		QuitToTitle ();
		// Called directly on the menu instead of through a button.
		Object.FindObjectOfType<NavigationMenu> ().GoToScene ("HighScores");
		StepUntil ("HighScores");
		Load ("StartScreen");
		Click ("Quit");
		// Passes only if Quit sets Application.isQuitting.
		Assert.True (Application.isQuitting);
	}

	[Fact]
	public void J2_ChangeLevelThroughTheLoadingScreen_ByNameAndByIndex ()
	{
		Load ("Level1");
		GameManager.GoToLevel ("StoryScreen");
		// Every level change passes through LoadingScreen first. While it shows, CurrentLevel is
		// -1.
		Engine.Step ();
		Assert.Equal ("LoadingScreen", Scene);
		Assert.Equal (-1, GameManager.CurrentLevel);
		Engine.Step ();
		Assert.Equal ("LoadingScreen", Scene); // the loading screen shows before the load starts
		// The story scene must arrive within three frames of the loading screen's second frame.
		StepUntil ("StoryScreen", 3);

		// By build index: 1 leads to Level1, as the next wait checks.
		GameManager.GoToLevel (1);
		Engine.Step ();
		Assert.Equal ("LoadingScreen", Scene);
		StepUntil ("Level1", 3);
		// Checkpoint level 0 leads back to StartScreen within four frames.
		GameManager.GoToLevelCheckpoint (0);
		StepUntil ("StartScreen", 4);
	}

	[Fact]
	public void J3_StorySaveSlot_NewLoadEraseAndPlayTime ()
	{
		Load ("StartScreen");
		SaveSlot slot = Object.FindObjectOfType<SaveSlot> ();
		Assert.True (slot.SlotEmpty);
		// An empty slot puts keyboard focus on its New button.
		Assert.Same (slot.NewButton.gameObject, EventSystem.current.currentSelectedGameObject);

		Click ("SlotNew");
		StepUntil ("StoryScreen");
		Press ("Select"); // to the end of the story
		Press ("Select"); // and on
		StepUntil ("Level1");
		Engine.Build (() => Scenes.BuildCheckpoint (new Vector3 (0f, 1f, -5f)));
		Walk ("Move Vertical", -1f, 50);
		Vector3 saved = GameManager.CheckpointLocation;
		// Read back from the save file. By the time the checkpoint saves, more than half a second
		// of play has passed.
		float playTime = GameManager.LoadGameData ().PlayTime;
		Assert.True (playTime > 0.5f);
		QuitToTitle ();

		slot = Object.FindObjectOfType<SaveSlot> ();
		Assert.False (slot.SlotEmpty);
		Assert.True (slot.InfoPanel.gameObject.activeSelf);
		// Play time shows truncated to whole seconds, so 12.7 s reads "Play Time: 12s".
		Assert.Equal ("Play Time: " + (int)playTime + "s", slot.FileInfoBox.text);
		// A filled slot moves focus to Load.
		Assert.Same (slot.LoadButton.gameObject, EventSystem.current.currentSelectedGameObject);
		Click ("SlotLoad");
		StepUntil ("Level1");
		Assert.True (player.transform.position == saved);
		// Play time carries on from the saved value instead of restarting at zero.
		Assert.True (GameManager.PlayTime >= playTime);

		QuitToTitle ();
		Click ("SlotErase");
		// Erase swaps the panel at once, with no frame stepped.
		Assert.True (Object.FindObjectOfType<SaveSlot> ().EmptyPanel.gameObject.activeSelf);
		Load ("StartScreen");
		// The erase still holds after the title scene is reloaded.
		Assert.True (Object.FindObjectOfType<SaveSlot> ().SlotEmpty);
	}

	[Fact]
	public void J4_CheckpointSaves_AndDeathRestartsThere ()
	{
		LevelWithCheckpoint ();
		// Entry 1 of the item list is what the restart is later checked to bring back as "Apple".
		player.GetComponent<Inventory> ().AddItem (ItemDB.instance.list[1]);
		// HP starts below full so that the checkpoint's heal to 5 shows.
		player.HP.currentValue = 2f;
		Walk ("Move Vertical", -1f, 50);
		Assert.Equal (5f, player.HP.currentValue); // the checkpoint heals
		Assert.True (File.Exists (GameManager.GetSaveFileName (0)));
		Walk ("Move Vertical", 1f, 30); // back through it: every entry saves
		Vector3 saved = GameManager.CheckpointLocation;
		// The saved point lies past z = -3, and the player, having walked back forward, is ahead
		// of it.
		Assert.True (saved.z < -3f && player.transform.position.z > saved.z);

		player.HP.currentValue = 3f;
		player.Energy.currentValue = 0.001f; // starves
		Engine.Step (2);
		// Two frames after energy runs out, the player carries a GameOverTimer.
		Assert.NotNull (player.GetComponent<GameOverTimer> ());
		// Up to 200 frames for the timer to send the game to the loading screen.
		StepUntil ("LoadingScreen", 200);
		StepUntil ("Level1");
		Assert.True (player.transform.position == saved);
		// The restart sets HP to 5 and energy above 90, whatever they were at death.
		Assert.Equal (5f, player.HP.currentValue);
		Assert.True (player.Energy.currentValue > 90f);
		Assert.Equal (1, GameManager.Deaths);
		// Dying uses up the checkpoint: it is no longer active, and one death is counted.
		Assert.False (GameManager.CheckpointActive);
		Assert.Equal ("Apple", player.GetComponent<Inventory> ().ItemList[0].Item.Name); // the saved items and weapons
		// Assert.Single also fails unless exactly one weapon is held.
		Assert.Equal ("Pistol", Assert.Single (player.GetComponent<WeaponSwitcher> ().WeaponList).Name);
	}

	[Fact]
	public void BeforeTheFirstCheckpoint_TheSlotStaysEmpty_ContinueWaits_AndDeathRestartsTheLevelAfresh ()
	{
		File.WriteAllBytes (GameManager.GetSaveFileName (0), new byte[0]); // the slot's file, left empty by a write cut short
		Load ("StartScreen");
		// A zero-byte file counts as an empty slot.
		Assert.True (Object.FindObjectOfType<SaveSlot> ().EmptyPanel.gameObject.activeSelf);
		Click ("SlotNew");
		StepUntil ("StoryScreen");
		// Leaving the story before any checkpoint keeps the slot empty, so Continue below does
		// nothing.
		GameManager.GoToLevel ("StartScreen");
		StepUntil ("StartScreen");
		Assert.True (Object.FindObjectOfType<SaveSlot> ().SlotEmpty);
		Click ("Continue");
		Engine.Step (5);
		Assert.Equal ("StartScreen", Scene);

		GameManager.GoToLevel ("Level1");
		StepUntil ("Level1");
		Walk ("Move Vertical", 1f, 20);
		player.HP.currentValue = 1f;
		player.Energy.currentValue = 0.001f;
		StepUntil ("LoadingScreen", 200);
		StepUntil ("Level1");
		// With nothing saved, the restart puts the player back at the origin with both current and
		// base HP at 5.
		Assert.True (player.transform.position == Vector3.zero);
		Assert.Equal (5f, player.HP.currentValue);
		Assert.Equal (5f, player.HP.baseValue);
	}
	[Fact]
	public void J5_RoomPortalCarriesThePlayerAndItsStatsToTheLinkedDoor ()
	{
		Load ("Level1");
		player.transform.position = GameObject.Find ("DoorToRoom2").GetComponent<RoomPortal> ().TargetLocation.position; // before the level's door to Room2
		player.HP.currentValue = 2f;
		player.GetComponent<Inventory> ().AddItem (ItemDB.instance.list[1]);
		player.GetComponent<Inventory> ().Ammo[0] = 7;
		// Held until the scene changes, then released so the player does not keep walking once in
		// Room2.
		input.SetAction ("Move Vertical", -1f);
		StepUntil ("LoadingScreen", 100);
		input.SetAction ("Move Vertical", 0f);
		StepUntil ("Room2");

		Transform arrival = GameObject.Find ("DoorBack").GetComponent<RoomPortal> ().TargetLocation;
		// The player arrives at DoorBack's target rather than at the room's own start.
		Assert.True (player.transform.position == arrival.position);
		Assert.True (player.gameObject.activeSelf);
		Assert.Equal (2f, player.HP.currentValue);
		Assert.Equal ("Apple", player.GetComponent<Inventory> ().ItemList[0].Item.Name);
		Assert.Equal (7, player.GetComponent<Inventory> ().Ammo[0]);
		Assert.Single (player.GetComponent<WeaponSwitcher> ().WeaponList);
		// The camera follows the carried-over player.
		Assert.Same (player.transform, Camera.main.GetComponent<MultiCamera> ().Target);
		Walk ("Move Vertical", 1f, 10);
		// Walking forward shows that the player still moves after the transfer.
		Assert.True (player.transform.position.z > arrival.position.z);
	}
	[Fact]
	public void J6_EachLevelRemembersItsDestroyedObjectsAndFlags_GlobalFlagsHoldEverywhere ()
	{
		Load ("Room2");
		PersistantObject crate = GameObject.Find ("Crate").GetComponent<PersistantObject> ();
		// Flag 1 is kept under the crate's ID. GetFlag(7, 1) reads it below, and 7 is the crate's
		// ID, as the last test shows.
		crate.SetFlag (1, true);
		GameManager.SetGlobalFlag (GlobalFlag.Boss1Defeated, true);
		input.SetButton ("Shoot", true);
		// Two frames of Shoot fire at the crate. Twenty more let it break and be removed.
		Engine.Step (2);
		input.SetButton ("Shoot", false);
		Engine.Step (20);
		Assert.Null (GameObject.Find ("Crate"));

		GameManager.GoToLevel ("Level1");
		StepUntil ("Level1");
		Assert.Equal (FLAGSTATE.DEFAULT, GameManager.GetFlag (7, 1)); // another level's record
		Assert.True (GameManager.GetGlobalFlag (GlobalFlag.Boss1Defeated));
		GameManager.GoToLevel ("Room2");
		StepUntil ("Room2");
		Assert.Null (GameObject.Find ("Crate")); // stays broken
		Assert.Equal (FLAGSTATE.TRUE, GameManager.GetFlag (7, 1));
		// LevelData is indexed by build index.
		Assert.True (GameManager.LevelData[SceneManager.GetActiveScene ().buildIndex].CheckDestroyed (7));
	}
	[Fact]
	public void J7_SurvivalRun_StartSpawnSaveOnQuitContinueAndGameOver ()
	{
		Load ("Survival");
		// With no survival save, only SurvivalNew is shown.
		Assert.True (GameObject.Find ("SurvivalNew") != null && GameObject.Find ("SurvivalContinue") == null);
		Click ("SurvivalNew");
		StepUntil ("StoryScreen");
		Press ("Select");
		Press ("Select");
		StepUntil ("Level1");
		Assert.True (GameManager.SurvivalMode);
		Spawner spawner = null;
		// Placed 4 m behind the start with a last argument of 2, matching the two chasers counted
		// below.
		Engine.Build (() => spawner = TestScenes.BuildSpawner (new Vector3 (0f, 1f, -4f), new Vector3 (10f, 0f, 10f), 2));
		Walk ("Move Vertical", -1f, 40);
		Assert.True (spawner.Activated);
		// Waits up to 100 frames for the first spawned enemy.
		for (int i = 0; i < 100 && Object.FindObjectOfType<ChasePlayer> () == null; i++) Engine.Step ();
		Vector3 walk = Object.FindObjectOfType<ChasePlayer> ().GetComponent<Character> ().WalkMovement;
		Assert.True (walk.z > 1f && Mathf.Abs (walk.x) < 0.01f); // sent out along the spawner's forward
		Engine.Step (100);
		// After 100 frames the spawner's count is 0 and two chasers exist.
		Assert.Equal (0, spawner.Count);
		Assert.Equal (2, Object.FindObjectsOfType<ChasePlayer> ().Length);
		Vector3 at = player.transform.position;

		Press ("Pause");
		PauseMenu menu = GameUIController.instance.PauseMenuObject.GetComponent<PauseMenu> ();
		Assert.Equal ("Save and Quit", menu.QuitButtonText.text);
		// In survival, quitting saves and no reset-to-checkpoint button is offered.
		Assert.False (menu.ResetToCheckpointButton.activeSelf);
		QuitFromPauseMenu ();
		Load ("Survival");
		Click ("SurvivalContinue");
		StepUntil ("Level1");
		// Continue restores the exact position at quit.
		Assert.True (player.transform.position == at);

		player.Energy.currentValue = 0.001f;
		StepUntil ("GameOver", 300);
		Load ("Survival");
		// A game over leaves the survival slot empty.
		Assert.True (Object.FindObjectOfType<SurvivalModeInterface> ().SlotEmpty);
	}
	[Fact]
	public void ASurvivalRunLostBeforeAnySave_EndsInGameOver_AndTheMenuOffersOnlyANewRun ()
	{
		File.WriteAllBytes (GameManager.GetSaveFileName (4), new byte[0]); // the slot's file, left empty by a write cut short
		Load ("Survival");
		// With a zero-byte file, no Continue is offered.
		Assert.Null (GameObject.Find ("SurvivalContinue"));
		Click ("SurvivalNew");
		StepUntil ("StoryScreen");
		GameManager.GoToLevel ("Level1");
		StepUntil ("Level1");
		player.Energy.currentValue = 0.001f;
		StepUntil ("GameOver", 300);
		Load ("Survival");
		Assert.True (Object.FindObjectOfType<SurvivalModeInterface> ().SlotEmpty);
		Assert.Null (GameObject.Find ("SurvivalContinue"));
	}

	[Fact]
	public void TheFurthestLevelReachedIsSaved_LoadedBack_AndOpensTheLevelSelect ()
	{
		Load ("Room2");
		int room2 = SceneManager.GetActiveScene ().buildIndex;
		// Saving in Room2 records its build index as LevelsUnlocked.
		GameManager.Save ();
		GameManager.GoToLevel ("Level1");
		StepUntil ("Level1");
		GameManager.Save (); // an earlier level keeps the furthest one
		Assert.Equal (room2, GameManager.LoadGameData ().LevelsUnlocked);
		GameManager.LevelsUnlocked = 0; // as when the program starts
		GameManager.GoToLevel ("LevelSelect");
		StepUntil ("LevelSelect");
		// Entering LevelSelect reads LevelsUnlocked back from the save.
		Assert.Equal (room2, GameManager.LevelsUnlocked);
		Assert.True (Object.FindObjectOfType<LevelSelect> ().buttons[1].interactable);
		Assert.NotNull (GameObject.Find ("Room2Model"));
	}

	[Fact]
	public void SpawnManagerSendsOutAtTheNamedSide_AndItsWarningBlinks ()
	{
		Load ("Level1");
		SpawnManager manager = null;
		GameObject enemy = null, effect = null;
		Engine.Build (() => {
			// The four spawn points sit 20 m out along each axis.
			manager = Scenes.Add<SpawnManager> (Scenes.Make ("SpawnManager"), m => {
				m.NorthSpawner = Scenes.Make ("North", null, new Vector3 (0f, 0f, 20f)).transform;
				m.WestSpawner = Scenes.Make ("West", null, new Vector3 (-20f, 0f, 0f)).transform;
				m.SouthSpawner = Scenes.Make ("South", null, new Vector3 (0f, 0f, -20f)).transform;
				m.EastSpawner = Scenes.Make ("East", null, new Vector3 (20f, 0f, 0f)).transform;
			});
			// Kept as templates: Spawn makes the "(Clone)" copies found by name below.
			enemy = Engine.Prefab (Scenes.BuildEnemy<ChasePlayer> (Vector3.zero).gameObject);
			effect = Engine.Prefab (Scenes.Make ("SpawnFlash"));
		});
		Engine.Step ();
		Assert.Same (manager, SpawnManager.instance);
		SpawnManager.instance.Spawn (enemy.transform, effect.transform, CARDINALDIRECTIONS.WEST);
		Engine.Step ();
		// WEST puts both the enemy and its effect at the west point, (-20, 0, 0).
		Assert.True (GameObject.Find ("ChasePlayer(Clone)").transform.position == new Vector3 (-20f, 0f, 0f));
		Assert.True (GameObject.Find ("SpawnFlash(Clone)").transform.position == new Vector3 (-20f, 0f, 0f));

		// Each Warn call advances the warning by 0.2 s, going by the comments below. Six calls
		// reach 1.2 s, when the north point is hidden. Five more reach 2.2 s, when it shows again.
		for (int i = 0; i < 6; i++) manager.Warn (CARDINALDIRECTIONS.NORTH, 2f);
		Assert.False (manager.NorthSpawner.gameObject.activeSelf); // 1.2 s into the warning: off
		for (int i = 0; i < 5; i++) manager.Warn (CARDINALDIRECTIONS.NORTH, 2f);
		Assert.True (manager.NorthSpawner.gameObject.activeSelf); // 2.2 s: on again
	}

	[Fact]
	public void PersistantObjectsGetTheNextFreeIDs_AndSurvivalOnlyOnesAreRememberedOnlyInSurvival ()
	{
		Load ("Room2");
		ObjectIDGenerator generator = null;
		PersistantObject survivalOnly = null;
		Engine.Build (() => {
			// CurrentID starts at 7, already taken by the crate, so the next free ID is 8.
			generator = Scenes.Add<ObjectIDGenerator> (Scenes.Make ("IDs"), g => g.CurrentID = 7);
			survivalOnly = Scenes.Add<PersistantObject> (Scenes.Make ("Barrel"), p => p.SurvivalModeOnly = true);
		});
		Engine.Step ();
		generator.AssignIDsToAll ();
		Assert.Equal (8, survivalOnly.ID);
		Assert.Equal (7, GameObject.Find ("Crate").GetComponent<PersistantObject> ().ID); // numbered ones keep theirs

		survivalOnly.PersistantObjectDestruction ();
		// Outside survival, a survival-only object's destruction is not reported. Turning
		// SurvivalMode on makes CheckDestroyed return true.
		Assert.False (survivalOnly.CheckDestroyed ());
		GameManager.SurvivalMode = true;
		Assert.True (survivalOnly.CheckDestroyed ());
	}
}
