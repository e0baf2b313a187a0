using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The start: plays the engine's part. It loads the main menu, reads one command a line from
/// standard input and prints the state after each; the end of input closes the game like its window.
/// </summary>
public static class Program
{
    private const float Frame = 1f / 60f;
    private static readonly string[] pages = { "Menu1", "Menu2", "SettingsMenu", "HUD", "PauseMenu", "Tutorial1", "Tutorial2", "Tutorial3" };

    public static void Main()
    {
        Scenes.Register();
        Host.Load(0);
        Host.Step(Frame);
        Console.WriteLine(State());
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine(Run(line));
        }
        if (!Host.quit)
        {
            Application.Quit();
            Host.Step(Frame);
        }
    }

    /// <summary>
    /// Runs one command and returns what it prints.
    /// </summary>
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return State();
        }
        GameObject first = Host.objects.FirstOrDefault();
        try
        {
            switch (words[0])
            {
                case "up":
                case "down":
                    Axis("VerticalMenu", words[0] == "up" ? -1f : 1f);
                    break;
                case "left":
                case "right":
                    Axis("HorizontalMenu", words[0] == "left" ? -1f : 1f);
                    break;
                case "submit":
                case "cancel":
                case "pause":
                    string button = char.ToUpper(words[0][0]) + words[0].Substring(1);
                    Host.Press(button);
                    Host.Step(Frame);
                    Host.Release(button);
                    Host.Step(Frame);
                    break;
                case "mouse":
                    Host.SetAxis("Mouse X", 1f);
                    Host.Step(Frame);
                    Host.SetAxis("Mouse X", 0f);
                    break;
                case "click":
                    Button clicked = Shown<Button>(words[1]);
                    if (clicked == null)
                    {
                        return "no button shown named " + words[1];
                    }
                    clicked.onClick.Invoke();
                    Host.Step(Frame);
                    break;
                case "slide":
                    Slider slider = Shown<Slider>(words[1]);
                    if (slider == null)
                    {
                        return "no slider shown named " + words[1];
                    }
                    slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
                    Host.Step(Frame);
                    break;
                case "wait":
                    Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "drive":
                    Drive(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "show":
                    return Show() + State();
                default:
                    return "unknown command " + words[0];
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            return "missing or bad value: " + line;
        }
        if (Host.objects.FirstOrDefault() != first)
        {
            // A scene was loaded: one frame more, so its scripts have started.
            Host.Step(Frame);
        }
        return State();
    }

    /// <summary>
    /// Holds a menu axis for one frame, then lets go.
    /// </summary>
    private static void Axis(string axis, float value)
    {
        Host.SetAxis(axis, value);
        Host.Step(Frame);
        Host.SetAxis(axis, 0f);
        Host.Step(Frame);
    }

    /// <summary>
    /// Moves the Player forward at 30 units a second of game time, as the driving code would.
    /// </summary>
    private static void Drive(float units)
    {
        for (int i = 0; i < Math.Round(units / 30f / Frame); i++)
        {
            Host.Step(Frame);
            GameObject player = Host.objects.Find(o => o.CompareTag("Player"));
            if (player == null)
            {
                return;
            }
            player.transform.position = player.transform.position + Vector3.forward * (30f * Time.deltaTime);
        }
    }

    private static T Shown<T>(string name)
    {
        return Host.objects.Where(o => o.name == name && o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    /// <summary>
    /// Each shown text, with its slider's value or toggle's state, one a line.
    /// </summary>
    private static string Show()
    {
        string shown = "";
        foreach (GameObject o in Host.objects.Where(o => o.activeInHierarchy && o.GetComponent<TextMeshProUGUI>() != null))
        {
            Slider slider = o.GetComponent<Slider>();
            CustomToggle toggle = o.GetComponent<CustomToggle>();
            shown += o.name + ": " + o.GetComponent<TextMeshProUGUI>().text + (slider == null ? "" : " " + slider.value.ToString("0.00", CultureInfo.InvariantCulture))
                + (toggle == null ? "" : toggle.on ? " [on]" : " [off]") + "\n";
        }
        return shown;
    }

    public static string State()
    {
        MenuScript menu = Host.objects.Select(o => o.GetComponent<MenuScript>()).FirstOrDefault(c => c != null);
        CameraMover camera = Host.objects.Select(o => o.GetComponent<CameraMover>()).FirstOrDefault(c => c != null);
        return "scene " + SceneManager.GetActiveScene().buildIndex
            + " | pages " + string.Join(",", pages.Where(p => Shown<Transform>(p) != null))
            + " | focus " + (menu == null || menu.currentButton == null ? "-" : menu.currentButton.name)
            + " | camera " + (camera == null ? "-" : camera.currentPosition.ToString())
            + " | cursor " + (Cursor.visible ? "visible" : "hidden") + "," + Cursor.lockState
            + " | timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture)
            + " | level " + LevelController.level
            + " | sections " + Host.objects.Count(o => o.transform.parent == null && o.name.StartsWith("Level"))
            + " | cars " + TrafficSpawner.carsSpawned + " obstacles " + TrafficSpawner.obstaclesSpawned + " collectibles " + TrafficSpawner.collectiblesSpawned
            + " | money " + Wallet.GetMoney()
            + " | best " + BestScore.bestScore;
    }
}
