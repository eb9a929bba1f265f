using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The battle scenes reached from the menu, and the menu's background.
public class BattleTests
{
    // Knights ("0") in the front column (7) and two in column 6.
    private static readonly string[] TenKnights = new[] { "0" }
        .Concat(Enumerable.Range(0, 10).Select(i => "Grid" + (1 + i / 4 % 2 * 2) + "/" + i % 4 + "_" + (3 - i / 8))).ToArray();

    // From the menu: the army panel at a level, units picked ("N") and placed ("GridG/i_j"), Fight.
    private static List<string> Fight(int level, params string[] picks)
    {
        TestHost.Start();
        // The level is written to the configuration after the host starts and before the army
        // panel is tapped open, so the panel shows that level.
        Conf().CurrentLevelCtl = level;
        // A pick with a slash is a grid cell, tapped with OnClicked under Canvas/army/Grid; any
        // other pick is a unit list entry, tapped with OnUnitClick. For Fight(1, "3", "Grid1/3_3")
        // this taps list entry 3, then cell Grid1/3_3, then StartFignt, then waits one second, and
        // the returned log covers all of it.
        return TestHost.Do(new[] { "tap Canvas OnArmyPanel" }.Concat(picks.Select(p => p.Contains('/')
            ? "tap Canvas/army/Grid/" + p + " OnClicked" : "tap Canvas/army/Units/List/" + p + " OnUnitClick"))
            .Concat(new[] { "tap Canvas/army StartFignt", "wait 1" }).ToArray());
    }

    /// <summary>
    /// Same flow on the duel panel with a single unit and no level set; the opponent is not picked
    /// here.
    /// </summary>
    internal static List<string> Duel(string unit)
    {
        TestHost.Start();
        return TestHost.Do("tap Canvas OnDuelPanel", "tap Canvas/duel/Units/List/" + unit + " OnUnitClick", "tap Canvas/duel StartFignt", "wait 1");
    }

    /// <summary>
    /// Polls in half-second steps until the object at path exists, for at most the given seconds
    /// (90 allows up to 180 waits), then fails the test if it is still missing.
    /// </summary>
    private static List<string> WaitFor(string path, float seconds)
    {
        // Holds only the lines from these waits, not from earlier commands, and stays empty if the
        // object already exists.
        var log = new List<string>();
        for (float t = 0; t < seconds && GameObject.Find(path) == null; t += 0.5f)
        {
            log.AddRange(TestHost.Do("wait 0.5"));
        }
        Assert.NotNull(GameObject.Find(path));
        return log;
    }

    /// <summary>
    /// Dead units stay in this list until the game removes them, as the capture test shows.
    /// </summary>
    private static Unit[] Units(string spawn) => GameObject.Find(spawn).GetComponentsInChildren<Unit>();

    private static string Text(string path) => TestHost.Find<Text>(path).text;

    private static ConfigurationService Conf() => TestHost.Service<ConfigurationService>();

    [Fact]
    public void CaptureFromTheArmyPanelIsFoughtToAWinThatOpensTheNextLevel()
    {
        Assert.Contains("[scene] loaded CaptureTheLand", Fight(1, TenKnights));
        Unit[] user = Units("UserSpawn"), bot = Units("BotSpawn");
        Assert.All(user, u => Assert.Equal((1000f, 25f, "User"), (u.HP, u.Damage, u.UserName)));
        Assert.Equal(10, user.Length);
        Assert.Equal("Archer Knight Spearman", string.Join(" ", bot.Select(u => u.name.Replace("(Clone)", "")).Distinct().OrderBy(n => n)));
        Assert.Equal((900f, "Bot"), (bot[1].HP, bot[1].UserName));

        // The countdown holds the AI: nobody moves before "Fight!" and the fade.
        float x = user[0].transform.position.x;
        // Two seconds into the countdown the spawn's AI controller is still disabled, so the first
        // knight has not moved along x.
        TestHost.Do("wait 2");
        Assert.False(GameObject.Find("UserSpawn").GetComponent<AIUnitController>().enabled);
        Assert.Equal(x, user[0].transform.position.x);
        // Six seconds after that wait the countdown object is gone, the knights have advanced
        // toward positive x, and each one has a target.
        TestHost.Do("wait 4");
        Assert.Null(GameObject.Find("Canvas/Timer"));
        Assert.True(user[0].transform.position.x > x);
        Assert.All(user, u => Assert.NotNull(u.Warrior.Target));

        // Allows up to 90 s of battle; the checks that follow search only the log of these waits.
        List<string> log = WaitFor("Canvas/Win", 90);
        Assert.Contains(log, l => l.EndsWith("plays Dead"));
        Assert.True(Units("BotSpawn").All(u => !u.IsAlive));
        Assert.Contains("Ads - Win", log);
        Assert.Contains(log, l => l.StartsWith("[audio] play win"));
        Assert.Contains(log, l => l.Contains("option = \"LevelComplited Mode = CTL Level = 1\""));
        // Winning raises the stored capture level from 1 to 2, which the army panel shows after
        // Next.
        Assert.Equal(2, Conf().CurrentLevelCtl);
        // Twelve more seconds give the game time to remove the dead bot units from their spawn.
        TestHost.Do("wait 12");
        Assert.Empty(Units("BotSpawn"));

        Assert.Contains("[scene] loaded game", TestHost.Do("tap Canvas/Win/Next OnWinPanelClicked", "wait 0.1"));
        Assert.Equal("Level 2", Text("Canvas/army/Level/Label"));
    }

    [Fact]
    public void LoseShowsItsPanelRetryFightsAgainAndRebuildOpensTheArmyPanel()
    {
        // One archer (list entry 3) against the level 1 bot army is expected to lose within 60 s.
        Fight(1, "3", "Grid1/3_3");
        List<string> log = WaitFor("Canvas/Lose", 60);
        Assert.Contains("Ads - Lose", log);
        Assert.Contains(log, l => l.StartsWith("[audio] play lose"));

        // Retry reloads the capture scene with the same single archer, so the chosen army survives
        // the reload.
        log = TestHost.Do("tap Canvas/Lose/Retry OnLosePanelClicked", "wait 0.1");
        Assert.Contains(log, l => l.Contains("option = \"LoseAndAgain Mode = CTL Level = 1\""));
        Assert.Contains("[scene] loaded CaptureTheLand", log);
        Assert.Equal("Archer(Clone)", Units("UserSpawn").Single().name);

        // The log of the second loss is not needed; the panel only has to reappear before Rebuild
        // is tapped.
        WaitFor("Canvas/Lose", 60);
        Assert.Contains("[scene] loaded game", TestHost.Do("tap Canvas/Lose/Rebuild OnLoseRebuildArmy", "wait 0.1"));
        Assert.NotNull(GameObject.Find("Canvas/army"));
    }

    [Fact]
    public void CannonAndCatapultFireProjectilesThatHurtTheOtherSide()
    {
        // Level 6 with units 7 and 8 placed in cells Grid1/3_1 and Grid3/2_1; 600 frames of 0.02 s
        // make 12 s of battle.
        Fight(6, "7", "Grid1/3_1", "8", "Grid3/2_1");
        var shots = new HashSet<string>();
        for (int frame = 0; frame < 600; frame++)
        {
            TestHost.Do("wait 0.02");
            // Projectiles are sampled after every frame, not once at the end. Each sample pairs
            // the clone's name with its owner's UserName, read by Kit.Get from the _owner field.
            shots.UnionWith(EngineHost.AllObjects().Where(o => o.name.EndsWith("(Clone)")).SelectMany(o => o.GetComponents<Weapon>()).Select(w => w.name + " " + ((Unit)Kit.Get(w, "_owner")).UserName));
        }
        Assert.Contains("CannonBall(Clone) User", shots);
        Assert.Contains("Stone(Clone) User", shots);
        // The user has no foot soldiers: a ball takes 1000, a stone 2000.
        Assert.Contains(Units("BotSpawn"), u => u.HP <= u.BasedHP - 1000);
    }

    [Fact]
    public void ClickedUnitIsControlledUntilReleasedThenTheJoystickCameraMovesWithinBounds()
    {
        Fight(1, TenKnights);
        TestHost.Do("click UserSpawn/Knight(Clone)");
        Unit unit = TestHost.Find<PlayerController>("Player").Unit;
        var follow = TestHost.Find<SmoothFollow>("Camera");
        Assert.True(unit.IsUser && follow.enabled && follow.target == unit.transform);
        Assert.NotNull(GameObject.Find("Canvas/UnitControl"));
        Assert.Null(GameObject.Find("Canvas/GlobalControl"));

        Vector3 from = unit.transform.position;
        // One second of full forward input should move the unit about 3 units along z; the range
        // 2.5 to 3.5 brackets that.
        TestHost.Do("axis UnitVertical 1", "wait 1", "axis UnitVertical 0");
        Assert.InRange(unit.transform.position.z - from.z, 2.5f, 3.5f);
        Assert.Contains("[animation] Knight(Clone) plays Attack", TestHost.Do("press A1"));
        // Target locks the attack module onto an enemy; the Target press at the end of the next
        // command list clears the lock again.
        TestHost.Do("press Target");
        Assert.True(unit.AttackModule.Target);
        from = unit.transform.position;
        TestHost.Do("axis UnitVertical 1", "wait 1", "axis UnitVertical 0", "press Target");
        // With a lock held, forward input walks the unit toward its target, which lies along
        // positive x here, not along z.
        Assert.True(unit.transform.position.x - from.x > 2, "walks at its target");
        Assert.False(unit.AttackModule.Target);

        // Releasing hands the unit back to the spawn's AI controller and turns the follow camera
        // off.
        TestHost.Do("tap Canvas/UnitControl/Release OnUnitUnchoised");
        Assert.False(unit.IsUser || follow.enabled);
        Assert.Contains(unit, GameObject.Find("UserSpawn").GetComponent<AIUnitController>().Units);
        Assert.NotNull(GameObject.Find("Canvas/GlobalControl"));

        Transform camera = GameObject.Find("Camera").transform;
        float x = camera.position.x;
        // With no unit held, the movement axes move the camera itself at about 10 units a second:
        // one second gives 9.5 to 10.5.
        TestHost.Do("axis MoveHorizontal 1", "wait 1", "axis MoveHorizontal 0");
        Assert.InRange(camera.position.x - x, 9.5f, 10.5f);
        // Twenty seconds of forward and leftward input run far past the limits, so the camera ends
        // clamped at x -25 and z 25, with its height kept at 2.
        TestHost.Do("axis MoveVertical 1", "axis MoveHorizontal -1", "wait 20", "axis MoveVertical 0", "axis MoveHorizontal 0");
        Assert.Equal((-25f, 2f, 25f), (camera.position.x, camera.position.y, camera.position.z));
        // LookHorizontal turns the camera to about 30 degrees of yaw in one second.
        TestHost.Do("axis LookHorizontal 1", "wait 1", "axis LookHorizontal 0");
        Assert.InRange(camera.eulerAngles.y, 29, 31);
    }

    [Fact]
    public void DuelPutsTheChosenUnitUnderControlAgainstARandomOneAndShowsThePanels()
    {
        // List entry 6 is the hammer unit. The bot's name, without its clone suffix, must match
        // one of the first seven entries of Prefabs.Order.
        Assert.Contains("[scene] loaded Duel", Duel("6"));
        Unit user = Units("UserDuelSpawn").Single(), bot = Units("BotDuelSpawn").Single();
        Assert.Equal("Hammer(Clone)", user.name);
        Assert.Contains(bot.name.Replace("(Clone)", ""), Prefabs.Order.Take(7).Select(w => w.ToString()));
        Assert.Same(user, TestHost.Find<PlayerController>("Player").Unit);
        Assert.NotNull(GameObject.Find("Canvas/UnitControl"));
        Assert.Equal("10000/10000 (100%)", Text("Canvas/UserStats/HPValue"));
        // Enemy stats stay hidden and the target icon shows its untarget sprite until Target is
        // pressed.
        Assert.Null(GameObject.Find("Canvas/EnemyStats"));
        Assert.Equal("untarget", TestHost.Find<Image>("Canvas/TargetIcon").sprite.name);

        TestHost.Do("press Target");
        Assert.Equal("target", TestHost.Find<Image>("Canvas/TargetIcon").sprite.name);
        Assert.Equal("10000/10000 (100%)", Text("Canvas/EnemyStats/HPValue"));

        // Seven seconds of the bot's attacks leave damage numbers on screen, each at least 100.
        TestHost.Do("wait 7");
        Text[] numbers = GameObject.Find("Canvas/DamageTexts").GetComponentsInChildren<Text>();
        Assert.NotEmpty(numbers);
        Assert.All(numbers, n => Assert.True(float.Parse(n.text) >= 100));
        Assert.StartsWith(user.HP + "/10000", Text("Canvas/UserStats/HPValue"));
        // The HP slider works in percent of 10000 here: full HP gives 100, so its value equals HP
        // / 100.
        Assert.Equal(user.HP / 100, TestHost.Find<Slider>("Canvas/UserStats/HP").value);
        Assert.True(user.HP < 10000);

        // The user never attacks, so a loss within 70 s leaves the bot at its full 10000 HP.
        Assert.Contains("Ads - Lose", WaitFor("Canvas/Lose", 70));
        Assert.Equal(10000, bot.HP);
    }

    [Fact]
    public void DuelWonByTheUsersBlowLeadsToTheDuelPanelAndTheTouchCameraStaysInBounds()
    {
        Duel("0");
        Unit bot = Units("BotDuelSpawn").Single(), user = Units("UserDuelSpawn").Single();
        // Facing 330 with the bot in reach at bearing -10, just left of ahead: the blow lands.
        Vector3 botAt = bot.transform.position, userFacing = user.transform.eulerAngles;
        user.transform.eulerAngles = new Vector3(0, 330, 0);
        bot.transform.position = user.transform.position + Quaternion.Euler(0, -10, 0) * Vector3.forward * 2;
        TestHost.Do("press A1");
        Assert.True(bot.HP < 10000);
        // Position and facing are put back, and the bot's HP is cut to 100 so that the next blow
        // that lands kills it.
        bot.transform.position = botAt;
        user.transform.eulerAngles = userFacing;
        bot.HP = 100;
        // The knight's A1 reaches 2.5 and the bot stands 10 away: the user walks at it first.
        TestHost.Do("press Target", "axis UnitVertical 1", "wait 2.7", "axis UnitVertical 0", "press A1", "wait 0.5");
        Assert.False(bot.IsAlive);
        Assert.NotNull(GameObject.Find("Canvas/Win"));

        // With the unit released the camera follows touches: a 100 pixel drag to the right moves
        // it left by more than 1, and a pinch of 200 moves it forward.
        TestHost.Do("tap Canvas/UnitControl/Release OnUnitUnchoised");
        Transform camera = GameObject.Find("Camera").transform;
        Vector3 start = camera.position;
        TestHost.Do("drag 100 0", "pinch 200");
        Assert.True(camera.position.x < start.x - 1, "moves against the drag");
        Assert.True(camera.position.z > start.z, "pinching out moves forward");
        // Twenty more drags push it to the same x limit of -25 that the joystick test reaches.
        TestHost.Do(Enumerable.Repeat("drag 100 0", 20).ToArray());
        Assert.Equal(-25f, camera.position.x);

        // Next after a duel win returns to the menu with the duel panel open, not the army panel.
        Assert.Contains("[scene] loaded game", TestHost.Do("tap Canvas/Win/Next OnWinPanelClicked", "wait 0.1"));
        Assert.NotNull(GameObject.Find("Canvas/duel"));
    }

    [Fact]
    public void MenuBackgroundCameraFollowsAnotherStandingUnitEveryFewSeconds()
    {
        TestHost.Start();
        var follow = TestHost.Find<SmoothFollow>("Camera");
        var seen = new HashSet<Transform>();
        for (int i = 0; i < 8; i++)
        {
            // Each 3.1 s round must find the follow camera on a MenuArmy unit. With SmoothFollow's
            // default distance 10 and height 5, the settled gap is about 11.2, inside 5 to 12.
            TestHost.Do("wait 3.1");
            Assert.Equal("MenuArmy", follow.target.parent.name);
            Assert.InRange(Vector3.Distance(follow.transform.position, follow.target.position), 5, 12);
            seen.Add(follow.target);
        }
        // Over eight rounds (about 25 s) at least two different units must have been followed, and
        // all five menu units stay alive.
        Assert.True(seen.Count > 1);
        Assert.Equal(5, Units("MenuArmy").Count(u => u.IsAlive));
    }
}
