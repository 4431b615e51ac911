/*
 * Keeps cross-scene state in statics: the current level, per-level object save records, global
 * flags, checkpoint, play time, deaths and the states that count as paused. One persistent
 * instance survives scene loads, and any duplicate destroys itself in Awake. Every level change
 * goes through the "LoadingScreen" scene, with the target held in LevelToLoadInt or
 * LevelToLoadString. Save and Load write and read a BinaryFormatter GameData file for the current
 * slot. On each Awake, RoomStart either places the player at the target portal or reloads the
 * checkpoint.
 */
using UnityEngine;
using Steamworks;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

	static public bool TestMode=false;

	public static int SaveSlot=0;
	public static string SurvivalModeSaveName="SurvivalMode";

	public static bool SurvivalMode=false;
	public static int LevelToLoadInt = 0;
	public static string LevelToLoadString = string.Empty;

	public static float PlayTime=0f;
	public static int Deaths = 0;

	public static CharacterData PlayerData=new CharacterData();

	public static string SaveFile = "/DioramaDungeoncrawl";

	//boss state
	public static bool InBoss = false;

	/// <summary>
	/// Indexed by the integer value of GlobalFlag. Load replaces this array with the saved one when
	/// the saved one is not empty.
	/// </summary>
	public static bool[] flags = new bool[16];

	public static bool PortalUsed = false;
	public static bool SwitchingRooms = false;

	public static GameData CheckpointData = new GameData();

	#region Singleton Pattern
	
	static GameManager _instance;
	
	/// <summary>
	/// Falls back to searching the scene when nothing is registered. It returns null if no
	/// GameManager exists.
	/// </summary>
	public static GameManager instance {
		get {
			if(_instance==null)
				_instance = FindObjectOfType<GameManager>();
			return _instance;
		}
	}
	
	#endregion
	
	public static int CurrentLevel=0;

	public static LevelSaveData[] LevelData;

	public GameObject SaveIndicator;

	public static int StartLevel=1;

	public static string TargetRoom = string.Empty;
	public static int TargetRoomIndex = 0;
	public static int TargetDoorIndex = 0;

	public static Vector3 CheckpointLocation = Vector3.zero;
	public static bool CheckpointActive = false;


	
	void Awake()
	{
		// RoomStart runs before the singleton check, so even a duplicate about to be destroyed
		// still places the player or loads the checkpoint in the newly loaded scene.
		RoomStart ();
		
		CurrentLevel=UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex;
		
		if (FindObjectOfType<Player> ()) {
			character = FindObjectOfType<Player>().gameObject;
		}
		if (_instance == null) {
			_instance = this;
			
			// LevelData is built only on the first run or after ResetGame. It gets one record per
			// scene in the build settings, so a build index can index it directly.
			if(LevelData==null)
			{
				LevelData = new LevelSaveData[SceneManager.sceneCountInBuildSettings];
				for(int i=0;i<LevelData.Length;i++)
				{
					LevelData[i] = new LevelSaveData();
				}
				
			}
			DontDestroyOnLoad(this);
		} else {
			if (this != _instance) {
				Destroy (this.gameObject);
			}
		}
		

	}
	
	
	/// <summary>
	/// Rereads the save file and counts a death, then reloads the current scene. CheckpointActive
	/// ends up true only if a non-empty save exists, which makes RoomStart in the reloaded scene
	/// load it again.
	/// </summary>
	public static void ResetLevel()
	{
		CheckpointActive = Load ();
		InBoss = false;
		Deaths++;
		
		GoToLevel (CurrentLevel);
	}

	public static int LevelsUnlocked = 0;

	void RoomStart()
	{

		InBoss = false;
		// Portal arrival takes priority over the checkpoint. Afterwards both are cleared, so a
		// checkpoint is dropped once the player travels through a portal.
		if (PortalUsed) {
			
			GameObject[] gos = GameObject.FindGameObjectsWithTag ("Door");
			RoomPortal d = null;
			CurrentLevel=UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex;
			
			// The loop stops at the first RoomPortal whose Index equals TargetDoorIndex. If none
			// matches, d keeps the last RoomPortal checked, and the player is placed there.
			foreach(GameObject go in gos)
			{
				d = go.GetComponent<RoomPortal>();
				if(d != null)
				{
					if(d.Index==TargetDoorIndex)
						break;
				}
			}
			
			if(d!=null)
			{
				
				character = FindObjectOfType<Player>().gameObject;
				
				character.transform.position = d.TargetLocation.transform.position;
				// Faces the player along the target's forward direction by looking at a point one
				// unit ahead of the new position.
				character.transform.LookAt(character.transform.position+d.TargetLocation.transform.forward);
				
				character.SetActive(true);
				PlayerData.Apply(character.GetComponent<Character>());
				
				Camera.main.SendMessage("SetTarget",character.transform);
				
				
			}
			PortalUsed = false;
			CheckpointActive=false;
		}
		else if(CheckpointActive)
		{
			Load ();
		}
	}
	
	/// <summary>
	/// Destroys the persistent instance and clears LevelData, so the next GameManager to Awake
	/// registers itself and builds fresh level records.
	/// </summary>
	public static void ResetGame()
	{
		if (instance != null) Destroy (instance.gameObject);
		_instance = null;
		LevelData = null;
	}
	
	public static bool InDialogue	= false;
	public static bool InCutscene	= false;
	public static bool InMenu		= false;
	public static bool InShop		= false;
	
	/// <summary>
	/// Setting CurrentLevel to -1 makes GetCurrentLevel read the build index again once the new
	/// scene is active. timeScale is set back to 1 so a paused game does not carry its pause into
	/// the next scene.
	/// </summary>
	public static void GoToLevel(string level)
	{
		SwitchingRooms = true;

		ResetLevelValues ();
		CurrentLevel = -1;
		LevelToLoadString = level;
		LevelToLoadInt = -1;
		InMenu = false;
		UnityEngine.SceneManagement.SceneManager.LoadScene ("LoadingScreen");
		
		Time.timeScale = 1;
	}
	
	public static GameObject character;

	public static void GiveAchievement(string AchievementID)
	{
		if (SteamManager.Initialized) {
			SteamUserStats.SetAchievement(AchievementID);
		}
	}

	
	/// <summary>
	/// Clearing LevelToLoadString leaves the build index as the only target, the reverse of the
	/// string overload.
	/// </summary>
	public static void GoToLevel(int level)
	{
		SwitchingRooms = true;

		CurrentLevel = -1;
		ResetLevelValues ();
		LevelToLoadString = string.Empty;
		LevelToLoadInt = level;
		InMenu = false;
		UnityEngine.SceneManagement.SceneManager.LoadScene ("LoadingScreen");
		
		Time.timeScale = 1;
		InMenu = false;
	}
	
	/// <summary>
	/// Same as the int GoToLevel except that ResetLevelValues is not called.
	/// </summary>
	public static void GoToLevelCheckpoint(int level)
	{
		CurrentLevel = -1;
		SwitchingRooms = true;
		LevelToLoadString = string.Empty;
		LevelToLoadInt = level;
		InMenu = false;
		UnityEngine.SceneManagement.SceneManager.LoadScene ("LoadingScreen");
		
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// -1 marks a level change in progress. The first call after the new scene loads caches its
	/// build index.
	/// </summary>
	public static int GetCurrentLevel()
	{
		if (CurrentLevel == -1) {
			CurrentLevel = UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex;
		}
		return CurrentLevel;
	}
	
	public static void ResetLevelValues()
	{
		return;

	}
	
	/// <summary>
	/// InShop is not checked, so shop time still counts toward PlayTime.
	/// </summary>
	public static bool Paused()
	{	
		if (InDialogue) {
			return true;
		}
		if (InMenu) {
			return true;
		}
		if (InCutscene)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Marks an object as destroyed in the current level, adding a new record when none exists for
	/// the ID.
	/// </summary>
	public static void SetDestroyed(int ID)
	{
		ObjectSaveData d = FindData (ID);
		
		if (d != null) {
			d.Destroyed = true;
		} else {
			ObjectSaveData data = new ObjectSaveData();
			data.ObjectIndex = ID;
			data.Destroyed = true;
			
			LevelData[CurrentLevel].Objects.Add (data);
			
		}
	}
	
	public static bool GetDestroyed(int ID)
	{
		ObjectSaveData d = FindData (ID);
		if (d != null) {
			return d.Destroyed;
		}
		return false;
	}
	
	/// <summary>
	/// index must be a valid position in the record's Flags array. A new record is added to the
	/// list before its fields are filled in.
	/// </summary>
	public static void SetFlag(int ID, int index, bool f)
	{
		ObjectSaveData d = FindData (ID);
		
		if (d != null) {
			d.Flags [index] = f;
		} else {
			ObjectSaveData data = new ObjectSaveData();
			
			LevelData[CurrentLevel].Objects.Add (data);
			
			data.ObjectIndex = ID;
			data.Flags[index]=f;
		}
	}

	public static void SetGlobalFlag(GlobalFlag flag, bool b)
	{
		flags [(int)flag] = b;
	}

	public static bool GetGlobalFlag(GlobalFlag flag)
	{
		return flags [(int)flag];
	}

	/// <summary>
	/// Returns DEFAULT when the object has no record, so callers can tell "never saved" apart from
	/// an explicit FALSE.
	/// </summary>
	public static FLAGSTATE GetFlag(int ID, int index)
	{
		ObjectSaveData d = FindData (ID);
		if (d != null) {
			
			if(d.Flags[index])
				return FLAGSTATE.TRUE;
			else
				return FLAGSTATE.FALSE;
		} else {
			
			
			return FLAGSTATE.DEFAULT;
		}
		
	}
	
	/// <summary>
	/// Linear search of the current level's records that returns the first one with a matching
	/// ObjectIndex.
	/// </summary>
	public static ObjectSaveData FindData(int ID)
	{
		foreach (ObjectSaveData d in LevelData[GetCurrentLevel()].Objects) {
			if (d.ObjectIndex == ID) {
				return d;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Writes a snapshot to the current slot and takes the player's current position as the
	/// checkpoint. It needs Player.instance to exist with a Character component.
	/// </summary>
	public static void Save()
	{
		BinaryFormatter bf = new BinaryFormatter ();
		GameData saveFile = new GameData();

		FileStream file = File.Create (GetSaveFileName (SaveSlot));
		
		saveFile.CheckpointActive = CheckpointActive;
		CheckpointLocation = Player.instance.transform.position;
		saveFile.CheckpointLocationX=CheckpointLocation.x;
		saveFile.CheckpointLocationY=CheckpointLocation.y;
		saveFile.CheckpointLocationZ=CheckpointLocation.z;
		
		saveFile.SurvivalMode = SurvivalMode;

		// Keeps the highest level reached. For example, saving in level 3 with 5 already unlocked
		// stores 5.
		saveFile.LevelsUnlocked=LevelsUnlocked=Mathf.Max(Application.loadedLevel,LevelsUnlocked);

		saveFile.CurrentLevel = Application.loadedLevel;

		// The live LevelData array is serialized, so the file holds every level's object records
		// as they stand now.
		saveFile.Levels = LevelData;

		saveFile.PlayTime = PlayTime;
		saveFile.Deaths= Deaths;

		saveFile.flags = flags;

		//item id list

		saveFile.keys = Player.instance.GetComponent<Character> ().keys;

		saveFile.MaxHP = Player.instance.GetComponent<Character> ().HP.baseValue;
		saveFile.CurrentHP = Player.instance.GetComponent<Character> ().HP.currentValue;
		saveFile.CurrentEnergy = Player.instance.GetComponent<Character>().Energy.currentValue;

				if (Player.instance.GetComponent<Inventory> () != null) {
						saveFile.PlayerInventory = Player.instance.GetComponent<Inventory> ().GetItemIDList ();
				}
				if (Player.instance.GetComponent<WeaponSwitcher> () != null) {
						saveFile.PlayerWeapons = Player.instance.GetComponent<WeaponSwitcher> ().GetItemIDList ();
				}


		

		bf.Serialize (file, saveFile);
				file.Close ();
		
		
		
		if (_instance != null) {
			//save popup
			if (_instance.SaveIndicator != null) {
				
				// The save popup is parented to the first Canvas found in the scene.
				GameObject go = Instantiate (_instance.SaveIndicator);
				go.transform.parent = GameObject.FindObjectOfType<Canvas> ().transform;

			}
		}
		
	}


	/// <summary>
	/// Writes an already prepared GameData to the current slot without touching the player or
	/// showing the popup.
	/// </summary>
	public static void SaveGameData(GameData gd)
	{
		BinaryFormatter bf = new BinaryFormatter ();
		FileStream file = File.Create (GetSaveFileName (SaveSlot));
		bf.Serialize (file, gd);
		file.Close ();
	}

	void Update()
	{
		// SwitchingRooms stays true from a GoToLevel call until the next frame of the persistent
		// instance. PlayTime only grows while not Paused.
		SwitchingRooms = false;
		if (!Paused ()) {
			PlayTime+=Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Returns false when the file is missing or marked Empty. On success it restores the
	/// checkpoint, level, unlocks, mode and level records, and keeps the whole GameData in
	/// CheckpointData for other code to read.
	/// </summary>
	public static bool Load()
	{
		BinaryFormatter bf = new BinaryFormatter ();
		
		if (File.Exists (GetSaveFileName (SaveSlot))) {
			
			FileStream file = File.Open (GetSaveFileName (SaveSlot), FileMode.Open);
			GameData saveFile = (GameData)bf.Deserialize (file);
			if (saveFile.Empty) { file.Close (); return false; }
			
			//now load
			
			CheckpointActive = true;
			CheckpointLocation = new Vector3(saveFile.CheckpointLocationX,saveFile.CheckpointLocationY,saveFile.CheckpointLocationZ);
			
			CurrentLevel = saveFile.CurrentLevel;

			CheckpointData = saveFile;
			LevelsUnlocked = saveFile.LevelsUnlocked;

			SurvivalMode = saveFile.SurvivalMode;

			LevelData = new LevelSaveData[saveFile.Levels.Length];
			LevelData = saveFile.Levels;

			// An empty saved flag array leaves the current flags in place.
			if(saveFile.flags.Length>0)
				flags = saveFile.flags;
			if(saveFile.Levels!=null)
			{
				for(int i=0;i<saveFile.Levels.Length;i++)
				{
					if(i<LevelData.Length)
					{
					}
			}
				}
			
			
			file.Close ();
			return true;
		}
		else
		{
			return false;
		}
		
	}

	/// <summary>
	/// For example, slot 2 gives persistentDataPath + "/DioramaDungeoncrawl2.sav".
	/// </summary>
	public static string GetSaveFileName(int Slot)
	{
		return Application.persistentDataPath + SaveFile + Slot + ".sav";
	}

		public static string GetSaveFileName(string Name)
		{
				return Application.persistentDataPath + SaveFile + Name + ".sav";
		}
	
	/// <summary>
	/// Reads the current slot without changing any static state. Returns null when no file exists.
	/// </summary>
	public static GameData LoadGameData()
	{
		BinaryFormatter bf = new BinaryFormatter ();
		
		if (File.Exists (GetSaveFileName (SaveSlot))) {
			
			FileStream file = File.Open (GetSaveFileName (SaveSlot), FileMode.Open);
			GameData saveFile = (GameData)bf.Deserialize (file);
			
			file.Close ();

			return saveFile;

		}
		else
		{
			return null;
		}
		
	}
	
}

public static class GConsts {
	public static float PixelSnap = -1f;
}
