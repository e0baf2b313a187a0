/*
 * Holds static run state and scene switching; restart and return to menu clear that state first,
 * because statics outlive scene loads.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class LevelController : MonoBehaviour
{
    public static int level = 0;
    public static bool rightLaneDirection = true;
    public static bool leftLaneDirection = false;
    public static bool night = false;

    // Reset all statics in scripts
    public static void StaticReset()
    {
        level = 0;

        TrafficSpawner.numberOfCarsToSpawn = 2;
        TrafficSpawner.carsSpawned = 0;
        TrafficSpawner.obstaclesSpawned = 0;
        TrafficSpawner.collectiblesSpawned = 0;

        GameMenuScript.gameOver = false;
        GameMenuScript.paused = false;
    }

    public static void RestartScene()
    {
        StaticReset();

        int currentSceneIndex = SceneManager.GetActiveScene().buildIndex;
        SceneManager.LoadScene(currentSceneIndex);
    }
    public static void ToMenu()
    {
        StaticReset();

        // Relies on the build order: index 0 here and index 1 in LoadGame.
        int menuScene = 0;
        SceneManager.LoadScene(menuScene);
    }
    /// <summary>
    /// Unlike the other two loaders, this does not call StaticReset.
    /// </summary>
    public static void LoadGame()
    {
        int gameScene = 1;
        SceneManager.LoadScene(gameScene);
    }

    public static void ExitGame()
    {
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }
}
