using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Issue 6: the battle scenes reached from the menu, and the menu's background.</summary>
public class BattleTests
{
    private static readonly string[] TenKnights =
    {
        "0", "Grid1/0_3", "Grid1/1_3", "Grid1/2_3", "Grid1/3_3", "Grid3/0_3", "Grid3/1_3", "Grid3/2_3", "Grid3/3_3", "Grid1/1_2", "Grid3/2_2",
    };

    /// <summary>
    /// A fresh start. UnitElement's static list outlives EngineHost.Reset; a new process starts with
    /// it empty (see the report: it also keeps destroyed elements when the menu is left by Play).
    /// </summary>
    private static void Start()
    {
        TestHost.Start();
        UnitElement.ClearList();
    }

    /// <summary>From the menu: the army panel, units picked ("N") and placed ("GridG/i_j"), Fight.</summary>
    private static List<string> Fight(params string[] picks)
    {
        var lines = new List<string> { "tap Canvas OnArmyPanel" };
        foreach (string pick in picks)
        {
            lines.Add(pick.Contains('/') ? "tap Canvas/army/Grid/" + pick + " OnClicked" : "tap Canvas/army/Units/List/" + pick + " OnUnitClick");
        }
        lines.Add("tap Canvas/army StartFignt");
        lines.Add("wait 1");
        return TestHost.Do(lines.ToArray());
    }

    private static List<string> WaitFor(string path, float seconds)
    {
        var log = new List<string>();
        for (float t = 0; t < seconds && GameObject.Find(path) == null; t += 0.5f)
        {
            log.AddRange(TestHost.Do("wait 0.5"));
        }
        Assert.NotNull(GameObject.Find(path));
        return log;
    }

    private static Unit[] Units(string spawn)
    {
        return GameObject.Find(spawn).GetComponentsInChildren<Unit>();
    }

    private static ConfigurationService Conf()
    {
        return ServiceManager.GetInstance().GetService<ConfigurationService>();
    }

    [Fact]
    public void CaptureFromTheArmyPanelIsFoughtToAWinThatOpensTheNextLevel()
    {
        Start();
        Assert.Contains("[scene] loaded CaptureTheLand", Fight(TenKnights));
        Unit[] user = Units("UserSpawn"), bot = Units("BotSpawn");
        Assert.Equal(10, user.Length);
        Assert.All(user, u => Assert.Equal((1000f, 25f, "User"), (u.HP, u.Damage, u.UserName)));
        Assert.Equal(new[] { "Archer", "Knight", "Spearman" }, bot.Select(u => u.name.Replace("(Clone)", "")).Distinct().OrderBy(n => n));
        Assert.Equal(900f, bot.First(u => u.name.StartsWith("Archer")).HP);

        // The countdown holds the AI: nobody moves before "Fight!" and the fade.
        float x = user[0].transform.position.x;
        TestHost.Do("wait 2");
        Assert.False(GameObject.Find("UserSpawn").GetComponent<AIUnitController>().enabled);
        Assert.Equal(x, user[0].transform.position.x);
        TestHost.Do("wait 4");
        Assert.Null(GameObject.Find("Canvas/Timer"));
        Assert.True(user[0].transform.position.x > x);
        Assert.All(user, u => Assert.NotNull(u.Warrior.Target));

        List<string> log = WaitFor("Canvas/Win", 90);
        Assert.Contains(log, l => l.EndsWith("plays Dead"));
        Assert.True(Units("BotSpawn").All(u => !u.IsAlive));
        Assert.Contains("Ads - Win", log);
        Assert.Contains(log, l => l.StartsWith("[audio] play win"));
        Assert.Contains(log, l => l.Contains("option = \"LevelComplited Mode = CTL Level = 1\""));
        Assert.Equal(2, Conf().CurrentLevelCtl);
        // Bodies lie 12 s, then go.
        TestHost.Do("wait 12");
        Assert.Empty(Units("BotSpawn"));

        Assert.Contains("[scene] loaded game", TestHost.Do("tap Canvas/Win/Next OnWinPanelClicked", "wait 0.1"));
        Assert.Equal("Level 2", TestHost.Find<UnityEngine.UI.Text>("Canvas/army/Level/Label").text);
    }

    [Fact]
    public void LoseShowsItsPanelRetryFightsAgainAndRebuildOpensTheArmyPanel()
    {
        Start();
        Fight("3", "Grid1/3_3");
        List<string> log = WaitFor("Canvas/Lose", 60);
        Assert.Contains("Ads - Lose", log);
        Assert.Contains(log, l => l.StartsWith("[audio] play lose"));
        Assert.Null(GameObject.Find("Canvas/Win"));

        log = TestHost.Do("tap Canvas/Lose/Retry OnLosePanelClicked", "wait 0.1");
        Assert.Contains(log, l => l.Contains("option = \"LoseAndAgain Mode = CTL Level = 1\""));
        Assert.Contains("[scene] loaded CaptureTheLand", log);
        Assert.Equal("Archer(Clone)", Units("UserSpawn").Single().name);

        WaitFor("Canvas/Lose", 60);
        Assert.Contains("[scene] loaded game", TestHost.Do("tap Canvas/Lose/Rebuild OnLoseRebuildArmy", "wait 0.1"));
        Assert.NotNull(GameObject.Find("Canvas/army"));
    }

    [Fact]
    public void CannonAndCatapultFireProjectilesThatHurtTheOtherSide()
    {
        Start();
        Conf().CurrentLevelCtl = 6;
        Fight("7", "Grid1/3_1", "8", "Grid3/2_1");
        var shots = new HashSet<string>();
        float biggestHit = 0;
        Dictionary<Unit, float> hp = Units("BotSpawn").ToDictionary(u => u, u => u.HP);
        for (int frame = 0; frame < 600; frame++)
        {
            TestHost.Do("wait 0.02");
            foreach (Weapon weapon in UnityEngine.Object.FindObjectsOfType<Weapon>())
            {
                shots.Add(weapon.name + " " + ((Unit)Kit.Get(weapon, "_owner")).UserName);
            }
            foreach (Unit unit in hp.Keys.Where(u => u).ToList())
            {
                biggestHit = Math.Max(biggestHit, hp[unit] - unit.HP);
                hp[unit] = unit.HP;
            }
        }
        Assert.Contains("CannonBall(Clone) User", shots);
        Assert.Contains("Stone(Clone) User", shots);
        // Foot soldiers hit for 150 at most; a ball takes 1000, a stone 2000.
        Assert.True(biggestHit >= 1000, "biggest hit " + biggestHit);
    }

    [Fact]
    public void ClickedUnitIsControlledByTheUserUntilReleased()
    {
        Start();
        Fight(TenKnights);
        TestHost.Do("click UserSpawn/Knight(Clone)");
        var player = TestHost.Find<PlayerController>("Player");
        Unit unit = player.Unit;
        var follow = TestHost.Find<SmoothFollow>("Camera");
        Assert.True(unit.IsUser && follow.enabled);
        Assert.Same(unit.transform, follow.target);
        Assert.NotNull(GameObject.Find("Canvas/UnitControl"));
        Assert.Null(GameObject.Find("Canvas/GlobalControl"));

        Vector3 from = unit.transform.position;
        TestHost.Do("axis UnitVertical 1", "wait 1", "axis UnitVertical 0");
        Assert.InRange(unit.transform.position.z - from.z, 2.5f, 3.5f);
        Assert.Contains("[animation] Knight(Clone) plays Attack", TestHost.Do("press A1"));
        TestHost.Do("press Target");
        Assert.True(unit.AttackModule.Target);
        from = unit.transform.position;
        TestHost.Do("axis UnitVertical 1", "wait 1", "axis UnitVertical 0");
        Assert.True(unit.transform.position.x - from.x > 2, "walks at its target");
        TestHost.Do("press Target");
        Assert.False(unit.AttackModule.Target);

        TestHost.Do("tap Canvas/UnitControl/Release OnUnitUnchoised");
        Assert.False(unit.IsUser || follow.enabled);
        Assert.Contains(unit, GameObject.Find("UserSpawn").GetComponent<AIUnitController>().Units);
        Assert.NotNull(GameObject.Find("Canvas/GlobalControl"));
    }

    private static List<string> Duel(string unit)
    {
        Start();
        return TestHost.Do("tap Canvas OnDuelPanel", "tap Canvas/duel/Units/List/" + unit + " OnUnitClick", "tap Canvas/duel StartFignt", "wait 1");
    }

    [Fact]
    public void DuelPutsTheChosenUnitUnderControlAgainstARandomOneAndShowsThePanels()
    {
        Assert.Contains("[scene] loaded Duel", Duel("6"));
        Unit user = Units("UserDuelSpawn").Single(), bot = Units("BotDuelSpawn").Single();
        Assert.Equal("Hammer(Clone)", user.name);
        Assert.Contains(bot.name.Replace("(Clone)", ""), Prefabs.Order.Take(7).Select(w => w.ToString()));
        Assert.Same(user, TestHost.Find<PlayerController>("Player").Unit);
        Assert.NotNull(GameObject.Find("Canvas/UnitControl"));
        Assert.Equal("10000/10000 (100%)", TestHost.Find<UnityEngine.UI.Text>("Canvas/UserStats/HPValue").text);
        Assert.Null(GameObject.Find("Canvas/EnemyStats"));
        Assert.Equal("untarget", TestHost.Find<UnityEngine.UI.Image>("Canvas/TargetIcon").sprite.name);

        TestHost.Do("press Target");
        Assert.Equal("target", TestHost.Find<UnityEngine.UI.Image>("Canvas/TargetIcon").sprite.name);
        Assert.Equal("10000/10000 (100%)", TestHost.Find<UnityEngine.UI.Text>("Canvas/EnemyStats/HPValue").text);

        TestHost.Do("wait 7");
        var numbers = GameObject.Find("Canvas/DamageTexts").GetComponentsInChildren<UnityEngine.UI.Text>();
        Assert.NotEmpty(numbers);
        Assert.All(numbers, n => Assert.True(float.Parse(n.text) >= 100));
        Assert.True(user.HP < 10000);
        Assert.StartsWith(user.HP + "/10000", TestHost.Find<UnityEngine.UI.Text>("Canvas/UserStats/HPValue").text);

        Assert.Contains("Ads - Lose", WaitFor("Canvas/Lose", 70));
        Assert.Equal(10000, bot.HP);
    }

    [Fact]
    public void DuelWonByTheUsersBlowsLeadsBackToTheDuelPanel()
    {
        Duel("0");
        Unit bot = Units("BotDuelSpawn").Single();
        bot.HP = 150;
        TestHost.Do("press Target", "axis UnitVertical 1", "wait 1", "axis UnitVertical 0", "press RA", "wait 0.5");
        Assert.False(bot.IsAlive);
        Assert.NotNull(GameObject.Find("Canvas/Win"));
        Assert.Contains("[scene] loaded game", TestHost.Do("tap Canvas/Win/Next OnWinPanelClicked", "wait 0.1"));
        Assert.NotNull(GameObject.Find("Canvas/duel"));
    }

    [Fact]
    public void FreeCamerasMoveByJoystickAndTouchWithinTheirBounds()
    {
        Start();
        Fight(TenKnights);
        Transform camera = GameObject.Find("Camera").transform;
        Vector3 start = camera.position;
        TestHost.Do("axis MoveHorizontal 1", "wait 1", "axis MoveHorizontal 0");
        Assert.InRange(camera.position.x - start.x, 9.5f, 10.5f);
        TestHost.Do("axis MoveVertical 1", "axis MoveHorizontal -1", "wait 20", "axis MoveVertical 0", "axis MoveHorizontal 0");
        Assert.Equal((-25f, 2f, 25f), (camera.position.x, camera.position.y, camera.position.z));
        TestHost.Do("axis LookHorizontal 1", "wait 1", "axis LookHorizontal 0");
        Assert.InRange(camera.eulerAngles.y, 29, 31);

        Duel("0");
        TestHost.Do("tap Canvas/UnitControl/Release OnUnitUnchoised");
        camera = GameObject.Find("Camera").transform;
        start = camera.position;
        TestHost.Do("drag 100 0");
        Assert.True(camera.position.x < start.x - 1, "moves against the drag");
        start = camera.position;
        TestHost.Do("pinch 200");
        Assert.True(camera.position.z > start.z, "pinching out moves forward");
        for (int i = 0; i < 20; i++)
        {
            TestHost.Do("drag 100 0");
        }
        Assert.Equal(-25f, camera.position.x);
    }

    [Fact]
    public void MenuBackgroundCameraFollowsAnotherStandingUnitEveryFewSeconds()
    {
        Start();
        var follow = TestHost.Find<SmoothFollow>("Camera");
        var seen = new HashSet<Transform>();
        for (int i = 0; i < 8; i++)
        {
            TestHost.Do("wait 3.1");
            Assert.Equal("MenuArmy", follow.target.parent.name);
            Assert.InRange(Vector3.Distance(follow.transform.position, follow.target.position), 5, 12);
            seen.Add(follow.target);
        }
        Assert.True(seen.Count > 1);
        Assert.Equal(5, Units("MenuArmy").Count(u => u.IsAlive));
    }
}
