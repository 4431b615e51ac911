using UnityEngine;

/// <summary>
/// FlagSwitch is a interactable object that can set a single GlobalFlag
/// It is being used as a in game switch to do a variety of tasks, such as activate moving platforms and fling gates
/// </summary>
public class FlagSwitch : InteractiveObject
{
    public GlobalFlag flag;

    private bool flagState;

    public GameObject ActivateObject;

    public string OpenAnimation = "SwitchChangeDown";
    public string DownAnimation = "SwitchDown";
    public string UpAnimation = "SwitchUp";

    public override void Start()
    {
        base.Start();

        // The switch's look at load mirrors the stored flag, so a switch already thrown shows
        // down.
        flagState = GameManager.GetGlobalFlag(flag);

        if (flagState == false)
        {
            // An empty animation name skips the Play call.
            if (UpAnimation != string.Empty)
            {
                GetComponent<Animator>().Play(UpAnimation);
            }
        }
        else
        {
            if (DownAnimation != string.Empty)
            {
                GetComponent<Animator>().Play(DownAnimation);
            }
            hoverText = string.Empty;
        }
    }

    public override void OnInteract(Character character)
    {
        OnInteract();
    }


    public override void OnInteract()
    {
        // The flag is set on every interaction, even when the switch is already down.
        GameManager.SetGlobalFlag(flag, true);

        hoverText = string.Empty;

        if (flagState == false)
        {
            if(GetComponent<Animator>() != null)
            {
                GetComponent<Animator>().Play(OpenAnimation);
            }

            flagState = true;

            // ActivateObject is only ever switched on, never off, and must be assigned.
            ActivateObject.SetActive(true);
        }
    }
}
