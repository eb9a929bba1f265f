/*
 * Lets the player step through CTL levels in the army setup screen. Start reads the statuses and
 * the current level from ConfigurationService, and the prev and next buttons change the level by
 * one. Each change runs RebuildAll, which sets the base gold, writes the level back, relabels the
 * screen, shows or hides the buttons and erases the army grid.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelSystemUI : MonoBehaviour {

    [SerializeField]
    private ArmyGrid _armyGrid;
    [SerializeField]
    private ArmyGoldSystem _goldSystem;

    [SerializeField]
    private Button _prev;
    [SerializeField]
    private Button _next;

    [SerializeField]
    private Text _levelText;

    /// <summary>
    /// Holds the same array that ConfigurationService holds, so status changes made elsewhere show
    /// up here.
    /// </summary>
    private LevelStatus[] _statuses;

    private int _currentLevel;

    private ConfigurationService _conf;

    [SerializeField]
    private string _levelSign = "Level ";

    private void Start()
    {
        _conf = ServiceManager.GetInstance().GetService<ConfigurationService>();
        _statuses = _conf.LevelStatusesCtl;
        _currentLevel = _conf.CurrentLevelCtl;
        RebuildAll();
    }

    public void OnNextClicked()
    {
        _currentLevel++;
        RebuildAll();
    }

    public void OnPrevClicked()
    {
        _currentLevel--;
        RebuildAll();
    }

    /// <summary>
    /// The level is saved before the buttons are checked. The grid is erased on every change, so an
    /// army built for one level never carries over to another.
    /// </summary>
    private void RebuildAll()
    {
        CorrectGoldSystem();
        SaveCurrentLevel();
        CorrectLable();
        CheckNext();
        CheckPrev();
        _armyGrid.OnEraseClicked();
    }

    private void SaveCurrentLevel()
    {
        _conf.CurrentLevelCtl = _currentLevel;
    }

    private void CorrectGoldSystem()
    {
        // Column 1 of the level's row is the base gold. Levels past the table's last row keep the
        // previous BaseGold.
        if(LevelGoldTable.LevelTableCTL.GetLength(0) > _currentLevel)
        {
            _goldSystem.BaseGold = LevelGoldTable.LevelTableCTL[_currentLevel, 1];
        }
    }

    private void CorrectLable()
    {
        _levelText.text = _levelSign + Convert.ToString(_currentLevel);
    }

    private void CheckNext()
    {

        // Next is shown only when the status at the current index is Opened or Complited. It is
        // hidden past the end of the array.
        if(_statuses.Length > _currentLevel)
        {
            if (_statuses[_currentLevel] == LevelStatus.Opened || _statuses[_currentLevel] == LevelStatus.Complited)
            {
                _next.gameObject.SetActive(true);
            }
            else
            {
                _next.gameObject.SetActive(false);
            }
        }
        else
        {
            _next.gameObject.SetActive(false);
        }
    }

    private void CheckPrev()
    {
        // Levels 0 and 1 hide Prev, so the player cannot step below 1 from level 1 or above.
        if(_currentLevel < 2)
        {
            _prev.gameObject.SetActive(false);
        }
        else
        {
            _prev.gameObject.SetActive(true);
        }
    }

}
