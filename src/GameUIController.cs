/*
 * Drives one battle scene's end-of-fight flow. Each frame, Update watches the two spawn roots and
 * ends the fight once either side has no children or no living units. Ending the fight shows a
 * panel, requests an interstitial ad, logs analytics and plays a sound. A win in CTL mode also
 * moves the level progress stored in ConfigurationService forward. Unit callbacks drive the
 * duel-only damage text and the target panel. The end-panel buttons store a MenuCommand that
 * PanelsController.Start reads after scene 0 loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameUIController : MonoBehaviour {

    /// <summary>
    /// Set in Awake. The latest loaded instance replaces any earlier one.
    /// </summary>
    public static GameUIController Instance;

    public const string AnalyticsLose = "LevelLosed";
    public const string AnalyticsWin = "LevelComplited";
    public const string AnalyticsLoseRebuild = "LoseAndRebuildArmy";
    public const string AnalyticsLoseAgain = "LoseAndAgain";

    public const string AnalyticsTitle = "LEVEL_END";

    public const string SignMode = " Mode = ";
    public const string SignLevel = " Level = ";

    public const string SignDuel = "Duel";
    public const string SignCTL = "CTL";

    /// <summary>
    /// _gameState takes only these three values. Update acts only while it holds GameStateFight, so
    /// each fight ends at most once.
    /// </summary>
    public const byte GameStateFight = 0;
    public const byte GameStateWin = 1;
    public const byte GameStateLose = 2;

    [SerializeField]
    private SpawnUnits _userSpawn;

    [SerializeField]
    private SpawnUnits _enemySpawn;

    [SerializeField]
    private GameObject _winPanel;

    [SerializeField]
    private GameObject _losePanel;

    [SerializeField]
    private ModeType _mode;

    [SerializeField]
    private AudioClip _winSound;
    [SerializeField]
    private AudioClip _loseSound;

    [SerializeField]
    private UnitPanelStates _statesPanel;
    [SerializeField]
    private UnitPanelStates _enemyStatesPanel;
    [SerializeField]
    private Image _targetIcon;
    [SerializeField]
    private Sprite _imageUntarget;
    [SerializeField]
    private Sprite _imageTarget;
    [SerializeField]
    private DamageText _damageText;

    private byte _gameState = GameStateFight;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        switch (_mode)
        {
            case ModeType.CTL:

                break;
            // Duel mode binds the stats panel to the player's unit, taken as the first child of
            // the user spawn root. That root must have at least one child when Start runs.
            case ModeType.Duel:
                if (_statesPanel != null)
                {
                    _userSpawn.transform.GetChild(0).GetComponent<Unit>().AddStatsListener(_statesPanel);
                }
                break;
        }

    }

    private void Update()
    {
        // The user side is checked before the enemy side, so a frame where both sides are gone
        // counts as a loss.
        if(_gameState == GameStateFight)
        {
            if (_userSpawn.transform.childCount == 0)
            {
                GameLose();
            }
            else if (_enemySpawn.transform.childCount == 0)
            {
                GameWin();
            }

            // State is checked again because the child-count tests above may already have ended
            // the fight this frame. A spawn whose children all have IsAlive false ends the fight
            // even though its objects still exist.
            if (_gameState == GameStateFight)
            {
                if (CheckSpawnOnDead(_userSpawn))
                {
                    GameLose();
                }
                else if (CheckSpawnOnDead(_enemySpawn))
                {
                    GameWin();
                }
            }
        }
    }

    public void OnDamageTaken(GameObject startPoint, float damage)
    {
        if (_mode == ModeType.Duel)
        {
            _damageText.ShowDamage(startPoint, damage);
        }
    }

    /// <summary>
    /// The icon sprite changes only when the icon and both sprites are assigned. The enemy panel is
    /// shown or hidden either way, but only in Duel mode.
    /// </summary>
    public void OnTargetState(bool state)
    {
        if (_mode == ModeType.Duel)
        {
            if (state)
            {
                _enemyStatesPanel.gameObject.SetActive(true);
                if (_targetIcon && _imageTarget && _imageUntarget)
                {
                    _targetIcon.sprite = _imageTarget;
                }
            }
            else
            {
                _enemyStatesPanel.gameObject.SetActive(false);
                if (_targetIcon && _imageTarget && _imageUntarget)
                {
                    _targetIcon.sprite = _imageUntarget;
                }
            }
        }
    }

    /// <summary>
    /// Binds the enemy panel to the new target before its visibility is set.
    /// </summary>
    public void OnTargeting(Unit target, bool targetState)
    {
        target.AddStatsListener(_enemyStatesPanel);
        OnTargetState(targetState);
    }

    public void OnUntargeting()
    {
        _enemyStatesPanel.gameObject.SetActive(false);
    }

    private void GameLose()
    {
        _losePanel.SetActive(true);
        _gameState = GameStateLose;

        AdsManager.instance.ShowInterstitial();
        Analytics.instance.LogEvent("ShowAds", "Lose");
        Debug.Log("Ads - Lose");

        // The sound key joins this object's instance id with the clip name.
        ServiceManager.GetInstance().GetService<AudioService>().PlaySound(true, gameObject.GetInstanceID() + _loseSound.name, false, _loseSound);

    }

    private void GameWin()
    {
        _winPanel.SetActive(true);
        _gameState = GameStateWin;

        AdsManager.instance.ShowInterstitial();
        Analytics.instance.LogEvent("ShowAds", "Win");
        Debug.Log("Ads - Win");

        // The result line always uses the CTL sign and CurrentLevelCtl.
        Analytics.instance.LogEvent(AnalyticsTitle, new System.Text.StringBuilder().Append(AnalyticsWin).Append(SignMode).Append(SignCTL).Append(SignLevel).Append(ServiceManager.GetInstance().GetService<ConfigurationService>().CurrentLevelCtl).ToString());

        ServiceManager.GetInstance().GetService<AudioService>().PlaySound(true, gameObject.GetInstanceID() + _winSound.name, false, _winSound);

        switch (_mode)
        {
            case ModeType.CTL:
                ConfigurationService conf = ServiceManager.GetInstance().GetService<ConfigurationService>();

                // Progress advances only when the status array has an entry after the current
                // level, the current level is not Developing, and the level is within the gold
                // table's rows. Example: CurrentLevelCtl = 3 with 10 statuses marks index 2
                // Complited and index 3 Opened, and CurrentLevelCtl becomes 4.
                if (conf.LevelStatusesCtl.Length > conf.CurrentLevelCtl + 1 )
                {
                    if(conf.LevelStatusesCtl[conf.CurrentLevelCtl] != LevelStatus.Developing && conf.CurrentLevelCtl < LevelGoldTable.LevelTableCTL.GetLength(0))
                    {
                        conf.LevelStatusesCtl[conf.CurrentLevelCtl - 1] = LevelStatus.Complited;
                        conf.LevelStatusesCtl[conf.CurrentLevelCtl++] = LevelStatus.Opened;
                    }
                }

                break;
            case ModeType.Duel:

                break;
        }

    }

    /// <summary>
    /// Returns true when no child Unit is alive, including when the spawn has no children. Every
    /// child must carry a Unit component.
    /// </summary>
    private bool CheckSpawnOnDead(SpawnUnits spawn)
    {
        for (int i = 0; i < spawn.transform.childCount; i++)
        {
            if (spawn.transform.GetChild(i).GetComponent<Unit>().IsAlive)
            {
                return false;
            }
        }
        return true;
    }

    public void OnWinPanelClicked()
    {
        // MenuCommand 2 makes PanelsController.Start open the army panel, and 3 makes it open the
        // duel panel. Any other mode leaves 0, which opens nothing extra.
        int command = 0;

        switch (_mode)
        {
            case ModeType.CTL:
                command = 2;
                break;
            case ModeType.Duel:
                command = 3;
                break;
        }

        ServiceManager.GetInstance().GetService<ConfigurationService>().MenuCommand = command;

        SceneManager.LoadScene(0);

    }

    public void OnLosePanelClicked()
    {
        Debug.Log("Ads - Can be here for lose");
        Analytics.instance.LogEvent(AnalyticsTitle, new System.Text.StringBuilder().Append(AnalyticsLoseAgain).Append(SignMode).Append(SignCTL).Append(SignLevel).Append(ServiceManager.GetInstance().GetService<ConfigurationService>().CurrentLevelCtl).ToString());
        // Reloading the active scene by name restarts the same level, and no MenuCommand is set.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Returns to the menu just as a win does, but first logs a rebuild event with the mode's own
    /// sign and level counter.
    /// </summary>
    public void OnLoseRebuildArmy()
    {
        int command = 0;

        switch (_mode)
        {
            case ModeType.CTL:
                command = 2;
                Analytics.instance.LogEvent(AnalyticsTitle, new System.Text.StringBuilder().Append(AnalyticsLoseRebuild).Append(SignMode).Append(SignCTL).Append(SignLevel).Append(ServiceManager.GetInstance().GetService<ConfigurationService>().CurrentLevelCtl).ToString());
                break;
            case ModeType.Duel:
                command = 3;
                Analytics.instance.LogEvent(AnalyticsTitle, new System.Text.StringBuilder().Append(AnalyticsLoseRebuild).Append(SignMode).Append(SignDuel).Append(SignLevel).Append(ServiceManager.GetInstance().GetService<ConfigurationService>().CurrentLevelDuel).ToString());
                break;
        }

        ServiceManager.GetInstance().GetService<ConfigurationService>().MenuCommand = command;

        SceneManager.LoadScene(0);
    }
 
}
