/*
 * Runs the level select screen: it loads saved progress, locks the buttons for levels not yet
 * unlocked, and passes button events on to GameManager for scene changes.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelSelect : MonoBehaviour
{

	public Button[] buttons;

	public bool[] HasCoins = new bool[]{true, true, true, false, false, false,true, true, false,true, true, true,true,false,true,true,false, false};

    public Transform[] coins;
	public Transform[] coinHolders;

	public int currentLevel = -1;

    public Text BestScore;
    public Text BestTime;
    public Text BestRank;

    public Image AmericaRank;

    public GameData gd;

    // Use this for initialization
    void Start()
    {
        GameManager.Load();

        gd = GameManager.LoadGameData();

        for (int i = 0; i < buttons.Length; i++)
        {
            // Button i stands for level i + StartLevel. With StartLevel 1 and LevelsUnlocked 3,
            // buttons 0 to 2 stay usable and button 3 onwards is locked.
            if(i + GameManager.StartLevel > GameManager.LevelsUnlocked)
            {
                buttons[i].interactable = false;
                // The label is hidden as well as the button being made non-interactable.
                buttons[i].gameObject.GetComponentInChildren<Text>().enabled = false;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Back()
    {
		Application.LoadLevel("StartScreen");
    }

    public string ConvertTime(float t)
    {
        int minutes = Mathf.FloorToInt(t / 60);
        // Example: 125.7 seconds gives 2 minutes and seconds 05, so the result is "2:05".
        string seconds = (Mathf.FloorToInt(t) % 60).ToString("00");

        return minutes + ":" + seconds;
    }

    public void SelectLevel(string level)
    {
        GameManager.GoToLevel(level);
    }

    public void GoToCredits()
    {
        GameManager.GoToLevel("CreditsNoEnd");
    }

    public void HoverLevel(int level)
    {
        currentLevel = level;
    }
}
