// The unit prefabs (in SpawnUnits' _prefabs order) and the cannon ball and catapult stone, built in
// code under an inactive holder, as the prefab files would hold them. Inactive, they never run;
// Instantiate makes the live copies.
using System;
using UnityEngine;
using Warrior = WarriorAnimationDemo.Warrior;

public static class Prefabs
{
    /// <summary>The layer of the units, which the click on a unit casts against.</summary>
    public const int UnitLayer = 8;

    public static readonly Warrior[] Order =
    {
        Warrior.Spearman, Warrior.Swordsman, Warrior.Knight, Warrior.Hammer, Warrior.TwoHanded,
        Warrior.Archer, Warrior.Crossbow, Warrior.Cannon, Warrior.Catapult,
    };

    /// <summary>A new inactive "Prefabs" holder with the nine units; returns them in _prefabs order.</summary>
    public static Unit[] Build()
    {
        GameObject holder = Kit.Obj("Prefabs", (Transform)null, false);
        GameObject ball = Projectile("CannonBall", holder, 6f);
        ball.AddComponent<Ball>();
        GameObject stone = Projectile("Stone", holder, 5f);
        return Array.ConvertAll(Order, kind => UnitPrefab(kind, holder, ball, stone));
    }

    /// <summary>A flying hit: Weapon armed for its whole flight, Rigidbody, trigger sphere.</summary>
    private static GameObject Projectile(string name, GameObject holder, float flight)
    {
        GameObject go = Kit.Obj(name, holder);
        go.AddComponent<Rigidbody>();
        SphereCollider sphere = go.AddComponent<SphereCollider>();
        sphere.radius = 0.4f;
        sphere.isTrigger = true;
        Kit.Set(go.AddComponent<Weapon>(), "_hitWindow", flight);
        return go;
    }

    private static Unit UnitPrefab(Warrior kind, GameObject holder, GameObject ball, GameObject stone)
    {
        GameObject go = Kit.Obj(kind.ToString(), holder);
        go.layer = UnitLayer;
        bool siege = kind == Warrior.Cannon || kind == Warrior.Catapult;
        if (kind == Warrior.Cannon)
        {
            // Cannon aims along child(0).child(0) -> spawn point: the breech behind, the muzzle ahead.
            GameObject barrel = At("Barrel", go, new Vector3(0, 1, 0));
            At("Breech", barrel, new Vector3(0, 0, -1));
            Cannon cannon = go.AddComponent<Cannon>();
            Kit.Set(cannon, "_ballSpawnPoint", At("Muzzle", barrel, new Vector3(0, 0, 1.5f)));
            Kit.Set(cannon, "_ballPrefab", ball);
            Kit.Set(cannon, "_power", 15f);
            Kit.Set(cannon, "_boomClip", Kit.Clip("cannon_boom"));
        }
        else if (kind == Warrior.Catapult)
        {
            var action = new CatapultAction();
            Kit.Set(action, "_stonePrefab", stone);
            Kit.Set(action, "_stoneSpawnPoint", At("Bucket", At("Arm", go, new Vector3(0, 1, 0)), new Vector3(0, 2, 1)));
            Kit.Set(go.AddComponent<Catapult>(), "_catapult", action);
        }
        else
        {
            Kit.Set(go.AddComponent<WarriorController>(), "_warrior", kind);
        }
        go.AddComponent<Animation>();
        go.AddComponent<Rigidbody>();
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = new Vector3(0, 1, 0);
        box.size = siege ? new Vector3(2, 2, 2) : new Vector3(1, 2, 1);

        Unit unit = go.AddComponent<Unit>();
        Kit.Set(unit, "_startPoint", At("StartPoint", go, new Vector3(0, 2.5f, 0)));
        Kit.Set(unit, "_projector", At("Projector", go, new Vector3(0, 3, 0)).AddComponent<Projector>());
        Kit.Set(unit, "_hitAudio", Kit.Clip("hit"));
        Kit.Set(unit, "_deathAudio", Kit.Clip("death"));
        Kit.Set(unit, "_bowSound", Kit.Clip("bow"));
        return unit;
    }

    private static GameObject At(string name, GameObject parent, Vector3 local)
    {
        GameObject go = Kit.Obj(name, parent);
        go.transform.localPosition = local;
        return go;
    }
}
