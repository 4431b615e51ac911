/*
 * After three seconds, either ends a survival run or restarts the level. In survival mode it loads
 * the slot's save data, marks it Empty, writes it back with BinaryFormatter and goes to the
 * GameOver level. Otherwise it calls GameManager.ResetLevel.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class GameOverTimer : MonoBehaviour {

	float time = 3;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		time -= Time.deltaTime;
		if(time <= 0)
		{
			if(GameManager.SurvivalMode)
			{
				 GameData gameData = GameManager.LoadGameData();
                gameData.Empty = true;
                BinaryFormatter bf = new BinaryFormatter();
                FileStream file = File.OpenWrite(GameManager.GetSaveFileName(GameManager.SaveSlot));
                bf.Serialize(file, gameData);
                file.Close();

				GameManager.GoToLevel("GameOver");
			}
			else
			{
				GameManager.ResetLevel();
			}
		}

	}
}
