// The menu's background in scene 0: a few units of one side (no enemy, so they stand and stay), the
// TargetCapture they ask for targets, and the main camera following one of them, then another.
using System.Collections.Generic;
using UnityEngine;

public static class MenuBackground
{
    public static void Build()
    {
        Unit[] prefabs = Prefabs.Build();
        BattleScenes.Field(new Vector3(40, 4, 40));
        GameObject army = Kit.Obj("MenuArmy");
        AIUnitController controller = army.AddComponent<AIUnitController>();
        var units = new List<Unit>();
        // Spearman, Knight, Archer, TwoHanded, Cannon: one of each, in a loose line.
        int[] kinds = { 0, 2, 5, 4, 7 };
        for (int i = 0; i < kinds.Length; i++)
        {
            GameObject unit = Object.Instantiate(prefabs[kinds[i]].gameObject, new Vector3(i * 4 - 8, 0, i % 2 * 3), Quaternion.Euler(0, 90, 0), army.transform);
            unit.GetComponent<Unit>().UserName = "Menu";
            units.Add(unit.GetComponent<Unit>());
        }
        Kit.Set(controller, "_units", units);

        GameObject cameraObject = Kit.Obj("Camera");
        cameraObject.tag = "MainCamera";
        cameraObject.AddComponent<Camera>();
        SmoothFollow follow = cameraObject.AddComponent<SmoothFollow>();
        follow.target = units[0].transform;
        follow.distance = 8;
        follow.height = 3;
        Kit.Set(cameraObject.AddComponent<MainMenuChacngeTarget>(), "_controller", controller);
    }
}
