/*
 * Keeps one static GameData shared across scenes, loads it from a JSON file in the persistent data
 * folder once per run, and pushes its values into the level, wallet, best-score, audio, toggle and
 * language systems on every Start. The Get methods copy a UI control's state back into gameData
 * and apply it right away, and the Load methods go the other way. SaveToJson writes the whole
 * object out on quit and when the main menu starts a game. In a scene where game is false, the
 * scrollers are also filled from the saved values.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class GameDataSaver : MonoBehaviour
{
    /// <summary>
    /// Static so every scene's instance shares one object; ReadJson replaces it only when a save
    /// file exists.
    /// </summary>
    public static GameData gameData = new GameData();
    /// <summary>
    /// Taken inside Application.persistentDataPath, the per-user folder a build can write to,
    /// whatever folder it was started in.
    /// </summary>
    public static string jsonPath = "gameData.json";
    /// <summary>
    /// Stays true across scene loads for the rest of the run, so the file is read only once.
    /// </summary>
    public static bool jsonRead = false;

    // if we're in a game then things need to be read only at the start
    // if we're in the main menu then the scrollers need to be read but nothing else
    [SerializeField] private Scroller TimeOfDay;
    [SerializeField] private Scroller Difficulty;
    [SerializeField] private UpgradeScroller Power;
    [SerializeField] private UpgradeScroller Handling;
    [SerializeField] private UpgradeScroller Braking;
    [SerializeField] private UpgradeScroller Durability;
    [SerializeField] private Slider Volume;
    [SerializeField] private Slider MusicVolume;
    [SerializeField] private VolumeSetter volumeSetter;
    [SerializeField] private CustomToggle SigmaModeToggle;
    [SerializeField] private CustomToggle SecretToggle;
    [SerializeField] private TranslationDictionary translator;
    [SerializeField] private Scroller Language;
    public bool game;

    void Start()
    {
        // Later scenes skip the read and re-apply the in-memory gameData, which can hold changes
        // not yet written to disk.
        if (!jsonRead)
        {
            jsonRead = true;
            ReadJson();

            LoadLevelSettings();
            LoadMoney();
            LoadBest();
            LoadVolumeSettings();
            LoadSigmaMode();
            LoadLanguage();
        }
        else
        {
            LoadLevelSettings();
            LoadMoney();
            LoadBest();
            LoadVolumeSettings();
            LoadSigmaMode();
            LoadLanguage();
        }

        if (!game)
        {
            LoadScrollers();
        }
    }

    void Update()
    {
        
    }

    void OnApplicationQuit()
    {
        SaveToJson();
    }

    public static void SaveToJson()
    {
        // Pretty-printed JSON of the whole object, overwriting any previous file.
        string result = JsonUtility.ToJson(gameData, true);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, jsonPath), result);
    }

    public static void ReadJson()
    {
        string path = Path.Combine(Application.persistentDataPath, jsonPath);
        if (File.Exists(path))
        {
            // With no file, gameData keeps what it had, which on a first run is GameData's
            // defaults.
            gameData = JsonUtility.FromJson<GameData>(File.ReadAllText(path));
        }
    }

    public static void GetMoney()
    {
        gameData.money = Wallet.GetMoney();
    }

    public static void GetBest()
    {
        gameData.bestScore = BestScore.bestScore;
    }

    public void GetDifficulty()
    {
        // Index 0 sets both lane flags true, 1 sets left false and right true, and any other value
        // sets both false; LoadLevelSettings repeats this mapping from saved data.
        gameData.difficulty = Difficulty.current;
        if (gameData.difficulty == 0)
        {
            LevelController.rightLaneDirection = true;
            LevelController.leftLaneDirection = true;
        }
        else if (gameData.difficulty == 1)
        {
            LevelController.leftLaneDirection = false;
            LevelController.rightLaneDirection = true;
        }
        else
        {
            LevelController.leftLaneDirection = false;
            LevelController.rightLaneDirection = false;
        }
    }

    public void GetVolume()
    {
        gameData.volume = Volume.value;
        // Applied through volumeSetter at once, so the change is heard before any reload.
        volumeSetter.SetVolume(Volume.value);
    }

    public void GetMusicVolume()
    {
        gameData.musicVolume = MusicVolume.value;
        volumeSetter.SetMusicVolume(MusicVolume.value);
    }

    public void GetTimeOfDay()
    {
        gameData.timeOfDay = TimeOfDay.current;
        // Only index 0 is day; every other index sets night.
        if (gameData.timeOfDay == 0)
        {
            LevelController.night = false;
        }
        else
        {
            LevelController.night = true;
        }
    }

    public void GetPower()
    {
        gameData.power = Power.current;
        // Both the selected and the bought level are kept; canGame rejects a selection above the
        // bought one.
        gameData.boughtPower = Power.boughtLevel;
    }

    public void GetHandling()
    {
        gameData.handling = Handling.current;
        gameData.boughtHandling = Handling.boughtLevel;
    }

    public void GetBraking()
    {
        gameData.braking = Braking.current;
        gameData.boughtBraking = Braking.boughtLevel;
    }

    public void GetDurability()
    {
        gameData.durability = Durability.current;
        gameData.boughtDurability = Durability.boughtLevel;
    }

    public void GetSigmaMode()
    {
        gameData.sigmaMode = SigmaModeToggle.on;
        // The two toggles mirror each other; SecretToggle is optional and, when present, follows
        // this one.
        SigmaMode.rm = SigmaModeToggle.on;

        if (SecretToggle != null)
        {
            SecretToggle.SetToggle(gameData.sigmaMode);
        }
    }

    public void SGetSigmaMode()
    {
        // Reverse direction of GetSigmaMode, doing nothing when the scene has no SecretToggle.
        if (SecretToggle == null)
        {
            return;
        }

        gameData.sigmaMode = SecretToggle.on;
        SigmaMode.rm = SecretToggle.on;

        SigmaModeToggle.SetToggle(gameData.sigmaMode);
    }

    public void GetLanguage()
    {
        gameData.language = Language.current;
        // The cast names the Language enum, while Language.current reads the scroller field of the
        // same name.
        TranslationDictionary.language = (Language)Language.current;
        translator.TranslateAll();
    }

    public void LoadMoney()
    {
        // Resetting first makes the wallet equal the saved amount rather than adding to it.
        Wallet.ResetMoney();
        Wallet.Add(gameData.money);
    }

    public void LoadBest()
    {
        BestScore.bestScore = gameData.bestScore;
    }

    public void CompleteTutorial()
    {
        gameData.tutorialed = true;
    }

    public void LoadScrollers()
    {
        // LOAD BOUGHT LEVELS FIRST OTHERWISE NOTHING WORKS
        Difficulty.SetScroller(gameData.difficulty);
        TimeOfDay.SetScroller(gameData.timeOfDay);
        // Difficulty and TimeOfDay are plain Scrollers with no bought level; only the four upgrade
        // scrollers get SetBought.
        Power.SetBought(gameData.boughtPower);
        Handling.SetBought(gameData.boughtHandling);
        Braking.SetBought(gameData.boughtBraking);
        Durability.SetBought(gameData.boughtDurability);
        Power.SetScroller(gameData.power);
        Handling.SetScroller(gameData.handling);
        Braking.SetScroller(gameData.braking);
        Durability.SetScroller(gameData.durability);
    }
    public void LoadLevelSettings()
    {
        // Works from saved indices rather than widgets, so gameplay scenes get the right level
        // flags without the scrollers.
        if (gameData.timeOfDay == 0)
        {
            LevelController.night = false;
        }
        else
        {
            LevelController.night = true;
        }
        if (gameData.difficulty == 0)
        {
            LevelController.rightLaneDirection = true;
            LevelController.leftLaneDirection = true;
        }
        else if (gameData.difficulty == 1)
        {
            LevelController.leftLaneDirection = false;
            LevelController.rightLaneDirection = true;
        }
        else
        {
            LevelController.leftLaneDirection = false;
            LevelController.rightLaneDirection = false;
        }
    }

    public void LoadVolumeSettings()
    {
        Volume.value = gameData.volume;
        MusicVolume.value = gameData.musicVolume;

        volumeSetter.SetVolume(gameData.volume);
        volumeSetter.SetMusicVolume(gameData.musicVolume);
    }

    public void LoadSigmaMode()
    {
        SigmaModeToggle.SetToggle(gameData.sigmaMode);
        if (SecretToggle != null)
        {
            SecretToggle.SetToggle(gameData.sigmaMode);
        }
        SigmaMode.rm = gameData.sigmaMode;
    }

    public void LoadLanguage()
    {
        // An index at or past the enum's name count falls back to 0 and is kept; with three
        // languages, a saved 3 becomes 0.
        if (gameData.language >= System.Enum.GetNames(typeof(Language)).Length)
        {
            gameData.language = 0;
        }

        TranslationDictionary.language = (Language)gameData.language;
        translator.TranslateAll();
        Language.texts = System.Enum.GetNames(typeof(Language));
        Language.current = gameData.language;
    }

    public static bool canGame()
    {
        // For example, power 3 with boughtPower 2 returns false; equal levels pass.
        if (gameData.power > gameData.boughtPower) { return false; }
        if (gameData.handling > gameData.boughtHandling) { return false; }
        if (gameData.braking > gameData.boughtBraking) { return false; }
        if (gameData.durability > gameData.boughtDurability) { return false; }
        return true;
    }
}
