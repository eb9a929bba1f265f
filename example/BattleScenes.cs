// Scenes 2 "CaptureTheLand" and 3 "Duel", built in code as the scene files would hold them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class BattleScenes
{
    /// <summary>
    /// Registered in Program.RegisterScenes as the scene named CaptureTheLand; it builds the
    /// non-duel variant of the shared layout.
    /// </summary>
    public static void BuildCapture()
    {
        Build(false);
    }

    /// <summary>
    /// Registered as the scene named Duel; it builds the same layout with every duel difference
    /// switched on.
    /// </summary>
    public static void BuildDuel()
    {
        Build(true);
    }

    /// <summary>
    /// The duel flag decides every difference between the two modes in one pass: spawner types and
    /// distance, the mode values given to the UI and the battle camera, the player's own stats
    /// panel, the target icons and damage numbers, the camera's start pose, and touch versus
    /// joystick free camera.
    /// </summary>
    private static void Build(bool duel)
    {
        // The prefabs are built first because both spawners receive the same array and, in a duel,
        // the parent of prefabs[0] is where the damage-number template is placed, so that parent
        // must exist.
        Unit[] prefabs = Prefabs.Build();
        Field(new Vector3(64, 4, 50));
        // The spawners sit on the x axis at -side and +side: 10 apart in a duel and 28 apart in
        // capture, both inside the 64-wide field built just above.
        float side = duel ? 5 : 14;
        // The user's spawner stands on the negative x side with the user projector name, and its
        // AIUnitController is also handed to the countdown and the battle camera below.
        AIUnitController user = Spawner(duel ? SpawnerType.UserDuel : SpawnerType.User, -side, prefabs, "projector_user");
        AIUnitController bot = Spawner(duel ? SpawnerType.BotDuel : SpawnerType.Bot, side, prefabs, "projector_bot");

        GameObject canvas = Kit.Ui("Canvas", null, 1920);
        canvas.AddComponent<Canvas>();
        GameUIController ui = canvas.AddComponent<GameUIController>();
        // Spawner adds both AIUnitController and SpawnUnits to one object, so each side's
        // SpawnUnits is fetched from its controller.
        Kit.Set(ui, "_userSpawn", user.GetComponent<SpawnUnits>());
        Kit.Set(ui, "_enemySpawn", bot.GetComponent<SpawnUnits>());
        Kit.Set(ui, "_mode", duel ? ModeType.Duel : ModeType.CTL);
        Kit.Set(ui, "_winSound", Kit.Clip("win"));
        Kit.Set(ui, "_loseSound", Kit.Clip("lose"));

        GameObject timer = Kit.Ui("Timer", canvas);
        TimerPanel countdown = timer.AddComponent<TimerPanel>();
        Kit.Set(countdown, "_battleDelay", 3f);
        Kit.Set(countdown, "_fightDelay", 1f);
        // The countdown receives both AI controllers, user first.
        Kit.Set(countdown, "_aiController", new[] { user, bot });
        Kit.Set(countdown, "_text", Kit.Label("Count", timer, "3"));
        Kit.Set(countdown, "_panel", timer);

        // The win and lose panels are made with false as the last argument, as the menu's hidden
        // panels are, and are only handed to the UI here.
        GameObject win = Kit.Ui("Win", canvas, 600, false);
        Kit.Label("Title", win, "Victory!");
        Kit.Press("Next", win);
        GameObject lose = Kit.Ui("Lose", canvas, 600, false);
        Kit.Label("Title", lose, "Defeat");
        Kit.Press("Retry", lose);
        Kit.Press("Rebuild", lose);
        Kit.Set(ui, "_winPanel", win);
        Kit.Set(ui, "_losePanel", lose);

        // The enemy's panel is in both modes: a controlled unit losing its target hides it.
        Kit.Set(ui, "_enemyStatesPanel", StatsPanel("EnemyStats", canvas, false));
        // Only the duel gets the user's own stats panel (built active), the target icon with its
        // two sprites, and floating damage numbers.
        if (duel)
        {
            Kit.Set(ui, "_statesPanel", StatsPanel("UserStats", canvas, true));
            Kit.Set(ui, "_targetIcon", Kit.Picture("TargetIcon", canvas, Kit.Sprite("untarget")));
            Kit.Set(ui, "_imageUntarget", Kit.Sprite("untarget"));
            Kit.Set(ui, "_imageTarget", Kit.Sprite("target"));
            // The damage-number template is placed under the parent of prefabs[0] rather than the
            // canvas and starts hidden; DamageText receives it as its element with 40 as the pool
            // size.
            GameObject number = Kit.Ui("DamageNumber", prefabs[0].transform.parent.gameObject, 100, false);
            number.AddComponent<Text>();
            number.AddComponent<DamageTextElement>();
            DamageText damage = Kit.Ui("DamageTexts", canvas, 1920).AddComponent<DamageText>();
            Kit.Set(damage, "_damageElement", number.GetComponent<DamageTextElement>());
            Kit.Set(damage, "_poolSize", 40);
            Kit.Set(ui, "_damageText", damage);
        }

        // GlobalControl starts active and UnitControl starts hidden, and the battle camera
        // receives both panels.
        GameObject global = Kit.Ui("GlobalControl", canvas, 1920);
        Kit.Picture("MoveStick", global, Kit.Sprite("joystick"));
        Kit.Picture("LookStick", global, Kit.Sprite("joystick"));
        GameObject control = Kit.Ui("UnitControl", canvas, 1920, false);
        Kit.Picture("UnitStick", control, Kit.Sprite("joystick"));
        // These buttons carry only names; Commands.Tap decides at tap time what they call by
        // searching upwards from the button for a component with the method.
        foreach (string button in new[] { "A1", "A2", "RA", "PU", "Target" })
        {
            Kit.Press(button, control);
        }

        GameObject player = Kit.Obj("Player");
        PlayerController playerController = player.AddComponent<PlayerController>();

        GameObject cameraObject = Kit.Obj("Camera");
        cameraObject.tag = "MainCamera";
        // The duel camera starts nearer and lower, at (0,8,-14), than capture's (0,12,-24); both
        // pitch down 30 degrees.
        cameraObject.transform.position = duel ? new Vector3(0, 8, -14) : new Vector3(0, 12, -24);
        cameraObject.transform.eulerAngles = new Vector3(30, 0, 0);
        cameraObject.AddComponent<Camera>();
        SmoothFollow follow = cameraObject.AddComponent<SmoothFollow>();
        follow.distance = 6;
        follow.height = 3;
        // free is typed as the shared base GlobalCameraController, so the speed and border values
        // below apply to whichever subclass the mode picked.
        GlobalCameraController free;
        if (duel)
        {
            free = cameraObject.AddComponent<TouchCameraController>();
            Kit.Set(free, "_minSense", 5f);
        }
        else
        {
            free = cameraObject.AddComponent<JoysitckCameraController>();
            Kit.Set(free, "_rotationSpeed", 30f);
        }
        Kit.Set(free, "_cameraSpeed", 10f);
        Kit.Set(free, "_maxPosY", 16f);
        // The border values describe a square from -25 to 25 on x and z, inside the 64 by 50
        // field, and 16 is given as the maximum height.
        Kit.Set(free, "_bordPosMinX", -25f);
        Kit.Set(free, "_bordPosMaxX", 25f);
        Kit.Set(free, "_bordPosMinZ", -25f);
        Kit.Set(free, "_bordPosMaxZ", 25f);
        // One SmoothFollow is shared: the player controller receives it, and the battle camera
        // receives it as _camera1 beside the free controller as _camera2.
        Kit.Set(playerController, "_camera", follow);

        BattleCameraController battleCamera = cameraObject.AddComponent<BattleCameraController>();
        Kit.Set(battleCamera, "_globalControlPanel", global);
        Kit.Set(battleCamera, "_unitControlPanel", control);
        Kit.Set(battleCamera, "_camera1", follow);
        Kit.Set(battleCamera, "_camera2", free);
        Kit.Set(battleCamera, "_playerController", playerController);
        // Only the user's AI controller is given to the battle camera.
        Kit.Set(battleCamera, "_aiUnitController", user);
        // This is the same one-bit mask each spawner's AI gets; if Prefabs.UnitLayer were 8, for
        // example, it would be 1 << 8 = 256.
        Kit.Set(battleCamera, "_mask", (LayerMask)(1 << Prefabs.UnitLayer));
        Kit.Set(battleCamera, "_mode", duel ? GameMode.Duel : GameMode.CTL);
        // The canvas is not an ancestor of the camera object, so the Release button is tied to the
        // camera object through a Relay; Commands.Tap, on finding a Relay, starts its upward
        // search from the relay's target instead of the button.
        Relay.On(Kit.Press("Release", control), cameraObject);
    }

    /// <summary>The TargetCapture: a trigger over the whole field, so every unit on it is listed.</summary>
    public static void Field(Vector3 size)
    {
        // The trigger box is centred one unit above the origin, so with the 64x4x50 size from
        // Build it spans x -32..32, y -1..3 and z -25..25.
        GameObject field = Kit.Obj("Field");
        BoxCollider area = field.AddComponent<BoxCollider>();
        area.size = size;
        area.center = new Vector3(0, 1, 0);
        area.isTrigger = true;
        field.AddComponent<TargetCapture>();
    }

    private static AIUnitController Spawner(SpawnerType type, float x, Unit[] prefabs, string projector)
    {
        // The name comes from the enum value, so UserDuel gives UserDuelSpawn, which is the name a
        // command uses to find it.
        GameObject go = Kit.Obj(type + "Spawn");
        go.transform.position = new Vector3(x, 0, 0);
        AIUnitController ai = go.AddComponent<AIUnitController>();
        // Every spawner gets its own empty unit list but the same layer mask and prefab array.
        Kit.Set(ai, "_units", new List<Unit>());
        Kit.Set(ai, "_mask", (LayerMask)(1 << Prefabs.UnitLayer));
        SpawnUnits spawn = go.AddComponent<SpawnUnits>();
        Kit.Set(spawn, "_prefabs", prefabs);
        Kit.Set(spawn, "_type", type);
        // The projector is a new Material that carries only the given name.
        Kit.Set(spawn, "_currentProjector", new Material { name = projector });
        return ai;
    }

    /// <summary>
    /// Builds an HP slider capped at 100 and two labels; active decides whether the panel starts
    /// shown, so the enemy's panel starts hidden and the user's starts shown.
    /// </summary>
    private static UnitPanelStates StatsPanel(string name, GameObject canvas, bool active)
    {
        GameObject panel = Kit.Ui(name, canvas, 400, active);
        UnitPanelStates states = panel.AddComponent<UnitPanelStates>();
        Slider bar = Kit.Ui("HP", panel, 300).AddComponent<Slider>();
        bar.maxValue = 100;
        Kit.Set(states, "_hpBar", bar);
        Kit.Set(states, "_hpValue", Kit.Label("HPValue", panel));
        Kit.Set(states, "_damageValue", Kit.Label("Damage", panel));
        return states;
    }
}
