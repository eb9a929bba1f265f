using System.Linq; using Xunit; using Xunit.Abstractions; using UnityEngine;
public class DbgTests { ITestOutputHelper o; public DbgTests(ITestOutputHelper o){this.o=o;}
 [Fact] public void D() { TestHost.Start(); UnitElement.ClearList();
   TestHost.Do("tap Canvas OnArmyPanel", "tap Canvas/army/Units/List/0 OnUnitClick", "tap Canvas/army/Grid/Grid1/0_3 OnClicked", "tap Canvas/army/Grid/Grid3/3_3 OnClicked","tap Canvas/army/Grid/Grid1/2_3 OnClicked", "tap Canvas/army/Grid/Grid3/1_3 OnClicked", "tap Canvas/army StartFignt", "wait 1");
   var users = GameObject.Find("UserSpawn").GetComponentsInChildren<Unit>();
   int atk = 0; 
   for (int i = 0; i < 30; i++) { var log = TestHost.Do("wait 1"); atk += log.Count(l => l.StartsWith("[animation]") && !l.Contains("Dead")); }
   o.WriteLine("user hp lost " + users.Sum(u => 1000 - (u ? u.HP : 0)) + " anims " + atk + " " + string.Join(",", GameObject.Find("BotSpawn").GetComponentsInChildren<Unit>().Select(u => u.HP)));
 } }
