/*
 * Serves as the base class for menu panels driven by Rewired player 0. While Active, Update turns
 * UI axis input past 0.8 into OnLeft/OnRight or OnUp/OnDown, with key repeat; horizontal input
 * takes priority over vertical. It also turns the Select and Back buttons into OnSelect and
 * OnBack. A newly active panel ignores input until Select has been released once, so the press
 * that opened it does not also act in it. PanelManager switches panels through SetPanel.
 */
using UnityEngine;
using Rewired;

public class PanelController : MonoBehaviour {

    private Rewired.Player p;

    private string Vertical = "UIVertical";
    private string Horizontal = "UIHorizontal";
    public string Select = "Select";
    public string Back = "Cancel";
    public bool Active = false;

    public PanelManager Manager;
    public RectTransform NextPanel;
    public RectTransform PreviousPanel;

    public float InitialHoldTime = 0.5f;
    public float SubsequentHoldTime = 0.25f;
    public bool holding;
    public float InputTimer;

    public bool StartUsingMenu = false;


    // Use this for initialization
    void Awake ()
    {
        // Fetched in Awake so it is ready before any Start or Update.
        p = ReInput.players.GetPlayer(0);
    }
    public virtual void Start()
    {
        if (Active && Manager != null)
        {
            // A panel that starts active registers itself as the manager's current one.
            Manager.CurrentPanel = this;
        }
    }

    // Update is called once per frame
    public virtual void Update ()
    {
        if (Active && StartUsingMenu)
        {
            if (Mathf.Abs(p.GetAxisRaw(Horizontal)) > 0.8)
            {
                if (InputTimer <= 0)
                {
                    if (p.GetAxisRaw(Horizontal) > 0)
                    {
                        OnRight();
                    }
                    else
                    {
                        OnLeft();
                    }

                    // For key repeat, the first step waits InitialHoldTime and later steps wait
                    // SubsequentHoldTime, so holding right moves at 0, 0.5, 0.75 and 1.0 seconds.
                    if (holding)
                    {
                        InputTimer = SubsequentHoldTime;
                    }
                    else
                    {
                        InputTimer = InitialHoldTime;
                    }
                    holding = true;
                }
            }
            else if (Mathf.Abs(p.GetAxisRaw(Vertical)) > 0.8)
            {
                if (InputTimer <= 0)
                {
                    if (p.GetAxisRaw(Vertical) > 0)
                    {
                        OnUp();
                    }
                    else
                    {
                        OnDown();
                    }

                    if (holding)
                    {
                        InputTimer = SubsequentHoldTime;
                    }
                    else
                    {
                        InputTimer = InitialHoldTime;
                    }
                    holding = true;
                }
            }
            else
            {
                // Releasing the stick resets the repeat so the next push moves at once.
                holding = false;
                InputTimer = 0f;
            }
            // Uses the unscaled frame time, so the repeat rate holds at any frame rate and while paused.
            InputTimer -= Time.unscaledDeltaTime;

            if (p.GetButtonDown(Select))
            {
                OnSelect();
            }
            else if (p.GetButtonDown(Back))
            {
                OnBack();
            }
        }
        else if (! p.GetButton(Select) && Active)
        {
            // Reached only once the select button is up.
            StartUsingMenu = true;
        }
        else if (!Active)
        {
            StartUsingMenu = false;
        }
	}
    public virtual void OnUp()
    {

    }
    public virtual void OnDown()
    {

    }
    public virtual void OnLeft()
    {

    }
    public virtual void OnRight()
    {

    }

    /// <summary>
    /// Needs a Manager set on this panel and a PanelController on the target.
    /// </summary>
    public void SwitchToPanel(Transform panel)
    {
        Manager.SetPanel(panel.GetComponent<PanelController>());
    }

    public virtual void OnSelect()
    {
        
    }

    public virtual void Activate()
    {
        Active = true;
    }

    public virtual void OnBack()
    {
        if(PreviousPanel!=null)
            Manager.SetPanel(PreviousPanel.GetComponent<PanelController>());
    }
}
