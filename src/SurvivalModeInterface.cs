/*
 * Menu for one fixed survival save slot. On start it reads that slot's file to decide whether a
 * run exists, then shows either a lone new-game button or new and load buttons. StartNew claims
 * the slot, writes an empty save when none was read, enables survival mode, resets and opens the
 * start level; Load restores the slot and resumes at its level.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class SurvivalModeInterface : NavigationMenu {
	public UnityEngine.UI.Button NoSaveNewButton;
	public UnityEngine.UI.Button SaveNewButton;
	public UnityEngine.UI.Button LoadButton;

	string StartLevel = "StoryScreen";
	int SaveSlot = 4;
	GameData gd;
	public bool SlotEmpty;
	// Use this for initialization
	void Start () {
		// Check if save exists

		if(File.Exists( GameManager.GetSaveFileName(SaveSlot) ))
		{
			// load save data
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open( GameManager.GetSaveFileName(SaveSlot), FileMode.Open);
			try
			{
				gd = (GameData)bf.Deserialize(file);
				SlotEmpty = gd.Empty;
			}
			catch (System.Runtime.Serialization.SerializationException)
			{
				// An empty or broken file holds no run: the slot is empty, and StartNew writes it anew.
				SlotEmpty = true;
			}
			file.Close();
		}
		else
		{
			SlotEmpty = true;
		}
		UpdateUI ();
	} 
	public void UpdateUI()
	{
		if (SlotEmpty) {
			NoSaveNewButton.gameObject.SetActive (true);
			SaveNewButton.gameObject.SetActive (false);
			LoadButton.gameObject.SetActive (false);
		} else {
			NoSaveNewButton.gameObject.SetActive (false);
			SaveNewButton.gameObject.SetActive (true);
			LoadButton.gameObject.SetActive (true);
		}
	}
	public override void StartNew()
	{
		GameManager.SaveSlot = SaveSlot;
		// gd stays null when the file was missing or failed to deserialize, so only then is a
		// placeholder written; a readable save, even one marked Empty, is left untouched.
		if(gd == null)
		{
			FileStream f = File.Create( GameManager.GetSaveFileName(SaveSlot));
			new BinaryFormatter().Serialize(f, new GameData { Empty = true });
			f.Close();
		}
		GameManager.SurvivalMode = true;
		GameManager.ResetGame();
		GameManager.GoToLevel(StartLevel);
	}
	public void Load()
	{
		GameManager.SaveSlot = SaveSlot;
		// SaveSlot is set before GameManager.Load, and CurrentLevel is read only after that call
		// returns.
		GameManager.Load();
		GameManager.GoToLevel(GameManager.CurrentLevel);
	}
}
