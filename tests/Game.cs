using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the program does, from a save file written for the test.
/// </summary>
public static class Game
{
    public static void Load(int scene, Action<GameData> save = null)
    {
        GameData data = new GameData { tutorialed = true };
        save?.Invoke(data);
        // A folder of its own stands for the player's data folder; the working folder is another.
        Application.persistentDataPath = Directory.CreateTempSubdirectory("gameData").FullName;
        File.WriteAllText(Path.Combine(Application.persistentDataPath, GameDataSaver.jsonPath), JsonUtility.ToJson(data, true));
        GameDataSaver.gameData = new GameData();
        GameDataSaver.jsonRead = false;
        LevelController.StaticReset();
        Time.timeScale = 1f;
        UnityEngine.Random.InitState(7);
        typeof(MainMenuScript).GetField("mainMenuState", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Scenes.Register();
        Host.Load(scene);
        Host.Step(1f / 60f);
    }

    /// <summary>
    /// Runs commands of the start, one a line.
    /// </summary>
    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            string printed = Program.Run(command);
            // Anything but a state line means the command did not run, e.g. its button was hidden.
            Assert.StartsWith("scene", printed);
        }
    }

    public static bool Shown(string name)
    {
        return Host.objects.Any(o => o.name == name && o.activeInHierarchy);
    }

    public static void MovePlayer(float x, float z)
    {
        Find<Transform>("Player").position = new Vector3(x, 0.5f, z);
        Host.Step(1f / 60f);
    }

    public static T Find<T>(string name)
    {
        return Host.objects.First(o => o.name == name).GetComponent<T>();
    }

    public static string Focus()
    {
        return Find<MenuScript>("Menu").currentButton.name;
    }

    public static List<GameObject> Named(string prefix)
    {
        return Host.objects.Where(o => o.name.StartsWith(prefix)).ToList();
    }

    public static GameData Saved()
    {
        return JsonUtility.FromJson<GameData>(File.ReadAllText(Path.Combine(Application.persistentDataPath, GameDataSaver.jsonPath)));
    }
}
