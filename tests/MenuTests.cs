/*
 * Drives the menu scene end to end through TestHost. Each test starts a fresh run with
 * TestHost.Start, sends text commands such as "tap PATH HANDLERS [ARG]", "type", "wait SECONDS"
 * and "show PATH", and then checks the log lines that TestHost.Do returns or the indented tree
 * that TestHost.Show prints. Some checks read game state directly through ConfigurationService,
 * LevelGoldTable and Army.GetInstance. That state is static and shared, so TestHost turns off
 * parallel runs, and every test calls Start first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menu scene's jobs, driven through the start's commands.</summary>
public class MenuTests
{
    /// <summary>
    /// Path prefix of the army panel. Inside this class the constant hides the Army type, so the
    /// type is reached as global::Army.
    /// </summary>
    private const string Army = "Canvas/army/";

    /// <summary>
    /// Taps the main panel's Battle button first, so it has to run while the main panel is showing.
    /// </summary>
    private static void OpenArmyPanel()
    {
        TestHost.Do("tap Canvas/main/Battle OnConfimClick", "tap Canvas/level/Battle OnArmyPanel");
    }

    [Fact]
    public void MenuStartsWithServicesThemeAnalyticsAndBanner()
    {
        TestHost.Start();
        // A fresh prefs file leaves level 1 current. Start alone plays the looping theme at full
        // volume, reports START and shows the banner.
        Assert.Contains("[audio] play menu_theme vol=1.00 mute=False loop=True", TestHost.Log);
        Assert.Contains("[android] com.external.analytics.FlurryApi.option = \"START\"", TestHost.Log);
        Assert.Contains("[android] com.external.ads.AndroidApi.showBanner()", TestHost.Log);
        Assert.Equal(1, TestHost.Service<ConfigurationService>().CurrentLevelCtl);
        Assert.Equal(1, TestHost.Do("wait 5.5").Count(l => l == "PROCESSED"));
    }

    [Fact]
    public void PanelsSwitchWithTheClickSound()
    {
        TestHost.Start();
        // One tap can name several handlers separated by commas, and each of them runs.
        var log = TestHost.Do("tap Canvas/main/Donate OnDonatePanel,OnClickSound");
        Assert.Contains("[audio] play click vol=1.00 mute=False loop=False", log);
        Assert.StartsWith("Canvas\n  donate", TestHost.Show("Canvas"));
        TestHost.Do("tap Canvas/donate/Back OnMainPanel");
        Assert.StartsWith("Canvas\n  main", TestHost.Show("Canvas"));
    }

    [Fact]
    public void SettingsChangeWhatPlaysAtOnceAndSurviveARestart()
    {
        const string Config = "tap Canvas/main/Settings OnConfigPanel,OnClickSound";
        TestHost.Start();
        TestHost.Do(Config);
        // A line without "play" reports a change to a source that is already playing, so the
        // slider affects the theme at once.
        Assert.Contains("[audio] menu_theme vol=0.30 mute=False", TestHost.Do("tap Canvas/config/MusicVolume set_OnMusicValueChanged 0.3"));
        // The toggle mutes the theme and keeps its 0.30 volume. The sound slider and toggle below
        // do the same for the click.
        Assert.Contains("[audio] menu_theme vol=0.30 mute=True", TestHost.Do("tap Canvas/config/Music OnMusicClicked"));
        Assert.Contains("[audio] click vol=0.60 mute=False", TestHost.Do("tap Canvas/config/SoundVolume set_OnSoundValueChanged 0.6"));
        Assert.Contains("[audio] click vol=0.60 mute=True", TestHost.Do("tap Canvas/config/Sound OnSoundClicked"));
        // keepPrefs does not delete the prefs file, so all four settings must be read back from
        // it.
        TestHost.Start(keepPrefs: true);
        Assert.Contains("[audio] play menu_theme vol=0.30 mute=True loop=True", TestHost.Log);
        // Opening the settings again plays the click with the saved 0.60 and mute, and the slider
        // and Music toggle show the saved values.
        Assert.Contains("[audio] play click vol=0.60 mute=True loop=False", TestHost.Do(Config));
        Assert.Contains("MusicVolume value=0.30", TestHost.Show("Canvas/config"));
        Assert.Contains("Off \"off\"", TestHost.Show("Canvas/config/Music"));
        // A slider hands its listeners its own, clamped value.
        TestHost.Do("tap Canvas/config/MusicVolume set_OnMusicValueChanged 1.5");
        Assert.Equal(1f, TestHost.Service<ConfigurationService>().MusicVolume);
    }

    [Fact]
    public void LobbyCreatesJoinsRefreshesAndReportsABusyServer()
    {
        TestHost.Start();
        TestHost.Do("tap Canvas/main/Multiplayer OnMplayerClick", "tap Canvas/lobby/Join OnJoinClicked");
        Assert.Contains("  lobby", TestHost.Show("Canvas"));
        // After Refresh, the Arena server created before it is no longer listed.
        TestHost.Do("tap Canvas/lobby/Create OnCreateClick", "type Canvas/lobby/NamePanel/NameField Arena",
            "tap Canvas/lobby/NamePanel/Ok OnNameWrited", "tap Canvas/lobby/Refresh OnRefresh");
        Assert.DoesNotContain("Arena", TestHost.Show("Canvas/lobby/ServerList"));
        TestHost.Do("tap Canvas/lobby/Create OnCreateClick", "type Canvas/lobby/NamePanel/NameField Arena",
            "tap Canvas/lobby/NamePanel/Ok OnNameWrited");
        Assert.Contains("Name \"Arena\"", TestHost.Show("Canvas/lobby/ServerList"));

        // Twenty seconds after a server is created, the log shows the ads timer and SERVER BUSY!,
        // and the ServerBusy panel opens.
        var log = TestHost.Do("wait 20");
        Assert.Contains("Ads - Loading - Timer", log);
        Assert.Contains("SERVER BUSY!", log);
        Assert.Contains("ServerBusy", TestHost.Show("Canvas/lobby/Errors"));
        // After Cancel, Join moves on to the level panel, unlike the first Join.
        TestHost.Do("tap Canvas/lobby/Errors/ServerBusy/Cancel onCancelClick");
        Assert.DoesNotContain("ServerBusy", TestHost.Show("Canvas/lobby/Errors"));
        TestHost.Do("tap Canvas/lobby/Join OnJoinClicked");
        Assert.StartsWith("Canvas\n  level", TestHost.Show("Canvas"));
    }

    [Fact]
    public void ErrorPanelsAgainGoesBackToTheMainPanel()
    {
        TestHost.Start();
        // showErrorPanel is tapped directly on Errors to open the Error panel, and its Again
        // button returns to main.
        TestHost.Do("tap Canvas/main/Multiplayer OnMplayerClick", "tap Canvas/lobby/Errors showErrorPanel",
            "tap Canvas/lobby/Errors/Error/Again onAgain");
        Assert.StartsWith("Canvas\n  main", TestHost.Show("Canvas"));
    }

    [Fact]
    public void LevelPickerStepsOnlyThroughOpenedLevels()
    {
        TestHost.Start();
        OpenArmyPanel();
        // With only level 1 opened, the picker shows its label and no Next or Prev.
        Assert.Equal("Level\n  Label \"Level 1\"", TestHost.Show(Army + "Level"));
        TestHost.Start();
        // This is set between Start and opening the panel. Marking entry 1 Opened is what gives
        // level 1 a Next button.
        TestHost.Service<ConfigurationService>().LevelStatusesCtl[1] = LevelStatus.Opened;
        OpenArmyPanel();
        Assert.Equal("Level\n  Next [button]\n  Label \"Level 1\"", TestHost.Show(Army + "Level"));
        TestHost.Do("tap " + Army + "Level/Next OnNextClicked");
        Assert.Equal("Level\n  Prev [button]\n  Label \"Level 2\"", TestHost.Show(Army + "Level"));
        // The Gold label follows the level through row level, column 1 of LevelTableCTL. Next also
        // moves CurrentLevelCtl.
        Assert.Contains("\"" + LevelGoldTable.LevelTableCTL[2, 1] + "\"", TestHost.Show(Army + "Gold"));
        Assert.Equal(2, TestHost.Service<ConfigurationService>().CurrentLevelCtl);
        TestHost.Do("tap " + Army + "Level/Prev OnPrevClicked");
        Assert.Contains("\"" + LevelGoldTable.LevelTableCTL[1, 1] + "\"", TestHost.Show(Army + "Gold"));
    }

    [Fact]
    public void ArmyIsBuiltWithinTheGold()
    {
        TestHost.Start();
        OpenArmyPanel();
        int gold = LevelGoldTable.LevelTableCTL[1, 1];
        Assert.Contains("Cost \"500\"", TestHost.Show(Army + "Units/List/7"));
        TestHost.Do("tap " + Army + "Units/List/7 OnUnitClick");
        Assert.Equal("Stats\n  Damage \"1000\"\n  HP \"3600\"\n  Range \"2\"", TestHost.Show(Army + "Stats"));
        Assert.Contains("sprite=slot_chosen", TestHost.Show(Army + "Units/List/7"));
        // Grid0 cell "i_j" maps to UnitGrid[i, j] of the Capture army. Both taps use unit 7, but
        // only the one at 1_1 places it: 500 is spent once and [1, 3] never holds 7.
        TestHost.Do("tap " + Army + "Grid/Grid0/1_1 OnClicked", "tap " + Army + "Grid/Grid0/1_3 OnClicked");
        Assert.Contains("\"" + (gold - 500) + "\"", TestHost.Show(Army + "Gold"));
        // Cell 0_0, diagonal to the unit, shows the closed sprite without ever being tapped.
        Assert.Contains("sprite=cell_closed", TestHost.Show(Army + "Grid/Grid0/0_0"));
        Assert.Equal(new byte[] { 254, 7, 254, 255 }, Enumerable.Range(0, 4).Select(j => global::Army.GetInstance(BattleType.Capture).UnitGrid[1, j]));

        // The two taps with unit 0, at 1_2 and 3_3, add 60 to the spend together.
        TestHost.Do("tap " + Army + "Units/List/0 OnUnitClick", "tap " + Army + "Grid/Grid0/1_2 OnClicked", "tap " + Army + "Grid/Grid0/3_3 OnClicked");
        Assert.Contains("\"" + (gold - 560) + "\"", TestHost.Show(Army + "Gold"));
        TestHost.Do("tap " + Army + "Units/List/8 OnUnitClick", "tap " + Army + "Grid/Grid3/2_2 OnClicked");
        Assert.Contains("\"" + (gold - 560) + "\"", TestHost.Show(Army + "Gold"));
        // Erase refunds the whole spend and clears the placed units.
        TestHost.Do("tap " + Army + "Grid/Erase OnEraseClicked");
        Assert.Contains("\"" + gold + "\"", TestHost.Show(Army + "Gold"));
        Assert.DoesNotContain("Unit", TestHost.Show(Army + "Grid/Grid0/3_3"));
    }

    [Fact]
    public void DuelUnitIsChosenAndErased()
    {
        TestHost.Start();
        TestHost.Do("tap Canvas/main/Battle OnConfimClick", "tap Canvas/level/Duel OnDuelPanel", "tap Canvas/duel/Units/List/4 OnUnitClick");
        // In the duel panel, choosing a unit writes it straight into cell [0, 0] of the Duel army,
        // with no grid tap.
        Assert.Equal(4, global::Army.GetInstance(BattleType.Duel).UnitGrid[0, 0]);
        Assert.Contains("Chosen sprite=unit_Crossbow", TestHost.Show("Canvas/duel"));
        TestHost.Do("tap Canvas/duel/Erase OnEraseClicked");
        Assert.Equal(255, global::Army.GetInstance(BattleType.Duel).UnitGrid[0, 0]);
        Assert.DoesNotContain("Chosen", TestHost.Show("Canvas/duel"));
    }

    [Fact]
    public void RewardVideoRaisesTheGoldAndCoolsDown()
    {
        TestHost.Start();
        OpenArmyPanel();
        int gold = LevelGoldTable.LevelTableCTL[1, 1];
        // Tapping Reward only asks Android for the video. The gold grows when
        // onRewardedVideoFinished is invoked.
        Assert.Contains("[android] com.external.ads.AndroidApi.rewardCall()", TestHost.Do("tap " + Army + "Reward OnRewardClicked"));
        TestHost.Do("tap " + Army + "Reward onRewardedVideoFinished");
        // The bonus uses integer division: 1003 gold becomes 1003 + 1003 / 5 = 1003 + 200 = 1203.
        Assert.Contains("\"" + (gold + gold / 5) + "\"", TestHost.Show(Army + "Gold"));
        // TestHost.Start clears RewardVideo's static _lastClick, so each test begins outside this
        // cooldown.
        Assert.Contains("Reward [button, disabled]", TestHost.Show(Army + "Reward"));
    }

    [Fact]
    public void ShareAndRateReachAndroidAndAnalytics()
    {
        TestHost.Start();
        // Share builds an Android intent and starts it through currentActivity. Rate opens the
        // store page for Application.identifier.
        var log = TestHost.Do("tap Canvas/main/Share OnShareClick", "tap Canvas/main/Rate OnRateClick");
        Assert.Contains(log, l => l.StartsWith("[android] android.content.Intent.setAction("));
        Assert.Contains(log, l => l.Contains("currentActivity") && l.Contains("startActivity"));
        Assert.Contains("[url] market://details?id=" + Application.identifier, log);
        Assert.Contains("[android] com.external.analytics.FlurryApi.option = \"MainMenu_Share\"", log);
        Assert.Contains("[android] com.external.analytics.FlurryApi.option = \"MainMenu_Rate\"", log);
    }

    [Fact]
    public void FightStartsOnlyWithAnArmy()
    {
        TestHost.Start();
        OpenArmyPanel();
        // With no unit placed, StartFignt logs nothing containing "inter".
        Assert.DoesNotContain("inter", TestHost.Do("tap " + Army + "Fight StartFignt"));
        // One unit is enough: the fight shows the interstitial, reports Loading, plays the battle
        // theme and shows Percent.
        var log = TestHost.Do("tap " + Army + "Units/List/1 OnUnitClick", "tap " + Army + "Grid/Grid0/0_0 OnClicked", "tap " + Army + "Fight StartFignt");
        Assert.Contains("[android] com.external.ads.AndroidApi.showInter()", log);
        Assert.Contains("[android] com.external.analytics.FlurryApi.option = \"Loading\"", log);
        Assert.Contains("[audio] play battle_theme vol=1.00 mute=False loop=True", log);
        Assert.Contains("Percent \"", TestHost.Show("Canvas/loading"));
        Assert.Contains("[scene] loaded CaptureTheLand", TestHost.Do("wait 0.5"));
    }
}
