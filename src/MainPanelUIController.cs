/*
 * Logs which main-menu button was pressed, then asks the parent PanelsController to switch panels.
 */
using UnityEngine;


public class MainPanelUIController : MonoBehaviour {

    public const string title = "MainPanel";
    public const string action = "Confirmed";
    public const string Multiplayer = "MultiplayerClicked";

    public void OnConfimClick()
    {
        Analytics.instance.LogEvent(title, action);
        GetComponentInParent<PanelsController>().OnLevelPanel();
    }
    public void OnMplayerClick()
    {
        Analytics.instance.LogEvent(title, Multiplayer);
        GetComponentInParent<PanelsController>().OnLobbyPanel();
    }
}
