/*
 * Three xunit facts, each starting the game through TestHost.Start or BattleTests.Duel and then
 * driving units directly: killing a soldier, firing a catapult's stone along a row of units, and
 * switching the duel player's target while reading the enemy panel's HP text.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules on the units of example/Prefabs.cs: a dead soldier's controller, the catapult's
/// stone (a Weapon), the target change that feeds the duel's enemy panel.
/// </summary>
public class GameplayTests
{
    [Fact]
    public void DeadSoldierStartsNoAttack()
    {
        TestHost.Start();
        Unit knight = TestHost.Find<Unit>("MenuArmy/Knight(Clone)");
        // The damage equals the knight's current HP, so it is dead before its attack is asked for.
        knight.DamageTake(knight.HP, true);
        Assert.False(knight.Warrior.UnitAttackChiin());
    }

    [Fact]
    public void CatapultStoneNeedsATargetAndHitsOneLivingFoePastFriendsAndTheDead()
    {
        TestHost.Start();
        Unit[] prefabs = Prefabs.Build();
        Transform far = Kit.Obj("Far").transform;
        Unit Put(int kind, string side, float x)
        {
            // Every copy stands on the x axis under Far, turned 90 degrees about y, so all units
            // share one line in x.
            Unit unit = Object.Instantiate(prefabs[kind].gameObject, new Vector3(x, 0, 0), Quaternion.Euler(0, 90, 0), far).GetComponent<Unit>();
            unit.UserName = side;
            return unit;
        }
        // In the stone's line from the catapult: a friend, a dead foe, then two foes on one spot.
        Unit catapult = Put(8, "User", 100), friend = Put(2, "User", 104), dead = Put(2, "Bot", 106);
        Unit foe = Put(2, "Bot", 110), other = Put(2, "Bot", 110);
        TestHost.Do("wait 0.02");
        dead.DamageTake(dead.HP, true);
        IWarriorActionIntarface sling = catapult.Warrior;
        // That is 260 frames of 0.02 s (5.2 s) of Execute with no target set, after which the
        // range attack must still refuse.
        for (int i = 0; i < 260; i++)
        {
            sling.Execute(0, 0, 0, 0, false, false);
            TestHost.Do("wait 0.02");
        }
        Assert.False(sling.UnitRangeAttack());

        sling.Target = foe.gameObject;
        Assert.True(sling.UnitRangeAttack());
        TestHost.Do("wait 1");
        Assert.Equal(friend.BasedHP, friend.HP);
        // The foes started at BasedHP, so the two losses together must equal Damage, e.g. Damage
        // 50 and BasedHP 100 give 200 - 50 - 100 = 50 when only one foe is hit.
        Assert.Equal(catapult.Damage, 2 * foe.BasedHP - foe.HP - other.HP);
    }

    [Fact]
    public void TargetChangeMovesTheDuelEnemyPanelOffTheOldTarget()
    {
        BattleTests.Duel("0");
        TestHost.Do("press Target");
        Unit user = TestHost.Find<PlayerController>("Player").Unit, bot = GameObject.Find("BotDuelSpawn").GetComponentInChildren<Unit>();
        Text hp = TestHost.Find<Text>("Canvas/EnemyStats/HPValue");
        user.Warrior.Target = null;
        // With no target the enemy panel is gone from the scene, so the HP change below leaves its
        // text at the earlier 10000 until the target is set again.
        Assert.Null(GameObject.Find("Canvas/EnemyStats"));
        bot.HP = 4000;
        Assert.StartsWith("10000/", hp.text);
        user.Warrior.Target = bot.gameObject;
        Assert.StartsWith("4000/", hp.text);
    }
}
