using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MenuTests : FlowTest
{
	static Button[] Buttons (string row) { return GameObject.Find (row).GetComponentsInChildren<Button> (); }

	[Fact]
	public void J9_Options_ResolutionFullScreenAndVolumesGoToTheOptionsFile_VolumeBarAndMute ()
	{
		Load ("Options");
		OptionsMenu options = Object.FindObjectOfType<OptionsMenu> ();
		Assert.Equal (2, options.dd.options.Count);
		Assert.Equal (0, options.dd.value); // the current size is picked
		options.dd.value = 1;
		Assert.Equal (1920, Screen.width);
		options.fullScreenToggle.isOn = true;
		Assert.True (Screen.fullScreen);

		// The open list scrolls to the row the gamepad selects.
		EventSystem.current.SetSelectedGameObject (GameObject.Find ("Item1"));
		input.SetAction ("UIVertical", -1f);
		Engine.Step ();
		input.SetAction ("UIVertical", 0f);
		Assert.Equal (0f, options.dd.GetComponent<ScrollRect> ().verticalNormalizedPosition);
		// A list of one row, selected: the list stays at its top.
		GameObject.Find ("Item1").SetActive (false);
		options.dd.gameObject.SetActive (false);
		options.dd.gameObject.SetActive (true);
		EventSystem.current.SetSelectedGameObject (GameObject.Find ("Item0"));
		input.SetAction ("UIVertical", 1f);
		Engine.Step ();
		input.SetAction ("UIVertical", 0f);
		Assert.Equal (1f, options.dd.GetComponent<ScrollRect> ().verticalNormalizedPosition);

		VolumeBar music = GameObject.Find ("MusicVolume").GetComponent<VolumeBar> ();
		Button[] musicButtons = Buttons ("MusicVolume");
		musicButtons[0].onClick.Invoke ();
		musicButtons[0].onClick.Invoke ();
		musicButtons[1].onClick.Invoke ();
		musicButtons[1].onClick.Invoke ();
		musicButtons[1].onClick.Invoke (); // no louder than 0 dB
		musicButtons[0].onClick.Invoke ();
		Buttons ("EffectsVolume")[0].onClick.Invoke ();
		Engine.Step ();
		Assert.Equal (1f - 2.5f / 80f, music.bar.anchorMax.x, 4);
		Assert.Equal (6, music.GetComponent<AudioSource> ().Played.Count);

		Click ("Back");
		StepUntil ("StartScreen");
		OptionsSaveData saved;
		using (FileStream file = File.OpenRead (Application.persistentDataPath + "/DioramaDungeoncrawlOptions.sav"))
			saved = (OptionsSaveData)new BinaryFormatter ().Deserialize (file);
		Assert.Equal (-2.5f, saved.MusicVol);
		Assert.Equal (-2.5f, saved.SfxVol);
		Assert.Equal (1920, saved.resolutionWidth);
		Assert.Equal (1080, saved.resolutionHeight);
		Assert.True (saved.FullScreen);

		// Mute: the key silences, the minus key lowers what unmuting gives back.
		Load ("Options");
		Input.SetButton ("Mute", true);
		Engine.Step ();
		Input.SetButton ("Mute", false);
		Assert.Equal (0f, AudioListener.volume);
		Input.SetKey (KeyCode.Minus, true);
		Engine.Step (5);
		Input.SetKey (KeyCode.Minus, false);
		Assert.Equal (0f, AudioListener.volume);
		Input.SetButton ("Mute", true);
		Engine.Step ();
		Assert.Equal (0.9f, AudioListener.volume, 4);
	}

	[Fact]
	public void J10_GamepadMenuPanels_MoveHoldToRepeatSelectAndBack ()
	{
		Load ("Options");
		MenuNavigation rows = GameObject.Find ("OptionsPanel").GetComponent<MenuNavigation> ();
		PanelManager manager = rows.Manager;
		Engine.Step ();
		input.SetAction ("UIVertical", -1f); // down, held
		Engine.Step ();
		Assert.Equal (1, rows.CurSelection);
		Assert.Equal ("EffectsRow", EventSystem.current.currentSelectedGameObject.name);
		Engine.Step (20);
		Assert.Equal (1, rows.CurSelection); // the first repeat waits half a second
		Engine.Step (10);
		Assert.Equal (2, rows.CurSelection);
		Engine.Step (13);
		Assert.Equal (0, rows.CurSelection); // then a quarter, and wraps to the top
		input.SetAction ("UIVertical", 0f);
		Engine.Step ();
		input.SetAction ("UIVertical", 1f);
		Engine.Step ();
		input.SetAction ("UIVertical", 0f);
		Assert.Equal (2, rows.CurSelection); // up from the top: the last row
		Engine.Step ();
		input.SetAction ("UIVertical", 1f);
		Engine.Step ();
		input.SetAction ("UIVertical", 0f);
		Assert.Equal (1, rows.CurSelection); // a new push acts at once

		Press ("Select"); // the effects row opens its volume bar
		MenuNavigation bar = GameObject.Find ("EffectsVolume").GetComponent<MenuNavigation> ();
		Assert.Same (bar, manager.CurrentPanel);
		Assert.False (rows.Active);
		Press ("Select"); // its first button: quieter
		float volume;
		GameObject.Find ("EffectsVolume").GetComponent<VolumeBar> ().group.GetFloat ("SoundEffects", out volume);
		Assert.Equal (-2.5f, volume);
		Press ("Cancel");
		Assert.Same (rows, manager.CurrentPanel);
		Assert.True (rows.Active && !bar.Active);

		// The mouse cursor follows the mouse.
		Input.mousePosition = new Vector3 (100f, 200f, 0f);
		Engine.Step ();
		Assert.True (Object.FindObjectOfType<UICursor> ().transform.position == new Vector3 (100f, 200f, 0f));
	}

	[Fact]
	public void J11_LevelSelect_ReachedLevelsOpen_HoverNamesTheBoss_SelectStartsTheLevel ()
	{
		Load ("LevelSelect"); // a first run, no save yet: every level hidden
		Assert.Null (GameObject.Find ("Level1Model"));
		Click ("Back");
		StepUntil ("StartScreen", 2);
		LevelWithCheckpoint ();
		Walk ("Move Vertical", -1f, 50); // a save in the first level
		GameManager.GoToLevel ("LevelSelect");
		StepUntil ("LevelSelect");
		LevelSelect select = Object.FindObjectOfType<LevelSelect> ();
		Assert.True (select.buttons[0].interactable);
		Assert.False (select.buttons[1].interactable);
		Assert.False (select.buttons[1].GetComponentInChildren<Text> ().enabled);
		Assert.Null (GameObject.Find ("Room2Model"));

		// The cursor over the first level's model, 187 px left of the middle.
		Text bossName = Object.FindObjectOfType<LevelInfoDisplay> ().NameText;
		input.SetAction ("MouseX", -187f);
		Engine.Step ();
		input.SetAction ("MouseX", 0f);
		Engine.Step ();
		Assert.Equal ("Soldier", bossName.text);
		Assert.True (GameObject.Find ("Level1Model").GetComponent<OscelateScale> ().on);
		input.SetAction ("MouseX", 187f); // away, to the gap in the middle
		Engine.Step ();
		input.SetAction ("MouseX", 0f);
		Engine.Step ();
		Assert.Equal ("", bossName.text);
		input.SetAction ("MouseX", -187f);
		Engine.Step ();
		input.SetAction ("MouseX", 0f);
		Engine.Step ();

		// Straight on to a model right beside it: the first one stops pulsing.
		GameObject beside = Object.FindObjectOfType<LevelSelectDiorama> ().LevelSelectButtons[1];
		beside.transform.position = new Vector3 (-1f, 0f, 0f);
		beside.SetActive (true);
		Engine.Step ();
		input.SetAction ("MouseX", 125f);
		Engine.Step ();
		input.SetAction ("MouseX", -125f);
		Engine.Step ();
		Assert.Equal ("Soldier", bossName.text);
		Assert.False (beside.GetComponent<OscelateScale> ().on);
		input.SetAction ("MouseX", 0f);
		Engine.Step ();

		Press ("Select");
		StepUntil ("Level1");
		Assert.True (player.transform.position == Vector3.zero); // from its start, not the checkpoint
	}

	[Fact]
	public void J12_CreditsScrollWithPlayTimeAndDeaths_HighScoresPage ()
	{
		GameManager.PlayTime = 75f;
		GameManager.Deaths = 2;
		Load ("CreditsNoEnd");
		CreditsScreen credits = Object.FindObjectOfType<CreditsScreen> ();
		Assert.Equal ("Thanks for playing. Time 1m15s Deaths 2", credits.GetComponent<Text> ().text);
		Engine.Step (49);
		Assert.Equal (-0.75f, credits.rect.anchorMin.y, 1); // halfway up after half the scroll time
		Press ("Select");
		Assert.Equal (1f, credits.rect.anchorMin.y);
		Press ("Select");
		StepUntil ("StartScreen");

		Load ("HighScores");
		HighScoreList list = Object.FindObjectOfType<HighScoreList> ();
		Click ("PageDown");
		Assert.Equal (5, list.StartRank);
		Click ("PageDown");
		Click ("PageDown");
		Assert.Equal (14, list.StartRank); // half a page past the last of 12
		Click ("PageUp");
		Assert.Equal (9, list.StartRank);
		Click ("Me");
		Assert.Equal (7, list.StartRank); // the player's rank 9 in the middle row
		Click ("Top");
		Assert.Equal (0, list.StartRank);
		Click ("Back");
		StepUntil ("StartScreen", 2);
	}

	[Fact]
	public void J13_PlayTimeRunsWhileNotPaused_AchievementsAreGiven ()
	{
		Load ("Level1");
		QuitToTitle ();
		Click ("NewGame"); // a new game after playing: one game manager counts
		StepUntil ("Level1");
		float start = GameManager.PlayTime;
		Engine.Step (50);
		Assert.Equal (1f, GameManager.PlayTime - start, 2);
		Press ("Pause");
		start = GameManager.PlayTime;
		Engine.Step (50);
		Assert.Equal (start, GameManager.PlayTime);
		GameUIController.instance.PauseMenuObject.GetComponent<PauseMenu> ().Resume ();

		player.ApplyItem (ItemDB.instance.list[3]); // a mushroom
		for (int i = 0; i < 3; i++) player.ApplyItem (ItemDB.instance.list[4]); // stars, to 8 health
		Assert.False (Achieved ("STARMAN"));
		player.ApplyItem (ItemDB.instance.list[4]);
		Character soldier = Object.FindObjectOfType<EnemySoldier> ().character;
		soldier.hasAchievement = true;
		soldier.AchievementTag = "FIRST_BLOOD";
		soldier.TakeDamage (10f);
		Assert.True (Achieved ("HALLUCINATE"));
		Assert.True (Achieved ("STARMAN"));
		Assert.True (Achieved ("FIRST_BLOOD"));
	}
	static bool Achieved (string id)
	{
		bool done;
		Steamworks.SteamUserStats.GetAchievement (id, out done);
		return done;
	}
}
