/*
 * Switches the menu canvas between its child panels so that one shows at a time. Panels tagged
 * "Unclosable" are the exception and stay as they are. Start plays the menu theme and opens the
 * panel chosen by the stored MenuCommand. It then records the children in order for the
 * index-based OnPanel and OffPanel calls.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

[RequireComponent(typeof(Canvas))]
public class PanelsController : MonoBehaviour {

    /// <summary>
    /// Filled at the end of Start. Index-based calls made before then find it null.
    /// </summary>
    private List<GameObject> panles;

    [SerializeField]
    private GameObject _mainPanel;
    [SerializeField]
    private GameObject _lobbyPanel;
    [SerializeField]
    private GameObject _levelPanel;
    [SerializeField]
    private GameObject _configPanel;
    [SerializeField]
    private GameObject _armyPanel;
    [SerializeField]
    private GameObject _duelPanel;
    [SerializeField]
    private GameObject _loadingScreen;
    [SerializeField]
    private GameObject _donatePanel;

    [SerializeField]
    private AudioClip _onClickSound;
    [SerializeField]
    private AudioClip _onWrongClickSound;

    private void Start()
    {
        ServiceManager.GetInstance().GetService<AudioService>().PlayMenuTheme();

        switch (ServiceManager.GetInstance().GetService<ConfigurationService>().MenuCommand)
        {
            // Commands 0, 1 and 4 leave the canvas as it was laid out in the scene.
            case 0:

                break;
            case 2:
                OnArmyPanel();
                break;
            case 3:
                OnDuelPanel();
                break;
            case 4:

                break;
            case 1:

                break;
        }

        // The list is built after the MenuCommand panel opens. CloseAllPanels walks the transform
        // rather than this list, so that order works.
        panles = new List<GameObject>(transform.childCount);

        for (int i = 0; i < transform.childCount; i++)
        {
            panles.Add(transform.GetChild(i).gameObject);
        }
    }

    public void OnMainPanel()
    {
        CloseAllPanels();
        _mainPanel.SetActive(true);
    }

    public void OnLobbyPanel()
    {
        CloseAllPanels();
        _lobbyPanel.SetActive(true);
    }

    public void OnLevelPanel()
    {
        CloseAllPanels();
        _levelPanel.SetActive(true);
    }

    public void OnConfigPanel()
    {
        CloseAllPanels();
        _configPanel.SetActive(true);
    }

    public void OnArmyPanel()
    {
        CloseAllPanels();
        _armyPanel.SetActive(true);
    }

    public void OnDuelPanel()
    {
        CloseAllPanels();
        _duelPanel.SetActive(true);
    }

    public void OnDonatePanel()
    {
        CloseAllPanels();
        _donatePanel.SetActive(true);
    }

    public void OnLoadingScreen(AsyncOperation operation)
    {
        CloseAllPanels();
        _loadingScreen.GetComponent<LoadingPanelUIController>().Operation = operation;
        _loadingScreen.SetActive(true);
    }

    /// <summary>
    /// Deactivates every direct child except those tagged "Unclosable".
    /// </summary>
    public void CloseAllPanels()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject panel = transform.GetChild(i).gameObject;

            if (panel.tag.Equals("Unclosable"))
            {
                continue;
            }

            panel.SetActive(false);
        }
    }
    
    public void OnPanel(int index)
    {
        ChangePanelActive(index, true);
    }

    public void OffPanel(int index)
    {
        ChangePanelActive(index, false);
    }

    public void OnClickSound()
    {
         ServiceManager.GetInstance().GetService<AudioService>().PlaySound(true, gameObject.GetInstanceID() + _onClickSound.name, false, _onClickSound);
        
    }

    public void OnWrongClickSound()
    {
        ServiceManager.GetInstance().GetService<AudioService>().PlaySound(true, gameObject.GetInstanceID() + _onWrongClickSound.name, false, _onWrongClickSound);

    }

    /// <summary>
    /// The index follows child order at Start. An index out of range throws.
    /// </summary>
    public void ChangePanelActive(int index, bool state)
    {
        panles[index].SetActive(state);
    }
    
}
