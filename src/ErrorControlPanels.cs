/*
 * Shows one of two error panels at a time by hiding both first. Cancel hides them and turns off
 * panel 2 of the parent PanelsController. onAgain uses the controller cached in Start to turn off
 * panel 1 and turn on panel 0.
 */
using UnityEngine;

public class ErrorControlPanels : MonoBehaviour {
    [SerializeField]
    private GameObject serverBusyPanel;
    [SerializeField]
    private GameObject errorPanel;

    private PanelsController pc;


	// Use this for initialization
	void Start () {
        pc = GetComponentInParent<PanelsController>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void showErrorPanel()
    {
        hideAllPanels();
        errorPanel.SetActive(true);
    }

    public void showServerBusyPanel()
    {
        hideAllPanels();
        serverBusyPanel.SetActive(true);
    }

    public void hideAllPanels()
    {
        serverBusyPanel.SetActive(false);
        errorPanel.SetActive(false);
    }

    public void onCancelClick()
    {
        hideAllPanels();
        GetComponentInParent<PanelsController>().OffPanel(2);
    }
    public void onAgain()
    {
        pc.OffPanel(1);
        pc.OnPanel(0);
    }


}
