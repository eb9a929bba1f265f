using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules of issue 3: attacks of the foot soldier's controller, Weapon hits, target-change
    /// notice, catapult shots. Objects are put together as a unit prefab holds them.
    /// </summary>
    public class GameplayTests
    {
        /// <summary>Stands where Unit would, to see what the controller reports.</summary>
        public class TargetRecorder : MonoBehaviour, IOnTargetChanged
        {
            public readonly List<(Unit, Unit)> Calls = new List<(Unit, Unit)>();
            public void OnTargetChanged(Unit oldTarget, Unit newTarget) { Calls.Add((oldTarget, newTarget)); }
        }

        private static T Set<T>(T target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
            return target;
        }

        private static Unit MakeUnit<TWarrior>(string side, Vector3 position) where TWarrior : Component
        {
            var go = new GameObject(side);
            go.transform.position = position;
            go.AddComponent<Rigidbody>();
            go.AddComponent<SphereCollider>().radius = 0.5f;
            go.AddComponent<TWarrior>();
            var unit = go.AddComponent<Unit>();
            Set(unit, "_userName", side);
            Set(unit, "_hp", 100f);
            Set(unit, "_damage", 40f);
            return Set(unit, "_isSilenced", true);
        }

        private static Unit Soldier(string side, float x)
        {
            return MakeUnit<WarriorController>(side, new Vector3(x, 0, 0));
        }

        [Fact]
        public void AttackIsRefusedWhileOneIsUnderWay()
        {
            EngineHost.Reset();
            var warrior = Set(Soldier("User", 0).GetComponent<WarriorController>(), "_attackTime", 1f);
            EngineHost.Step();

            Assert.True(warrior.UnitAttackChiin());
            Assert.False(warrior.UnitMoveAttack());
            Assert.False(warrior.UnitSpecialAttack());
            EngineHost.Run(1.1f);
            Assert.True(warrior.UnitRangeAttack());
        }

        [Fact]
        public void AttackIsRefusedAfterDeath()
        {
            EngineHost.Reset();
            var unit = Soldier("User", 0);
            var warrior = unit.GetComponent<WarriorController>();
            EngineHost.Step();

            unit.DamageTake(1000, true);
            EngineHost.Run(2);

            Assert.False(unit.IsAlive);
            Assert.False(warrior.UnitAttackChiin());
            Assert.False(warrior.UnitSpecialAttack());
        }

        [Fact]
        public void WeaponHitsOncePerAttackAndNeverItsOwnSide()
        {
            EngineHost.Reset();
            var owner = Soldier("User", 0);
            var friend = Soldier("User", -0.8f);
            var foe = Soldier("Bot", 0.8f);
            var blade = new GameObject("blade");
            blade.transform.SetParent(owner.transform, false);
            var trigger = blade.AddComponent<SphereCollider>();
            trigger.radius = 1;
            trigger.isTrigger = true;
            var weapon = blade.AddComponent<Weapon>();
            Set(owner, "_weapon", weapon);
            EngineHost.Step();

            weapon.NewAttack(3, 30);
            EngineHost.Run(1);
            Assert.Equal(70f, foe.HP);
            Assert.Equal(100f, friend.HP);
            Assert.Equal(100f, owner.HP);

            weapon.NewAttack(3, 30);
            EngineHost.Run(1);
            Assert.Equal(40f, foe.HP);
        }

        [Fact]
        public void TargetChangeReachesOnTargetChangedWithOldAndNewUnits()
        {
            EngineHost.Reset();
            var me = new GameObject("me");
            var warrior = me.AddComponent<WarriorController>();
            var recorder = me.AddComponent<TargetRecorder>();
            var a = Soldier("Bot", 5);
            var b = Soldier("Bot", 8);

            warrior.Target = a.gameObject;
            warrior.Target = a.gameObject;
            warrior.Target = b.gameObject;
            warrior.Target = null;

            Assert.Equal(new (Unit, Unit)[] { (null, a), (a, b), (b, null) }, recorder.Calls);
        }

        [Fact]
        public void CatapultFiresOnlyWhenReloadedAndTargeting()
        {
            EngineHost.Reset();
            var holder = new GameObject("prefabs");
            holder.SetActive(false);
            var stone = new GameObject("stone");
            stone.transform.SetParent(holder.transform, false);
            stone.AddComponent<Rigidbody>();
            var trigger = stone.AddComponent<SphereCollider>();
            trigger.radius = 0.5f;
            trigger.isTrigger = true;
            Set(stone.AddComponent<Weapon>(), "_hitWindow", 3f);

            var unit = MakeUnit<Catapult>("User", Vector3.zero);
            var catapult = unit.GetComponent<Catapult>();
            var action = Set(Set(new CatapultAction(), "_stonePrefab", stone), "_reloadTime", 1f);
            Set(catapult, "_catapult", action);
            var foe = Soldier("Bot", 10);
            EngineHost.Step();

            Assert.False(catapult.UnitRangeAttack());
            for (int i = 0; i < 60; i++)
            {
                catapult.Execute(0, 0, 0, 0, false, false);
                EngineHost.Step();
            }
            Assert.False(catapult.UnitRangeAttack());

            catapult.Target = foe.gameObject;
            Assert.True(catapult.UnitRangeAttack());
            Assert.False(catapult.UnitRangeAttack());
            EngineHost.Run(1);

            Assert.Equal(60f, foe.HP);
            Assert.Equal(2, EngineHost.AllObjects().Count(o => o.GetComponent<Weapon>() != null));
        }
    }
}
