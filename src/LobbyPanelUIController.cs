/*
 * Manages a lobby list of server name slots, found at the second child of this panel's first
 * child. Each slot holds a Text that is empty when the slot is free. Creating a server opens a
 * name panel, and confirming the name puts it into the list. Joining opens the level panel only
 * when the first slot has a name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LobbyPanelUIController : MonoBehaviour {

    [SerializeField]
    private GameObject _writeNamePanel;
    [SerializeField]
    private Text _serverNameField;

    public void OnCreateClick()
    {
        _writeNamePanel.SetActive(true);
    }

    public void OnNameWrited()
    {
        SetServerName(_serverNameField.text);
        _writeNamePanel.SetActive(false);
    }

    public void OnJoinClicked()
    {
        if (CheckServerName(0))
        {
            GetComponentInParent<PanelsController>().OnLevelPanel();
        }
    }

    public void OnRefresh()
    {
        ClearALlServers();
    }

    private void SetServerName(string sname)
    {
        Transform serverPanel = transform.GetChild(0).GetChild(1);

        // Scans the slots in order. A name that is already listed stops the scan, and otherwise
        // the name fills the first empty slot. When every slot is full, the name is dropped.
        for (int i = 0; i < serverPanel.childCount; i++)
        {
            Text serverText = serverPanel.GetChild(i).GetComponentInChildren<Text>();
            if (serverText.text.Equals(sname))
            {
                return;
            }
            if (serverText.text.Length <= 0)
            {
                serverText.text = sname;
                return;
            }
        }
    }

    private void ClearALlServers()
    {
        Transform serverPanel = transform.GetChild(0).GetChild(1);

        for (int i = 0; i < serverPanel.childCount; i++)
        {
            serverPanel.GetChild(i).GetComponentInChildren<Text>().text = string.Empty;
        }
    }

    /// <summary>
    /// Returns false for an index past the last slot or for an empty slot.
    /// </summary>
    private bool CheckServerName(int index)
    {
        Transform serverPanel = transform.GetChild(0).GetChild(1);

        if (serverPanel.childCount <= index)
        {
            return false;
        }

        if (serverPanel.GetChild(index).GetComponentInChildren<Text>().text.Length <= 0)
        {
            return false;
        }

        return true;
    }
}
