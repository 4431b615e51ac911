using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

/// <summary>
/// The scenes the game reaches by name besides the start screen and the first level: game over, the
/// credits, a second room behind a portal, the survival, options, level select and high score menus.
/// </summary>
public static partial class Scenes
{
	/// <summary>Where a survival run ends: back to the title.</summary>
	public static void GameOver ()
	{
		Transform ui = Canvas ().transform;
		NavigationMenu menu = Add<NavigationMenu> (ui.gameObject);
		Label ("GameOverText", ui, "Game Over");
		Click ("ToTitle", ui, "Back to Title", () => menu.GoToScene ("StartScreen"));
	}

	/// <summary>The credits from the level select, with the play time and deaths, then the title.</summary>
	public static void CreditsNoEnd ()
	{
		Transform ui = Canvas ().transform;
		GameObject credits = Ui ("Credits", ui);
		Add<Text> (credits, t => t.text = "Thanks for playing. Time [T] Deaths [D]");
		Add<CreditsScreen> (credits, c => { c.rect = (RectTransform)credits.transform; c.Scene = "StartScreen"; c.ScrollTime = 2f; c.EndTimer = 1f; c.EndY = 1f; });
	}

	/// <summary>A second room, reached from the level select or a portal: its door 1 leads back to the
	/// first level, and a crate in front of the player's start stays broken.</summary>
	public static void Room2 ()
	{
		Add<GameManager> (Make ("GameManager"));
		Add<LevelManager> (Make ("LevelManager"));
		ItemDB db = Add<ItemDB> (Make ("ItemDB"), d => d.list = Items ());
		Box ("Ground", new Vector3 (0f, -0.5f, 0f), new Vector3 (60f, 1f, 60f), SolidLayer);
		Player player = BuildPlayer (new Vector3 (10f, 0f, 0f), (GunData)db.list[0]);
		BuildPortal ("DoorBack", new Vector3 (0f, 1f, -20f), 1, "Level1");
		GameObject crate = Box ("Crate", new Vector3 (10f, 1f, 6f), new Vector3 (2f, 2f, 1f), EnemyLayer);
		Add<ObjectBase> (crate, o => { o.HP = new Meter (1); o.DeathEffect = Engine.Prefab (Make ("CrateBits")).transform; });
		Add<PersistantObject> (crate, p => p.ID = 7);
		BuildCamera (player.transform);
		BuildUi ();
	}

	/// <summary>A door of a room: entering it carries the player to the target room's door; the player
	/// arrives 3 m in front of it. The saved scene holds the Door tag.</summary>
	public static RoomPortal BuildPortal (string name, Vector3 position, int index, string targetRoom)
	{
		GameObject go = Box (name, position, new Vector3 (2f, 2f, 1f), 0, trigger: true);
		go.tag = "Door";
		Transform arrival = Make ("Arrival", go.transform, new Vector3 (0f, -1f, 3f)).transform;
		return Add<RoomPortal> (go, r => { r.Index = index; r.TargetRoom = targetRoom; r.TargetLocation = arrival; });
	}

	/// <summary>A checkpoint: walking through saves the game and refills health.</summary>
	public static TriggerCheckpoint BuildCheckpoint (Vector3 position)
	{
		GameObject go = Box ("Checkpoint", position, new Vector3 (2f, 2f, 2f), 0, trigger: true);
		return Add<TriggerCheckpoint> (go, c => c.System = Add<ParticleSystem> (go));
	}

	/// <summary>The survival menu: a new run, or with a saved run a new one over it and continue.</summary>
	public static void SurvivalMenu ()
	{
		Transform ui = Canvas ().transform;
		Add<SurvivalModeInterface> (ui.gameObject, s => {
			s.NoSaveNewButton = Click ("SurvivalNew", ui, "New Run", s.StartNew);
			s.SaveNewButton = Click ("SurvivalNewOverSave", ui, "New Run", s.StartNew);
			s.LoadButton = Click ("SurvivalContinue", ui, "Continue", s.Load);
		});
	}

	/// <summary>The options: resolution list, full screen, music and effect volume bars; a gamepad moves
	/// over the rows (Select clicks, Cancel leaves a volume bar); Mute and the mouse cursor.</summary>
	public static void OptionsScreen ()
	{
		Transform ui = Canvas ().transform;
		AudioMixer mixer = new AudioMixer { name = "Mixer" };
		GameObject panel = Ui ("OptionsPanel", ui);
		PanelManager manager = Add<PanelManager> (panel);
		OptionsMenu options = Add<OptionsMenu> (panel, o => {
			o.group = mixer;
			o.dd = Add<Dropdown> (Ui ("Resolution", panel.transform));
			o.fullScreenToggle = Add<Toggle> (Ui ("FullScreen", panel.transform));
		});
		// The open list of resolutions, one toggle a row.
		RectTransform list = (RectTransform)Ui ("List", options.dd.transform).transform;
		for (int i = 0; i < Screen.resolutions.Length; i++) Add<Toggle> (Ui ("Item" + i, list));
		Add<ScrollRect> (options.dd.gameObject, s => s.content = list);
		Add<ResolutionScrollController> (options.dd.gameObject);
		Add<ToggleNavigation> (options.fullScreenToggle.gameObject);
		options.fullScreenToggle.onValueChanged.AddListener (on => options.OnToggle (options.fullScreenToggle));

		VolumeBar music = VolumeBarRow ("MusicVolume", panel.transform, mixer, "Music");
		VolumeBar effects = VolumeBarRow ("EffectsVolume", panel.transform, mixer, "SoundEffects");
		MenuNavigation rows = Add<MenuNavigation> (panel, m => {
			m.Manager = manager; m.Rows = 3; m.Collumns = 1; m.Active = true;
			m.ButtonList.Add (Click ("MusicRow", panel.transform, "Music"));
			m.ButtonList.Add (Click ("EffectsRow", panel.transform, "Effects"));
			m.ButtonList.Add (Click ("Back", panel.transform, "Back", options.BackToStart));
		});
		foreach (VolumeBar b in new[] { music, effects })
		{
			MenuNavigation adjust = Add<MenuNavigation> (b.gameObject, m => {
				m.Manager = manager; m.Rows = 1; m.Collumns = 2;
				m.ButtonList.Add (Click ("Down", b.transform, "-", b.VolumeDown));
				m.ButtonList.Add (Click ("Up", b.transform, "+", b.VolumeUp));
			});
			rows.ButtonList[b == music ? 0 : 1].onClick.AddListener (() => rows.SwitchToPanel (adjust.transform));
			adjust.PreviousPanel = (RectTransform)panel.transform;
		}
		Add<Mute> (Make ("Mute"));
		Add<UICursor> (Add<Image> (Ui ("Cursor", ui)).gameObject);
	}
	static VolumeBar VolumeBarRow (string name, Transform parent, AudioMixer mixer, string group)
	{
		GameObject row = Ui (name, parent);
		Add<AudioSource> (row);
		return Add<VolumeBar> (row, v => {
			v.group = mixer;
			v.GroupName = group;
			v.bar = (RectTransform)Ui ("Bar", row.transform).transform;
			v.ButtonSfx = new AudioClip { name = "Click" };
		});
	}

	/// <summary>The level select: a button for each level, and the diorama of level models under a cursor
	/// that names the hovered level's boss.</summary>
	public static void LevelSelectScreen ()
	{
		Transform ui = Canvas ().transform;
		Add<LevelSelect> (ui.gameObject, l => l.buttons = new[] { Click ("Level1Button", ui, "Level 1"), Click ("Room2Button", ui, "Room 2") });
		LevelSelect select = ui.GetComponent<LevelSelect> ();
		select.buttons[0].onClick.AddListener (() => select.SelectLevel ("Level1"));
		select.buttons[1].onClick.AddListener (() => select.SelectLevel ("Room2"));
		Click ("Credits", ui, "Credits", select.GoToCredits);
		Click ("Back", ui, "Back", select.Back);
		LevelInfoDisplay info = Add<LevelInfoDisplay> (Ui ("LevelInfo", ui), d => d.NameText = Label ("BossName", d.transform));

		GameObject camera = Make ("Main Camera", null, new Vector3 (0f, 0f, -10f));
		camera.tag = "MainCamera";
		Add<Camera> (camera);
		GameObject first = LevelModel ("Level1Model", new Vector3 (-3f, 0f, 0f), "Soldier", "Level1");
		GameObject second = LevelModel ("Room2Model", new Vector3 (3f, 0f, 0f), "Crate Keeper", "Room2");
		Add<LevelSelectDiorama> (ui.gameObject, d => {
			d.LevelSelectButtons = new[] { first, second };
			d.CursorIcon = Add<Image> (Ui ("Cursor", ui));
			d.CursorIcon.transform.position = new Vector3 (Screen.width / 2f, Screen.height / 2f, 0f);
			d.LevelSelectLayer = 1 << LevelSelectLayer;
		});
	}
	public const int LevelSelectLayer = 11;
	static GameObject LevelModel (string name, Vector3 position, string boss, string level)
	{
		GameObject go = Box (name, position, new Vector3 (2f, 2f, 2f), LevelSelectLayer);
		Add<OscelateScale> (go);
		Add<LevelSelectObject> (go, o => { o.BossName = boss; o.TargetLevel = level; });
		return go;
	}

	/// <summary>The high score table: five rows that page through the ranks.</summary>
	public static void HighScores ()
	{
		Transform ui = Canvas ().transform;
		HighScoreElementUI[] rows = new HighScoreElementUI[5];
		for (int i = 0; i < rows.Length; i++)
		{
			GameObject row = Ui ("Row" + i, ui);
			rows[i] = Add<HighScoreElementUI> (row, r => { r.RankNumber = Label ("Rank", row.transform); r.UserName = Label ("Name", row.transform); r.Score = Label ("Score", row.transform); });
		}
		HighScoreList list = Add<HighScoreList> (ui.gameObject, l => { l.List = rows; l.HighScoreCount = 12; l.PlayerIndex = 9; });
		Click ("Top", ui, "Top", list.GoToTop);
		Click ("Bottom", ui, "Bottom", list.GoToBottom);
		Click ("Me", ui, "Me", list.GoToPlayer);
		Click ("PageUp", ui, "Up", () => list.GoUp (5));
		Click ("PageDown", ui, "Down", () => list.GoDown (5));
		Click ("Back", ui, "Back", list.BackToStartMenu);
	}
}
