/*
 * Shows damage, HP and range figures on three sub-panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatePanelController : MonoBehaviour {

    [SerializeField]
    private GameObject _damagePanel;
    [SerializeField]
    private GameObject _hpPanel;
    [SerializeField]
    private GameObject _rangePanel;

    public void ActivePanels(int damage, int hp, int range)
    {
        // All three values being zero hides the whole panel. A range of zero hides only the range
        // panel.
        if (damage == 0 && hp == 0 && range == 0)
        {
            DeactivatePanel();
            return;
        }

        this.gameObject.SetActive(true);

        _damagePanel.GetComponentInChildren<Text>().text = damage.ToString();
        _hpPanel.GetComponentInChildren<Text>().text = hp.ToString();
        _rangePanel.GetComponentInChildren<Text>().text = range.ToString();
    
        if (range == 0)
        {
            _rangePanel.SetActive(false);
        }
        else
        {
            _rangePanel.SetActive(true);
        }
    }

    /// <summary>
    /// Passes a range of 0, so the range panel is always hidden.
    /// </summary>
    public void ActivePanels(int damage, int hp)
    {
        ActivePanels(damage, hp, 0);
    }

    public void DeactivatePanel()
    {
        this.gameObject.SetActive(false);
    }
}
