/*
 * A persistent singleton offering the same per-object save API as GameManager (destroyed marks and
 * indexed flags). It reads and writes GameManager.LevelData for GameManager.CurrentLevel.
 * Duplicates destroy themselves in Awake, and the first instance resets CurrentRoom.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour {

	
	#region Singleton Pattern
	
	private static LevelManager _instance;
	
	public static LevelManager instance {
		get {
			if(_instance==null)
				_instance = FindObjectOfType<LevelManager>();
			return _instance;
		}
	}
	
	#endregion


	public static List<LevelData> Levels;
	public static int CurrentRoom;

	void Awake()
	{
		if (_instance == null) {
			_instance = this;
						DontDestroyOnLoad (this);

						ResetValues ();
		} else {
			if (this != _instance) {
				Destroy (this.gameObject);
			}
		}
	}

	public void ResetValues()
	{
		CurrentRoom = 0;
		InitMaps ();
	}

	public static void InitMaps()
	{
		return;

	}

	public static Vector2 CurrentMapLocation;
	
	/// <summary>
	/// Finds the object's record in the current level, or adds a new one, and marks it destroyed.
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
			
			GameManager.LevelData[GameManager.CurrentLevel].Objects.Add (data);
			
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
	/// index must be valid for the record's Flags array. A missing record is created and added
	/// before its fields are set.
	/// </summary>
	public static void SetFlag(int ID, int index, bool f)
	{
		ObjectSaveData d = FindData (ID);
		
		if (d != null) {
			d.Flags [index] = f;
		} else {
			ObjectSaveData data = new ObjectSaveData();
			
			GameManager.LevelData[GameManager.CurrentLevel].Objects.Add (data);
			
			data.ObjectIndex = ID;
			data.Flags[index]=f;
		}
	}
	
	/// <summary>
	/// DEFAULT means no record exists, which is distinct from a saved FALSE.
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
	/// Uses GameManager.CurrentLevel directly, without the -1 refresh that
	/// GameManager.GetCurrentLevel performs, so CurrentLevel must already hold the active build
	/// index.
	/// </summary>
	public static ObjectSaveData FindData(int ID)
	{
		foreach (ObjectSaveData d in GameManager.LevelData[GameManager.CurrentLevel].Objects) {
			if (d.ObjectIndex == ID) {
				return d;
			}
		}
		return null;
	}

	
}
