/*
 * Drives one save-slot entry of a file menu. Start reads the slot's file with BinaryFormatter into
 * a GameData and treats the slot as empty when the file is missing, unreadable or flagged Empty.
 * It then shows the matching panel and, for the first slot, preselects New or Load. StartNew, Load
 * and Erase are button handlers that set GameManager's slot and counters and change level, or
 * rewrite the file.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;


public class SaveSlot : MonoBehaviour
{

    public Image[] Medals;
    public int Slot;

    public RectTransform EmptyPanel;
    public RectTransform InfoPanel;
    public Button NewButton;
    public Button LoadButton;

    GameData gd;

    public bool SlotEmpty;

    public Sprite NoDeathIcon;

    public bool FirstSlot;

    public Text FileInfoBox;

    private string StartLevel = "StoryScreen";


    void Start ()
    {

        if (File.Exists (GameManager.GetSaveFileName (Slot)))
        {
            BinaryFormatter bf = new BinaryFormatter ();
            FileStream file = File.Open (GameManager.GetSaveFileName (Slot), FileMode.Open);
            try
            {
                // gd stays null when the file is missing or fails to deserialize; StartNew relies
                // on that to decide whether to create the file.
                gd = (GameData)bf.Deserialize (file);

                SlotEmpty = gd.Empty;
            }
            catch (System.Runtime.Serialization.SerializationException)
            {
                // An empty or broken file holds no game: the slot is empty, and StartNew writes it anew.
                SlotEmpty = true;
            }

            file.Close ();
        } else {

            SlotEmpty = true;
        }

        UpdateUI ();

        // Only the slot marked FirstSlot sets the initial selection, so a controller has one
        // focused button when the menu opens.
        if (FirstSlot) {
            if (SlotEmpty) {
                EventSystem.current.SetSelectedGameObject (NewButton.gameObject);
            } else {
                EventSystem.current.SetSelectedGameObject (LoadButton.gameObject);
            }
        }

    }

	void Update () {
	
	}


    public void UpdateUI()
    {
        if (SlotEmpty)
        {
            EmptyPanel.gameObject.SetActive (true);
            InfoPanel.gameObject.SetActive (false);
        } else
        {
            EmptyPanel.gameObject.SetActive (false);
            InfoPanel.gameObject.SetActive (true);

            // gd is set whenever SlotEmpty is false, since Start only clears SlotEmpty from a
            // loaded gd.
            FileInfoBox.text = "Play Time: " + Utilities.ConvertToTimestamp (gd.PlayTime);
        }
    }


    public void StartNew()
    {
        GameManager.SaveSlot = Slot;

        // A file that exists but is flagged Empty keeps its gd and is not rewritten; a missing or
        // broken file gets a fresh file marked Empty.
        if (gd == null) {
            FileStream file = File.Create (GameManager.GetSaveFileName (Slot));
            new BinaryFormatter ().Serialize (file, new GameData { Empty = true });

            file.Close ();
        }



        GameManager.SurvivalMode = false;

        GameManager.Deaths = 0;
        GameManager.PlayTime = 0f;


 
        GameManager.GoToLevel (StartLevel);

    }

    public void Load()
    {
        GameManager.SaveSlot = Slot;
        // Requires gd, which holds when the slot was shown as non-empty.
        GameManager.PlayTime = gd.PlayTime;
        GameManager.Deaths = gd.Deaths;
        GameManager.Load ();
        GameManager.SurvivalMode = false;
        // Resumes at the checkpoint of GameManager.CurrentLevel as restored by GameManager.Load.
        GameManager.GoToLevelCheckpoint (GameManager.CurrentLevel);
    }


    public void Erase()
    {
        // The rest of gd is kept and written back flagged Empty, so the slot reads as empty next
        // time.
        gd.Empty = true;
        SlotEmpty = true;

        BinaryFormatter bf = new BinaryFormatter ();
        FileStream file = File.OpenWrite (GameManager.GetSaveFileName (Slot));

        bf.Serialize (file, gd);

        file.Close ();
        UpdateUI ();
    }

}
