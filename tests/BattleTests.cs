using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
    [Fact]
    public void Dbg()
    {
        TestHost.Start();
        TestHost.Do("wait 0.5", "tap Canvas OnDuelPanel", "tap Canvas/duel/Units/List/0 OnUnitClick", "tap Canvas/duel StartFignt", "wait 1");
        var user = GameObject.Find("UserDuelSpawn").transform.GetChild(0).GetComponent<Unit>();
        try { user.DamageTake(10, false); } catch (Exception e) { throw new Exception(e.ToString()); }
    }
}
