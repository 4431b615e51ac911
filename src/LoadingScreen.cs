/*
 * Shown while a level loads; Start clears the menu and cutscene flags. Update counts
 * loadSceneTimer down by one per frame, so the load starts in the second Update, after the screen
 * has rendered once. LoadNewScene loads GameManager.LevelToLoadInt asynchronously when it is not
 * -1, and otherwise LevelToLoadString. loadingTimer wraps back to 0.5 whenever it runs out.
 * GenerateTip picks one of ten tip lines at random.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour {
    public Text LoadingTxt;
    public Text TipBox;
    private int loadSceneTimer = 2;
    public float loadingTimer = 1f;
    public float tipTimer = 3f;
    float TipChangeTimer;
    // Use this for initialization
    void Start()
    {
        GameManager.InMenu = false;
        GameManager.InCutscene = false;
    }

    // Update is called once per frame
    void Update()
    {
        loadingTimer -= Time.deltaTime * 1f;
        if (loadingTimer <= 0f)
        {
            loadingTimer = 0.5f;
        }
        if (loadSceneTimer > 0)
        {
            loadSceneTimer--;
            if (loadSceneTimer <= 0)
            {
                StartCoroutine(LoadNewScene());
                // Setting -1 stops any further countdown, so the coroutine starts only once.
                loadSceneTimer = -1;
            }
        }
    }

    void GenerateTip()
    {
        // Random.Range with int arguments excludes the upper bound, so cases 0 to 9 cover every
        // result.
        switch (Random.Range(0, 10))
        {
            case 0:
                TipBox.text = "I was part of the second wave of scientists sent to toil on Venus.  I don't know what became of the first.";
                break;
            case 1:
                TipBox.text = "The Ninja Empire is Evil.  You have to reform the Ninja Empire.";
                break;
            case 2:
                TipBox.text = "Challenge at Devil's Rock!";
                break;
            case 3:
                TipBox.text = "Fight to Win!";
                break;
            case 4:
                TipBox.text = "Try not to die!";
                break;
            case 5:
                TipBox.text = "Please avoid getting hit.  I can feel your pain.";
                break;
            case 6:
                TipBox.text = "Sometimes I take control of Jon Dagger's body at night to continue my research.  But, then again, you know all about that.";
                break;
            case 7:
                TipBox.text = "Those coins do nothing. But if you get them all you can brag to your friends!";
                break;
            case 8:
                TipBox.text = "I think we're being watched.";
                break;
            case 9:
                TipBox.text = "Knowledge is Power!";
                break;

        }
    }

    IEnumerator LoadNewScene()
    {
        
        AsyncOperation operation;
        // -1 marks a level that was requested by name.
        if (GameManager.LevelToLoadInt != -1)
        {
            operation = Application.LoadLevelAsync(GameManager.LevelToLoadInt);
        }
        else
        {
            operation = Application.LoadLevelAsync(GameManager.LevelToLoadString);
        }
        // Lets the new scene activate as soon as loading finishes; yielding on the operation holds
        // the coroutine until then.
        operation.allowSceneActivation = true;
        yield return operation;
    }
}
