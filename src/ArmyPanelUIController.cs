/*
 * Runs the army setup panel for the battle type set in the inspector. On Awake it clears that
 * type's shared Army. Once a unit is placed, StartFignt shows an interstitial ad and starts
 * loading the matching scene asynchronously. It also switches the music and gives the load
 * operation to the parent PanelsController's loading screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ArmyPanelUIController : MonoBehaviour
{
    [SerializeField]
    private BattleType _type;

    [SerializeField]
    private AudioClip _battleMusic;

    [SerializeField]
    private AudioClip _duelMusic;

    private void Awake()
    {
        switch (_type)
        {
            case BattleType.Capture:
                // Clearing here means a newly created panel always starts from an empty grid for
                // its type.
                Army.GetInstance(BattleType.Capture).Erase();
                break;
            case BattleType.Duel:
                Army.GetInstance(BattleType.Duel).Erase();
                break;
        }
    }

    /// <summary>
    /// Loads the battle only if at least one cell is not Army.Empty; Army.Closed cells count too.
    /// </summary>
    public void StartFignt()
    {
        Army army = null;
        switch (_type)
        {
            case BattleType.Capture:
                army = Army.GetInstance(BattleType.Capture);
                break;
            case BattleType.Duel:
                army = Army.GetInstance(BattleType.Duel);
                break;
        }
        byte[,] grid = army.UnitGrid;
        int xLength = grid.GetLength(0);
        int yLength = grid.GetLength(1);
        // Scans every cell and stops at the first one that isn't empty, so the scene load starts
        // at most once per call.
        for (int i = 0; i < xLength; i++)
        {
            for (int j = 0; j < yLength; j++)
            {
                if (grid[i, j] != Army.Empty)
                {
                    // The static list of unit buttons is reset before leaving, so it does not keep
                    // buttons from the scene being unloaded.
                    UnitElement.ClearList();
                    LoadScene();
                    return;
                }
            }
        }
    }
    private void LoadScene(){
        AdsManager.instance.ShowInterstitial();
        Analytics.instance.LogEvent("ShowAds","Loading");
        Debug.Log("Ads Loading");
        AsyncOperation async = null;
        switch (_type)
        {
            case BattleType.Capture:
                async = SceneManager.LoadSceneAsync("CaptureTheLand");
                // Music switches right away, while the scene is still loading in the background.
                ServiceManager.GetInstance().GetService<AudioService>().PlayMusic(true, _battleMusic);
                break;
            case BattleType.Duel:
                async = SceneManager.LoadSceneAsync("Duel");
                ServiceManager.GetInstance().GetService<AudioService>().PlayMusic(true, _duelMusic);
                break;
        }
        // async stays null only when _type matches neither case; then no loading screen is shown.
        if (async != null)
        {
            GetComponentInParent<PanelsController>().OnLoadingScreen(async);
        }
        
    }

}
