/*
 * Handles a panel made of a grid of buttons, Rows by Collumns, and tracks the focused one in
 * CurSelection. The base class turns held stick input into OnUp, OnDown, OnLeft and OnRight. These
 * move CurSelection by a row or by one step, wrap around the grid and select that Button. OnSelect
 * makes this panel the manager's current one and invokes the focused button's onClick when
 * SelectClicks is set. It then moves on to NextPanel. Update keeps SelectionIcon over the focused
 * button and shows it only while the panel is Active.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Rewired;

public class MenuNavigation : PanelController
{

    public int Rows;
    public int Collumns;

    

    public int CurSelection;
    public List<Button> ButtonList = new List<Button>();
    public bool SelectClicks = true;
    public RectTransform SelectionIcon;
    public GridLayoutGroup gg;
    Rewired.Player p;
    // Use this for initialization
    public override void Start ()
    {
        base.Start();
    }
	
	// Update is called once per frame
	public override void Update ()
    {
        base.Update();
        if (SelectionIcon != null)
        {

            // Copies the focused button's position, size and anchors so the icon sits exactly over
            // it.
            SelectionIcon.anchoredPosition = ButtonList[CurSelection].GetComponent<RectTransform>().anchoredPosition;
            SelectionIcon.sizeDelta = ButtonList[CurSelection].GetComponent<RectTransform>().sizeDelta;
            SelectionIcon.anchorMax = ButtonList[CurSelection].GetComponent<RectTransform>().anchorMax;
            SelectionIcon.anchorMin = ButtonList[CurSelection].GetComponent<RectTransform>().anchorMin;
        }
	    
        if (!Active)
        {
            if (SelectionIcon != null)
            {
                SelectionIcon.gameObject.SetActive(false);
            }
        }
        else
        {
            if (SelectionIcon != null)
            {
                SelectionIcon.gameObject.SetActive(true);
            }
        }

        
    }

    public override void OnUp()
    {
        base.OnUp();
        // In a 3 by 4 grid, going up from 1 gives -3, and adding 12 wraps it to 9 in the bottom
        // row.
        CurSelection -= Collumns;
        if(CurSelection<0)
        {
            CurSelection += Collumns * Rows;
        }
        ButtonList[CurSelection].Select();
    }

    public override void OnDown()
    {
        base.OnDown();
        CurSelection += Collumns;
        // The wrap relies on ButtonList holding at least Collumns*Rows buttons.
        if (CurSelection >= Collumns *Rows)
        {
            CurSelection -= Collumns * Rows;
        }
        ButtonList[CurSelection].Select();
    }
    public override void OnLeft()
    {
        base.OnLeft();
        // Left from 0 wraps to the last cell, Collumns*Rows - 1; left from the start of any other
        // row goes to the end of the row above.
        CurSelection--;
        if (CurSelection <0)
        {
            CurSelection+=Collumns*Rows;
        }
        ButtonList[CurSelection].Select();
    }
    public override void OnRight()
    {
        base.OnRight();
        CurSelection++;
        if (CurSelection >= Collumns * Rows)
        {
            CurSelection -= Collumns * Rows;
        }
        ButtonList[CurSelection].Select();
    }

    public override void Activate()
    {
        base.Activate();
        ButtonList[CurSelection].Select();
    }

    public override void OnSelect()
    {
        
            if (Manager != null)
            {
                Manager.SetPanel(this);
            }
            if (ButtonList[CurSelection].isActiveAndEnabled)
            {
                if (SelectClicks)
                {
                    ButtonList[CurSelection].onClick.Invoke();
                }
                
            }
            if (NextPanel != null)
            {
                SwitchToPanel(NextPanel);
                // Records this panel so that OnBack on the next panel returns here.
                NextPanel.GetComponent<PanelController>().PreviousPanel = GetComponent<RectTransform>();
            }
       
    }

    public void SetCurrent(int index)
    {
        // Calling with the index already selected does nothing.
        if (CurSelection != index)
        {
            CurSelection = index;
            ButtonList[CurSelection].Select();
        }
    }
}
