/*
 * Drives a level select screen with a software cursor moved by Rewired player 0's UI axes and
 * mouse axes. Start shows as many level buttons as the saved LevelsUnlocked count and hides the
 * rest. Each frame a ray is cast from the cursor against LevelSelectLayer. The LevelSelectObject
 * it hits gets OnHover and becomes CurrentHover, and the previous one gets EndHover when the ray
 * leaves it. Select or a left click acts on whatever was hovered in the previous frame, because
 * the press is checked before the ray.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;

public class LevelSelectDiorama : MonoBehaviour
{
    public GameObject[] LevelSelectButtons;
    public int SequenceIndex;
    public int LevelUnlockIndex;
    public float CursorSpeed = 60f;
    public float SequenceTimer;
    public Vector2 CurrentButtonPosition;
    public Vector2 CursorPosition;
    public Image CursorIcon;
    public LayerMask LevelSelectLayer;
    public LevelSelectObject CurrentHover;
    public Vector3 OldMousePosition;
    Rewired.Player p;
    // Use this for initialization
    void Start()
    {
        OldMousePosition = Input.mousePosition;
        p = ReInput.players.GetPlayer(0);
        GameData data = GameManager.LoadGameData() ?? new GameData(); // no save yet: no levels unlocked

        Debug.Log("Unlocked levels" + data.LevelsUnlocked);
        // Buttons are in level order: with LevelsUnlocked at 2, buttons 0 and 1 are shown and the
        // rest are hidden.
        for (int i = 0; i < LevelSelectButtons.Length; i++)
        {
            if (i < data.LevelsUnlocked)
            {
                LevelSelectButtons[i].SetActive(true);
            }
            else
            {
                LevelSelectButtons[i].SetActive(false);
            }
        }


        // Sets normal time speed, since menus elsewhere set timeScale to 0.
        Time.timeScale = 1f;
    }

    // Update is called once per frame
    void Update ()
    {
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = false;

        // Stick movement is scaled by CursorSpeed and frame time, so full tilt at 60 moves the
        // cursor 60 pixels per second, and the result is clamped to the screen.
        CursorIcon.transform.position = new Vector2(Mathf.Clamp(CursorIcon.transform.position.x+p.GetAxis("UIHorizontal") * CursorSpeed* Time.deltaTime, 0, Screen.width), Mathf.Clamp(CursorIcon.transform.position.y + p.GetAxis("UIVertical") * CursorSpeed * Time.deltaTime, 0, Screen.height));
        // Mouse axes are added as they are, without frame time, and then clamped again.
        CursorIcon.transform.position = new Vector2(Mathf.Clamp(CursorIcon.transform.position.x + p.GetAxis("MouseX"), 0, Screen.width), Mathf.Clamp(CursorIcon.transform.position.y + p.GetAxis("MouseY"), 0, Screen.height));
        
        // Select acts on the press, so holding it calls Select on the hovered level once.
        if (p.GetButtonDown("Select") || Input.GetMouseButtonDown(0))
        {
            if (CurrentHover != null)
            {
                CurrentHover.Select();

            }
        }
        // The icon's position is used as the screen point for the ray.
        Ray r = Camera.main.ScreenPointToRay(CursorIcon.transform.position);
        RaycastHit h;
        if (Physics.Raycast(r, out h, 400f, LevelSelectLayer))
        {
            // Moving straight from one level object onto another ends the first one's hover.
            if (CurrentHover != null && CurrentHover.transform != h.transform)
            {
                CurrentHover.EndHover();
            }
            // OnHover is sent every frame while the object stays under the cursor.
            h.transform.gameObject.SendMessage("OnHover");
            CurrentHover = h.transform.gameObject.GetComponent<LevelSelectObject>();
        }
        else
        {
            if (CurrentHover != null)
            {
                CurrentHover.EndHover();
                CurrentHover = null;
            }
        }
    }
}
