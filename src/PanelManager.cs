using UnityEngine;

public class PanelManager : MonoBehaviour {

    public PanelController CurrentPanel;

	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// CurrentPanel must already be set, or the first call throws.
    /// </summary>
    public void SetPanel(PanelController panel)
    {
        CurrentPanel.Active = false;
        CurrentPanel = panel;
        panel.Activate();
    }
}
