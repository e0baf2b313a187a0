using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The engine's part: builds the two scenes in code as the scene files would hold them, scene 0 the
/// main menu and scene 1 the game. Sprites are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The translated labels of the scene being built, handed to its TranslationDictionary.
    /// </summary>
    private static List<Translation> translations;

    public static void Register()
    {
        Host.AddScene(0, BuildMenu);
        Host.AddScene(1, BuildGame);
    }

    private static void BuildMenu()
    {
        translations = new List<Translation>();
        CameraMover cameraMover = Make("Camera", null, new Vector3(0f, 1f, -10f)).AddComponent<CameraMover>();
        Transform view1 = Make("View1", null, new Vector3(20f, 1f, -10f)).transform;
        view1.rotation = Quaternion.Euler(0f, 30f, 0f);
        Set(cameraMover, ("cameraPositions", new[] { Make("View0", null, new Vector3(0f, 1f, -10f)).transform, view1 }));

        GameObject menu = Make("Menu", null, new Vector3());
        // MainMenuScript updates before MenuScript, so a page change made by a key waits for the camera.
        MainMenuScript mainMenu = menu.AddComponent<MainMenuScript>();
        MenuScript menuScript = menu.AddComponent<MenuScript>();
        GameDataSaver saver = menu.AddComponent<GameDataSaver>();

        GameObject menu1 = Make("Menu1", null, new Vector3());
        ButtonReference play = Button("Play", menu1, "PLAY|SPIELEN|JOUER", mainMenu.LoadGame);
        ButtonReference garage = Button("Garage", menu1, "GARAGE|GARAGE|GARAGE", mainMenu.ChangeMenuState, menuScript.SwitchMenu1);
        ButtonReference settings = Button("Settings", menu1, "SETTINGS|EINSTELLUNGEN|OPTIONS", mainMenu.ShowSettings, menuScript.SwitchMenu2);
        ButtonReference exit = Button("Exit", menu1, "EXIT|BEENDEN|QUITTER", mainMenu.ExitGame);
        Grid(new[] { play }, new[] { garage }, new[] { settings }, new[] { exit });
        Best(menu1);

        GameObject menu2 = Make("Menu2", null, new Vector3());
        List<ButtonReference[]> rows = new List<ButtonReference[]>();
        string[] upgrades = { "Power", "Handling", "Braking", "Durability" };
        UnityAction[] gets = { saver.GetPower, saver.GetHandling, saver.GetBraking, saver.GetDurability };
        for (int i = 0; i < upgrades.Length; i++)
        {
            UpgradeScroller scroller = Set(Make(upgrades[i], menu2.transform, new Vector3()).AddComponent<UpgradeScroller>(), ("prices", new[] { 0, 1000, 2500, 5000 }));
            Set(saver, (upgrades[i], scroller));
            rows.Add(Row(scroller, "STOCK|LEVEL 1|LEVEL 2|LEVEL 3", gets[i]));
        }
        Scroller difficulty = Make("Difficulty", menu2.transform, new Vector3()).AddComponent<Scroller>();
        rows.Add(Row(difficulty, "EASY|NORMAL|HARD", saver.GetDifficulty));
        Set(difficulty.gameObject.AddComponent<ScrollerColorChanger>(), ("colors", new[] { new Color(0f, 1f, 0f), new Color(1f, 1f, 0f), new Color(1f, 0f, 0f) }));
        Scroller timeOfDay = Make("TimeOfDay", menu2.transform, new Vector3()).AddComponent<Scroller>();
        rows.Add(Row(timeOfDay, "DAY|NIGHT", saver.GetTimeOfDay));
        Set(timeOfDay.gameObject.AddComponent<ScrollerColorChanger>(), ("colors", new[] { new Color(1f, 1f, 0.6f), new Color(0.3f, 0.3f, 0.8f) }));
        rows.Add(new[] { Toggle("Secret", menu2, "SECRET|GEHEIM|SECRET", saver.SGetSigmaMode) });
        ButtonReference back = Button("Back", menu2, "BACK|ZURÜCK|RETOUR", mainMenu.ChangeMenuState, menuScript.SwitchMenu0);
        rows.Add(new[] { back });
        Grid(rows.ToArray());

        menu2.SetActive(false);
        GameObject settingsMenu = Settings(saver, out ButtonReference volume, out ButtonReference settingsBack, mainMenu.UnShowSettings, menuScript.SwitchMenu0);
        Set(saver, ("Difficulty", difficulty), ("TimeOfDay", timeOfDay), ("SecretToggle", menu2.transform.Find("Secret").GetComponent<CustomToggle>()));
        // MenuScript un-highlights the cancel button of the menu a cancel leads to, so each menu
        // that Cancel reaches has one.
        AudioSource buttonSound = Wire(menu, menuScript, saver, new[] { play, rows[0][0], volume }, new[] { exit, back, settingsBack }, new ButtonReference[3]);
        Set(mainMenu, ("buttonSound", buttonSound), ("cameraMover", cameraMover), ("menu1", menu1), ("menu2", menu2), ("settingsMenu", settingsMenu), ("gameDataSaver", saver));
    }

    private static void BuildGame()
    {
        translations = new List<Translation>();
        GameObject car = Host.Prefab(Box(Make("Car", null, new Vector3()), new Vector3(2f, 1.5f, 4f), false));
        car.tag = "Traffic";
        car.AddComponent<TrafficCarMovement>().forwardForce = 1f;
        GameObject[] prefabs = { car, Host.Prefab(Make("Barrier", null, new Vector3())), Host.Prefab(Make("Coin", null, new Vector3())), Host.Prefab(Make("Bench", null, new Vector3())), Host.Prefab(Make("Roadblock", null, new Vector3())) };
        GameObject road = Host.Prefab(Section(prefabs, null));
        GameObject first = Section(prefabs, road);
        Set(Box(Make("SpawnerRP", first.transform, new Vector3(0f, 1f, 5f)), new Vector3(16f, 4f, 10f), true).AddComponent<TrafficSpawnerRP>(), ("carPrefabs", new[] { car }));
        foreach (float x in new[] { -11f, 11f })
        {
            Box(Make(x < 0f ? "WallLeft" : "WallRight", null, new Vector3(x, 1f, 100f)), new Vector3(1f, 4f, 400f), false).tag = "LevelCollider";
        }

        GameObject player = Box(Make("Player", null, new Vector3(2f, 0.5f, 5f)), new Vector3(2f, 1.5f, 4f), false);
        player.tag = "Player";
        PlayerMovement playerMovement = player.AddComponent<PlayerMovement>();
        EngineSound engineSound = Set(player.AddComponent<EngineSound>(), ("engine", player.AddComponent<AudioSource>()));
        Box(Make("Anihilator", player.transform, new Vector3(0f, 0f, -20f)), new Vector3(16f, 4f, 1f), false).AddComponent<TrafficAnihilator>();

        GameObject menu = Make("Menu", null, new Vector3());
        MenuScript menuScript = menu.AddComponent<MenuScript>();
        menuScript.game = true;
        // The saver starts before GameMenuScript, which reads whether the tutorial was done.
        GameDataSaver saver = menu.AddComponent<GameDataSaver>();
        saver.game = true;
        GameMenuScript gameMenu = menu.AddComponent<GameMenuScript>();

        GameObject hud = Make("HUD", null, new Vector3());
        // Pause toggles; the menu in use follows whether the game ended up paused.
        ButtonReference pauseButton = Button("PauseButton", hud, "PAUSE|PAUSE|PAUSE", gameMenu.ToPause, () =>
        {
            if (GameMenuScript.paused)
            {
                menuScript.SwitchMenu1();
                menuScript.SetGameFalse();
            }
            else if (GameMenuScript.tutorialState == 0)
            {
                menuScript.SwitchMenu0();
                menuScript.SetGameTrue();
            }
        });
        Best(hud);

        GameObject pauseMenu = Make("PauseMenu", null, new Vector3());
        ButtonReference resume = Button("Resume", pauseMenu, "RESUME|WEITER|REPRENDRE", gameMenu.ToResume, menuScript.SwitchMenu0, menuScript.SetGameTrue);
        Grid(new[] { resume },
            new[] { Button("Restart", pauseMenu, "RESTART|NEUSTART|RECOMMENCER", gameMenu.ToRestart) },
            new[] { Button("Settings", pauseMenu, "SETTINGS|EINSTELLUNGEN|OPTIONS", gameMenu.ShowSettings, menuScript.SwitchMenu2) },
            new[] { Button("Menu", pauseMenu, "MENU|MENÜ|MENU", gameMenu.ToMenu) });
        pauseMenu.SetActive(false);

        GameObject settingsMenu = Settings(saver, out ButtonReference volume, out ButtonReference settingsBack, gameMenu.UnShowSettings, menuScript.SwitchMenu1);
        GameObject[] tutorials = new GameObject[3];
        ButtonReference[] nexts = new ButtonReference[3];
        for (int i = 0; i < 3; i++)
        {
            tutorials[i] = Make("Tutorial" + (i + 1), null, new Vector3());
            nexts[i] = Button("Next" + (i + 1), tutorials[i], "NEXT|WEITER|SUIVANT", gameMenu.Tutorial);
            tutorials[i].SetActive(false);
        }
        nexts[2].GetComponent<Button>().onClick.AddListener(saver.CompleteTutorial);

        AudioSource buttonSound = Wire(menu, menuScript, saver, new[] { pauseButton, resume, volume, null, nexts[0], nexts[1], nexts[2] },
            new[] { pauseButton, resume, settingsBack, null, null, null, null }, new[] { pauseButton, pauseButton, pauseButton, null, null, null, null });
        Set(gameMenu, ("menuScript", menuScript), ("PauseMenu", pauseMenu), ("settingsMenu", settingsMenu), ("tutorial1", tutorials[0]), ("tutorial2", tutorials[1]), ("tutorial3", tutorials[2]),
            ("pm", playerMovement), ("es", engineSound), ("sound", buttonSound), ("music", menu.transform.Find("Music").GetComponent<AudioSource>()));
    }

    /// <summary>
    /// One road section, 198.5 long: four lanes of spawn points, the triggers and the sidewalk.
    /// </summary>
    private static GameObject Section(GameObject[] prefabs, GameObject road)
    {
        GameObject section = Make("Level0", null, new Vector3());
        float[] lanes = { 2f, 6f, -2f, -6f };
        for (int i = 0; i < lanes.Length; i++)
        {
            Transform markers = Make("LaneMarkers" + (i + 1), section.transform, new Vector3(lanes[i], 0.5f, 0f)).transform;
            for (float z = 40f; z < 198f; z += 40f)
            {
                Make("Point", markers, new Vector3(0f, 0f, z));
            }
        }
        Set(Trigger("Spawner", section, 10f).AddComponent<TrafficSpawner>(), ("carPrefabs", new[] { prefabs[0] }), ("obstaclePrefabs", new[] { prefabs[1] }), ("collectiblePrefabs", new[] { prefabs[2] }));
        Set(Trigger("Infinitor", section, 50f).AddComponent<Infinitor>(), ("roadPosition", Make("NextPosition", section.transform, new Vector3(0f, 0f, 198.5f)).transform), ("road", road ?? section));
        Trigger("ColliderMover", section, 100f).AddComponent<RoadColliderMover>();
        Trigger("Destructor", section, 197f).AddComponent<LevelDestructor>();
        GameObject sidewalk = Make("Sidewalk", section.transform, new Vector3());
        Set(sidewalk.AddComponent<SidewalkObstacleSpawner>(), ("posRight", Make("PosRight", sidewalk.transform, new Vector3(10f, 0f, 60f)).transform),
            ("posLeft", Make("PosLeft", sidewalk.transform, new Vector3(-10f, 0f, 120f)).transform), ("posMiddle", Make("PosMiddle", sidewalk.transform, new Vector3(0f, 0f, 100f)).transform),
            ("SidewalkObstaclePrefabs", new[] { prefabs[3] }), ("LevelObstaclePrefabs", new[] { prefabs[4] }));
        return section;
    }

    /// <summary>
    /// The settings page both scenes share; it hands the saver its volume, language and sigma mode
    /// controls.
    /// </summary>
    private static GameObject Settings(GameDataSaver saver, out ButtonReference volume, out ButtonReference back, params UnityAction[] onBack)
    {
        GameObject page = Make("SettingsMenu", null, new Vector3());
        volume = Slider("Volume", page, "VOLUME|LAUTSTÄRKE|VOLUME", saver.GetVolume);
        ButtonReference musicVolume = Slider("MusicVolume", page, "MUSIC|MUSIK|MUSIQUE", saver.GetMusicVolume);
        Scroller language = Make("Language", page.transform, new Vector3()).AddComponent<Scroller>();
        ButtonReference sigmaMode = Toggle("SigmaMode", page, "SIGMA MODE|SIGMA-MODUS|MODE SIGMA", saver.GetSigmaMode);
        back = Button("SettingsBack", page, "BACK|ZURÜCK|RETOUR", onBack);
        Grid(new[] { volume }, new[] { musicVolume }, Row(language, "", saver.GetLanguage), new[] { sigmaMode }, new[] { back });
        Set(saver, ("Volume", volume.GetComponent<Slider>()), ("MusicVolume", musicVolume.GetComponent<Slider>()), ("Language", language), ("SigmaModeToggle", sigmaMode.GetComponent<CustomToggle>()));
        page.SetActive(false);
        return page;
    }

    /// <summary>
    /// The menu object's own parts: navigation arrays, cursor, sounds, volume and translation.
    /// </summary>
    private static AudioSource Wire(GameObject menu, MenuScript menuScript, GameDataSaver saver, ButtonReference[] defaults, ButtonReference[] cancels, ButtonReference[] pauses)
    {
        AudioSource buttonSound = menu.AddComponent<AudioSource>();
        AudioSource music = Make("Music", menu.transform, new Vector3()).AddComponent<AudioSource>();
        CursorHider cursorHider = Set(menu.AddComponent<CursorHider>(), ("menuScript", menuScript));
        VolumeSetter volumeSetter = Set(menu.AddComponent<VolumeSetter>(), ("music", music));
        TranslationDictionary translator = Set(menu.AddComponent<TranslationDictionary>(), ("translations", translations.ToArray()));
        Set(menuScript, ("cursorHider", cursorHider), ("menuDefaultButtons", defaults), ("cancelButtons", cancels), ("pauseButtons", pauses), ("buttonSound", buttonSound));
        Set(saver, ("volumeSetter", volumeSetter), ("translator", translator));
        return buttonSound;
    }

    /// <summary>
    /// A scroller's text and arrow buttons, and Buy for an upgrade; each also calls its saver handler.
    /// </summary>
    private static ButtonReference[] Row(Scroller scroller, string texts, UnityAction get)
    {
        GameObject page = scroller.transform.parent.gameObject;
        scroller.texts = texts.Split('|');
        scroller.textObj = scroller.gameObject.AddComponent<TextMeshProUGUI>();
        List<ButtonReference> row = new List<ButtonReference>
        {
            Button(scroller.name + "Left", page, "<", scroller.Left, get),
            Button(scroller.name + "Right", page, ">", scroller.Right, get)
        };
        if (scroller is UpgradeScroller upgrade)
        {
            row.Add(Button(scroller.name + "Buy", page, "BUY|KAUFEN|ACHETER", upgrade.Buy, get, GameDataSaver.GetMoney));
        }
        return row.ToArray();
    }

    /// <summary>
    /// Links each button to its neighbours: left and right within a row, up and down to the
    /// nearest column of the rows above and below.
    /// </summary>
    private static void Grid(params ButtonReference[][] rows)
    {
        for (int r = 0; r < rows.Length; r++)
        {
            for (int i = 0; i < rows[r].Length; i++)
            {
                ButtonReference button = rows[r][i];
                button.left = i > 0 ? rows[r][i - 1] : null;
                button.right = i + 1 < rows[r].Length ? rows[r][i + 1] : null;
                button.top = r > 0 ? rows[r - 1][Math.Min(i, rows[r - 1].Length - 1)] : null;
                button.bottom = r + 1 < rows.Length ? rows[r + 1][Math.Min(i, rows[r + 1].Length - 1)] : null;
            }
        }
    }

    private static ButtonReference Button(string name, GameObject page, string label, params UnityAction[] onClick)
    {
        GameObject gameObject = Label(Make(name, page.transform, new Vector3()), label);
        Button button = gameObject.AddComponent<Button>();
        foreach (UnityAction action in onClick)
        {
            button.onClick.AddListener(action);
        }
        return gameObject.AddComponent<ButtonReference>();
    }

    private static ButtonReference Toggle(string name, GameObject page, string label, UnityAction get)
    {
        ButtonReference button = Button(name, page, label);
        CustomToggle toggle = Set(button.gameObject.AddComponent<CustomToggle>(), ("onImage", new Sprite()), ("offImage", new Sprite()), ("button", button.gameObject.AddComponent<Image>()));
        button.GetComponent<Button>().onClick.AddListener(toggle.OnClick);
        button.GetComponent<Button>().onClick.AddListener(get);
        return button;
    }

    private static ButtonReference Slider(string name, GameObject page, string label, UnityAction get)
    {
        GameObject gameObject = Label(Make(name, page.transform, new Vector3()), label);
        gameObject.AddComponent<Slider>().onValueChanged.AddListener(value => get());
        return gameObject.AddComponent<SliderReference>();
    }

    private static void Best(GameObject page)
    {
        GameObject best = Make("Best", page.transform, new Vector3());
        Set(best.AddComponent<BestScore>(), ("bestScoreText", best.AddComponent<TextMeshProUGUI>()));
    }

    /// <summary>
    /// A text; one with a string for each language is translated.
    /// </summary>
    private static GameObject Label(GameObject gameObject, string label)
    {
        string[] strings = label.Split('|');
        TextMeshProUGUI text = gameObject.AddComponent<TextMeshProUGUI>();
        text.text = strings[0];
        if (strings.Length == Enum.GetNames(typeof(Language)).Length)
        {
            translations.Add(new Translation { text = text, strings = strings });
        }
        return gameObject;
    }

    private static GameObject Trigger(string name, GameObject section, float z)
    {
        return Box(Make(name, section.transform, new Vector3(0f, 1f, z)), new Vector3(16f, 4f, 2f), true);
    }

    private static GameObject Box(GameObject gameObject, Vector3 size, bool isTrigger)
    {
        BoxCollider box = gameObject.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = isTrigger;
        return gameObject;
    }

    private static GameObject Make(string name, Transform parent, Vector3 localPosition)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        gameObject.transform.localPosition = localPosition;
        return gameObject;
    }

    /// <summary>
    /// Sets serialized fields as the scene file would.
    /// </summary>
    private static T Set<T>(T target, params (string, object)[] fields)
    {
        foreach ((string field, object value) in fields)
        {
            Host.Set(target, field, value);
        }
        return target;
    }
}
