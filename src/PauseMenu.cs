/*
 * Runs the pause menu, which freezes time and shows the cursor every frame while active. Start
 * registers it with GameUIController and hides it, and OnEnable focuses Resume each time it opens.
 * In survival mode the quit button reads Save and Quit, and the checkpoint reset button is hidden.
 * Quit then saves with the checkpoint flag set before going to the start screen. Resume,
 * ResetToCheckpoint, GoToStage and SkipCutscene each clear InMenu, restore time and hide the menu
 * as part of their action.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour {

    public GameObject SkipButton;
    public GameObject ResumeButton;
    public GameObject ResetToCheckpointButton;

    public Text QuitButtonText;
    public static GameObject CurrentPauseMenu;
    public GameObject PauseMenuContainer;
	// Use this for initialization
	void Start () 
    {
        GameUIController.instance.PauseMenuObject = gameObject;
        gameObject.SetActive(false);
        PauseMenuContainer.SetActive(true);

	}

    public void OnEnable()
    {
        ResumeButton.GetComponent<Button>().Select();
    }

	// Update is called once per frame
	void Update () 
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        Time.timeScale = 0;
        GameManager.InMenu = true;

        if (GameManager.SurvivalMode)
        {
            QuitButtonText.text = "Save and Quit";
            ResetToCheckpointButton.SetActive(false);
        }

        if (Input.GetButtonDown("Pause"))
        {
            // Clears input axes and button states for the rest of this frame before resuming.
            Input.ResetInputAxes();
            Resume();
            
        }

        if(GameManager.InCutscene)
        {
            SkipButton.SetActive(true);
        }
        else
        {
            SkipButton.SetActive(false);
        }
	}
    public void Resume()
    {
        GameManager.InMenu = false;
        Time.timeScale = 1.0f;
        gameObject.SetActive(false);
    }

    public void ResetToCheckpoint()
    {
        GameManager.InMenu = false;
        GameManager.InDialogue = false;
        Time.timeScale = 1.0f;
        gameObject.SetActive(false);
        GameManager.ResetLevel();
    }

    public void Quit()
    {
        if (GameManager.SurvivalMode)
        {
            GameManager.InMenu = false;
            GameManager.InDialogue = false;
            GameManager.CheckpointActive = true;
            GameManager.Save();
            
        }
        gameObject.SetActive(false);
        GameManager.GoToLevel("StartScreen");
    }

    public void GoToStage(string stage)
    {
        GameManager.InMenu = false;
        GameManager.InDialogue = false;
        Time.timeScale = 1.0f;
        gameObject.SetActive(false);
        GameManager.GoToLevel(stage);
    }

    public void SkipCutscene()
    {
        gameObject.SetActive(false);
        GameManager.InMenu = false;
        // Moves UI focus back to Resume for the next time the menu opens.
        GetComponent<UnityEngine.EventSystems.EventSystem>().SetSelectedGameObject(ResumeButton.gameObject);
        Cutscene.CurrentCutscene.SkipCutscene();
        Camera.main.GetComponent<AudioSource>().Play();
        Time.timeScale = 1.0f;
    }
}
