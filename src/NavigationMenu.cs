/*
 * Provides the main menu button actions: each scene change clears the checkpoint flag first, and
 * StartNew also resets the game. Continue goes to the saved CurrentLevel only when
 * GameManager.Load returns true. The cursor is kept unlocked and visible every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class NavigationMenu : MonoBehaviour
{
    public int StartScene = 1;
	// Use this for initialization
	void Start () 
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        
	}
	
	// Update is called once per frame
	void Update ()
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    public virtual void StartNew()
    {
        GameManager.CheckpointActive = false;
        GameManager.ResetGame();
        GameManager.GoToLevel(StartScene);
        

    }

    public void GoToScene(int s)
    {
        GameManager.CheckpointActive = false;
        GameManager.GoToLevel(s);
    }

    public void GoToScene(string s)
    {
        GameManager.CheckpointActive = false;
        GameManager.GoToLevel(s);
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void Continue()
    {
        if (GameManager.Load())
        {
            GameManager.GoToLevel(GameManager.CurrentLevel);
        }
        
    }
}
