// Scene 0 "game", the menu, built in code as the scene file would hold it.
using UnityEngine;
using UnityEngine.UI;

public static class MenuScene
{
    /// <summary>
    /// Registered as scene 0, game, which Program loads first: service, ads and analytics objects
    /// come first, then the canvas with all its panels created hidden, then the main panel is shown
    /// and the background is built.
    /// </summary>
    public static void Build()
    {
        GameObject services = Kit.Obj("ServiceManager");
        // The AudioService child receives its menu theme in the same line that adds the component.
        Kit.Set(Kit.Obj("AudioService", services, false).AddComponent<AudioService>(), "_menuTheme", Kit.Clip("menu_theme"));
        Kit.Obj("ConfigurationService", services, false).AddComponent<ConfigurationService>();
        // ServiceManager is added to the parent only after both service children have their
        // components, so both already exist when it wakes; AddComponent on an active object wakes
        // the behaviour at once.
        services.AddComponent<ServiceManager>();
        Kit.Obj("AdsManager").AddComponent<AdsManager>();
        GameObject analytics = Kit.Obj("Analytics");
        analytics.AddComponent<Analytics>();
        // Analytics and its auto-start component share one object.
        analytics.AddComponent<AnalyticsAutoStart>();
        Kit.Obj("BannerShow").AddComponent<BannerShow>();

        GameObject canvas = Kit.Ui("Canvas", null, 1920);
        canvas.AddComponent<Canvas>();
        PanelsController panels = canvas.AddComponent<PanelsController>();
        // Sibling order is what OnPanel and OffPanel count: ErrorControlPanels' "again" turns the
        // lobby (1) off and the main panel (0) on; its "cancel" turns off the level panel (2).
        GameObject main = MainPanel(canvas);
        GameObject lobby = LobbyPanel(canvas);
        // The level panel's three buttons have no controller of their own, so their taps resolve
        // upwards to the canvas, where PanelsController sits.
        GameObject level = Panel("level", canvas);
        Kit.Press("Battle", level);
        Kit.Press("Duel", level);
        Kit.Press("Back", level);
        // The order of these calls is the canvas's child order, which the sibling indexes in the
        // note above depend on.
        GameObject army = ArmyPanel(canvas);
        GameObject config = ConfigPanel(canvas);
        GameObject duel = DuelPanel(canvas);
        GameObject loading = Panel("loading", canvas);
        // The loading panel's controller receives a Progress slider, and its Percent label starts
        // with LoadingPanelUIController.NullSymbol as text.
        Kit.Set(loading.AddComponent<LoadingPanelUIController>(), "_slider", Kit.Ui("Progress", loading).AddComponent<Slider>());
        // GetComponent fetches the controller added inline on the line above.
        Kit.Set(loading.GetComponent<LoadingPanelUIController>(), "_text", Kit.Label("Percent", loading, LoadingPanelUIController.NullSymbol));
        GameObject donate = Panel("donate", canvas);
        Kit.Label("Thanks", donate, "Support the game");
        Kit.Press("Back", donate);

        // Every panel is handed to PanelsController; only main is switched on afterwards, so the
        // menu opens on it.
        Kit.Set(panels, "_mainPanel", main);
        Kit.Set(panels, "_lobbyPanel", lobby);
        Kit.Set(panels, "_levelPanel", level);
        Kit.Set(panels, "_armyPanel", army);
        Kit.Set(panels, "_configPanel", config);
        Kit.Set(panels, "_duelPanel", duel);
        Kit.Set(panels, "_loadingScreen", loading);
        Kit.Set(panels, "_donatePanel", donate);
        Kit.Set(panels, "_onClickSound", Kit.Clip("click"));
        Kit.Set(panels, "_onWrongClickSound", Kit.Clip("wrong_click"));
        main.SetActive(true);

        // The background belongs to the same scene and is built after the UI.
        MenuBackground.Build();
    }

    private static GameObject Panel(string name, GameObject canvas)
    {
        // Each panel is a full-size (1920) child of the canvas and starts hidden.
        return Kit.Ui(name, canvas, 1920, false);
    }

    private static GameObject MainPanel(GameObject canvas)
    {
        GameObject main = Panel("main", canvas);
        main.AddComponent<MainPanelUIController>();
        main.AddComponent<ShareAndRateController>();
        // Play carries a MainMenu behaviour on its own button object, so a tap on Play finds
        // MainMenu's methods before it searches the panel and the canvas.
        Kit.Press("Play", main).gameObject.AddComponent<MainMenu>();
        // These buttons have nothing of their own, so their taps resolve on the main panel's two
        // controllers or, failing that, on the canvas.
        foreach (string name in new[] { "Battle", "Multiplayer", "Settings", "Donate", "Share", "Rate" })
        {
            Kit.Press(name, main);
        }
        return main;
    }

    private static GameObject LobbyPanel(GameObject canvas)
    {
        GameObject lobby = Panel("lobby", canvas);
        LobbyPanelUIController controller = lobby.AddComponent<LobbyPanelUIController>();
        GameObject list = Kit.Ui("ServerList", lobby);
        Kit.Label("Title", list, "Servers");
        GameObject slots = Kit.Ui("Slots", list);
        // There are three fixed server slots, Server0 to Server2, each with a Name label.
        for (int i = 0; i < 3; i++)
        {
            Kit.Label("Name", Kit.Ui("Server" + i, slots));
        }
        foreach (string name in new[] { "Create", "Join", "Refresh", "Back" })
        {
            Kit.Press(name, lobby);
        }
        // The name panel starts hidden; its Ok button is searched from the panel upwards, where
        // LobbyPanelUIController sits on the lobby.
        GameObject namePanel = Kit.Ui("NamePanel", lobby, 400, false);
        // field is the Text label inside NameField, the first Text that the type command reaches
        // when it is given NameField.
        Text field = Kit.Label("Text", Kit.Ui("NameField", namePanel));
        Kit.Press("Ok", namePanel);
        Kit.Set(controller, "_writeNamePanel", namePanel);
        Kit.Set(controller, "_serverNameField", field);

        GameObject errors = Kit.Ui("Errors", lobby);
        // Both error panels start hidden inside Errors, and their Cancel and Again taps resolve
        // upwards to ErrorControlPanels on this object.
        ErrorControlPanels errorPanels = errors.AddComponent<ErrorControlPanels>();
        Kit.Set(errorPanels, "serverBusyPanel", ErrorPanel("ServerBusy", errors, "Server is busy"));
        Kit.Set(errorPanels, "errorPanel", ErrorPanel("Error", errors, "Connection error"));

        // The loader receives the Errors object, the method name showServerBusyPanel and 20 as
        // maxVal; the fill image is sized 400 by 30.
        GameObject loader = Kit.Ui("Loader", lobby);
        BarLoader bar = loader.AddComponent<BarLoader>();
        Kit.Set(bar, "bar", Kit.Picture("Bar", loader, Kit.Sprite("bar_back")));
        Image fill = Kit.Picture("BarLoad", loader, Kit.Sprite("bar_fill"));
        fill.rectTransform.sizeDelta = new Vector2(400, 30);
        Kit.Set(bar, "barLoad", fill);
        Kit.Set(bar, "objectForCall", errors);
        Kit.Set(bar, "method", "showServerBusyPanel");
        Kit.Set(bar, "maxVal", 20f);
        return lobby;
    }

    private static GameObject ErrorPanel(string name, GameObject parent, string message)
    {
        // A hidden 400-wide panel holding the message label followed by the Cancel and Again
        // buttons.
        GameObject panel = Kit.Ui(name, parent, 400, false);
        Kit.Label("Message", panel, message);
        Kit.Press("Cancel", panel);
        Kit.Press("Again", panel);
        return panel;
    }

    /// <summary>
    /// Returns the ArmyGoldSystem, so the grid, the unit buttons, the level bar and the reward
    /// video of one panel all share a single instance.
    /// </summary>
    private static ArmyGoldSystem GoldSystem(GameObject panel)
    {
        GameObject gold = Kit.Ui("Gold", panel);
        Kit.Label("Amount", gold);
        return gold.AddComponent<ArmyGoldSystem>();
    }

    private static StatePanelController StatePanel(GameObject panel)
    {
        // The Stats panel starts hidden.
        GameObject stats = Kit.Ui("Stats", panel, 300, false);
        StatePanelController controller = stats.AddComponent<StatePanelController>();
        // The field names are built from the label names: Damage gives _damagePanel, HP gives
        // _hpPanel and Range gives _rangePanel, each holding that label's GameObject.
        foreach (string name in new[] { "Damage", "HP", "Range" })
        {
            Kit.Set(controller, "_" + name.ToLower() + "Panel", Kit.Label(name, stats).gameObject);
        }
        return controller;
    }

    /// <summary>Unit buttons "0".."count-1" three levels below the panel, each with its image and price.</summary>
    private static void UnitElements(GameObject panel, int count, ArmyGoldSystem gold)
    {
        GameObject list = Kit.Ui("List", Kit.Ui("Units", panel));
        // count must not exceed the rows of UnitPriceFile.UnitPrice, because row i, column 1 picks
        // the sprite: for i = 2, the sprite name is unit_ followed by UnitPrice[2, 1]. The army
        // panel passes the row count, the duel panel a fixed 7.
        for (int i = 0; i < count; i++)
        {
            Image button = Kit.Picture(i.ToString(), list, Kit.Sprite("slot"));
            button.gameObject.AddComponent<Button>();
            // Each slot gets a Button and a UnitElement holding the chosen-slot sprite, then an
            // Image child and a Price child whose GoldElement shares the panel's gold system.
            Kit.Set(button.gameObject.AddComponent<UnitElement>(), "_choosed", Kit.Sprite("slot_chosen"));
            Kit.Picture("Image", button.gameObject, Kit.Sprite("unit_" + UnitPriceFile.UnitPrice[i, 1]));
            GameObject price = Kit.Ui("Price", button.gameObject);
            GoldElement element = price.AddComponent<GoldElement>();
            Kit.Set(element, "_goldSystem", gold);
            Kit.Set(element, "_costText", Kit.Label("Cost", price));
        }
    }

    private static GameObject ArmyPanel(GameObject canvas)
    {
        GameObject army = Panel("army", canvas);
        // Capture army screen; the controller is added inline and fetched again on the next line
        // to receive the battle music.
        Kit.Set(army.AddComponent<ArmyPanelUIController>(), "_type", BattleType.Capture);
        Kit.Set(army.GetComponent<ArmyPanelUIController>(), "_battleMusic", Kit.Clip("battle_theme"));
        ArmyGoldSystem gold = GoldSystem(army);
        StatePanelController stats = StatePanel(army);

        GameObject gridObject = Kit.Ui("Grid", army, 800);
        ArmyGrid grid = gridObject.AddComponent<ArmyGrid>();
        Kit.Set(grid, "_goldSystem", gold);
        Kit.Set(grid, "_cellClosed", Kit.Sprite("cell_closed"));
        Kit.Set(grid, "_statePanelController", stats);
        // Grid holds four sub-grids, Grid0 to Grid3, each with 4 by 4 cells, 64 cells in all. A
        // cell's name is its row, ArmyElement.ElementDivideSymbol, then its column, and the same
        // names repeat in every sub-grid. GameObject.Find with a bare name returns the first
        // active match, so a cell has to be reached by a path through its sub-grid.
        for (int g = 0; g < 4; g++)
        {
            GameObject sub = Kit.Ui("Grid" + g, gridObject, 400);
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    GameObject cell = Kit.Picture(i + ArmyElement.ElementDivideSymbol + j, sub, Kit.Sprite("cell")).gameObject;
                    cell.AddComponent<Button>();
                    cell.AddComponent<ArmyElement>();
                    // Each cell's Unit image has no sprite and starts hidden.
                    Kit.Picture("Unit", cell, null, false);
                }
            }
        }
        UnitElements(army, UnitPriceFile.UnitPrice.GetLength(0), gold);

        GameObject levelBar = Kit.Ui("Level", army);
        LevelSystemUI levels = levelBar.AddComponent<LevelSystemUI>();
        // The level bar shares the grid and the gold system, and its Prev and Next buttons are the
        // Button results of Kit.Press.
        Kit.Set(levels, "_armyGrid", grid);
        Kit.Set(levels, "_goldSystem", gold);
        Kit.Set(levels, "_prev", Kit.Press("Prev", levelBar));
        Kit.Set(levels, "_next", Kit.Press("Next", levelBar));
        Text label = Kit.Label("Label", levelBar);
        Kit.Set(levels, "_levelText", label);

        GameObject reward = Kit.Ui("Reward", army);
        RewardVideo video = reward.AddComponent<RewardVideo>();
        // The reward video gets the level label through its public textLevel field, and gets the
        // Button added to the Reward object itself.
        video.textLevel = label;
        Kit.Set(video, "_button", reward.AddComponent<Button>());
        Kit.Set(video, "_goldSystem", gold);
        // Erase sits on the grid object rather than the army panel, so a tap on it is searched for
        // on Grid's ArmyGrid first.
        Kit.Press("Erase", gridObject);
        Kit.Press("Fight", army);
        Kit.Press("Back", army);
        return army;
    }

    private static GameObject ConfigPanel(GameObject canvas)
    {
        GameObject config = Panel("config", canvas);
        ConfigurationPanelController controller = config.AddComponent<ConfigurationPanelController>();
        Kit.Set(controller, "_musicSlider", Kit.Ui("MusicVolume", config).AddComponent<Slider>());
        Kit.Set(controller, "_soundSlider", Kit.Ui("SoundVolume", config).AddComponent<Slider>());
        foreach (string name in new[] { "Music", "Sound" })
        {
            // The Music and Sound buttons each get an Off label and are stored under _musicButton
            // and _soundButton, names built from the button names.
            Button button = Kit.Press(name, config);
            Kit.Label("Off", button.gameObject, "off");
            Kit.Set(controller, "_" + name.ToLower() + "Button", button);
        }
        Kit.Press("Back", config);
        return config;
    }

    private static GameObject DuelPanel(GameObject canvas)
    {
        // This follows the army panel, but typed Duel with duel music; instead of a grid,
        // DuelUnitChoose on the panel receives the gold system, a hidden Chosen image and its own
        // stats panel.
        GameObject duel = Panel("duel", canvas);
        Kit.Set(duel.AddComponent<ArmyPanelUIController>(), "_type", BattleType.Duel);
        Kit.Set(duel.GetComponent<ArmyPanelUIController>(), "_duelMusic", Kit.Clip("duel_theme"));
        ArmyGoldSystem gold = GoldSystem(duel);
        DuelUnitChoose choose = duel.AddComponent<DuelUnitChoose>();
        Kit.Set(choose, "_goldSystem", gold);
        Kit.Set(choose, "_unitImageObj", Kit.Picture("Chosen", duel, null, false));
        Kit.Set(choose, "_statePanel", StatePanel(duel));
        // The fixed 7 means UnitPriceFile.UnitPrice needs at least 7 rows, or building this panel
        // throws IndexOutOfRangeException.
        UnitElements(duel, 7, gold);
        Kit.Press("Erase", duel);
        Kit.Press("Fight", duel);
        Kit.Press("Back", duel);
        return duel;
    }
}
