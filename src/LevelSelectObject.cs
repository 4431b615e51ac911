/*
 * Acts as one selectable level: hovering turns its scale oscillation on and shows BossName, and
 * Select clears the portal and checkpoint flags before loading TargetLevel.
 */
using UnityEngine;

public class LevelSelectObject : MonoBehaviour {

    public string BossName;
    public LevelInfoDisplay NameLabel;
    public OscelateScale ScaleController;
    public string TargetLevel;

	// Use this for initialization
	void Start () 
    {
        if (ScaleController == null)
        {
            ScaleController = gameObject.GetComponent<OscelateScale>();
        }
        // Found when the object starts, so the scene needs a LevelInfoDisplay.
        NameLabel = FindObjectOfType<LevelInfoDisplay>();
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void OnHover()
    {
        ScaleController.SetOn(true);
        NameLabel.SetBossName(BossName);
    }

    public void EndHover()
    {
        ScaleController.SetOn(false);
        NameLabel.HideName();
    }

    public void Select()
    {
        GameManager.PortalUsed = false;
        GameManager.CheckpointActive = false;
        GameManager.GoToLevel(TargetLevel);
    }
}
