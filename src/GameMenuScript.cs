/*
 * Drives the in-game pause menu, its settings panel and a three-page tutorial, freezing play with
 * Time.timeScale 0 and muting the player, engine and music while either is shown. The static flags
 * are reset in Start because statics outlive a scene reload. A player whose gameData is not marked
 * tutorialed gets the tutorial straight away.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMenuScript : MonoBehaviour
{
    [SerializeField] private MenuScript menuScript;
    [SerializeField] private GameObject PauseMenu;
    [SerializeField] private GameObject settingsMenu;
    [SerializeField] private GameObject tutorial1;
    [SerializeField] private GameObject tutorial2;
    [SerializeField] private GameObject tutorial3;
    [SerializeField] private PlayerMovement pm;
    [SerializeField] private EngineSound es;
    [SerializeField] private AudioSource sound;
    [SerializeField] private AudioSource music;
    public static bool paused;
    public static bool settings;

    public static int tutorialState;

    public static bool gameOver;

    void Start()
    {
        paused = false;
        settings = false;
        tutorialState = 0;
        gameOver = false;

        if (!GameDataSaver.gameData.tutorialed)
        {
            Tutorial();
        }
    }

    void Update()
    {
    }

    public void ToPause()
    {
        sound.Play();
        // The click sound plays first, but pausing is ignored while a tutorial page is up, because
        // tutorialState is nonzero then.
        if (tutorialState != 0) { return; }

        // With settings open, one press closes settings and resumes play rather than going back to
        // the pause page.
        if (settings)
        {
            UnShowSettings();
            ToResume();
            return;
        }

        if (paused)
        {
            ToResume();
        }
        else
        {
            paused = true;
            Silence();
            PauseMenu.SetActive(true);
            Time.timeScale = 0f;
        }
    }

    public void ToResume()
    {
        sound.Play();
        paused = false;
        UnSilence();
        PauseMenu.SetActive(false);
        Time.timeScale = 1f;
    }

    public void ToRestart()
    {
        sound.Play();
        // timeScale is global and survives scene loads, so it is reset before leaving or the next
        // scene would start frozen.
        Time.timeScale = 1f;
        LevelController.RestartScene();
    }

    public void ToMenu()
    {
        sound.Play();
        Time.timeScale = 1f;
        LevelController.ToMenu();
    }

    public void ShowSettings()
    {
        sound.Play();
        settings = true;
        PauseMenu.SetActive(false);
        settingsMenu.SetActive(true);
    }

    public void UnShowSettings()
    {
        sound.Play();
        settings = false;
        PauseMenu.SetActive(true);
        settingsMenu.SetActive(false);
    }

    public void Tutorial()
    {
        sound.Play();
        // Each call advances one page: 0 opens page one, freezes and silences; 1 and 2 swap pages;
        // 3 closes the last page, marks the tutorial done and resumes. Menu indices 4, 5, 6 and 0
        // pick MenuScript's default button for each step.
        if (tutorialState == 0)
        {
            menuScript.SwitchMenu(4);
            settings = false;
            settingsMenu.SetActive(false);
            tutorialState++;
            Time.timeScale = 0f;
            Silence();
            tutorial1.SetActive(true);
        }
        else if (tutorialState == 1)
        {
            menuScript.SwitchMenu(5);
            tutorialState++;
            tutorial1.SetActive(false);
            tutorial2.SetActive(true);
        }
        else if (tutorialState == 2)
        {
            menuScript.SwitchMenu(6);
            tutorialState++;
            tutorial2.SetActive(false);
            tutorial3.SetActive(true);
        }
        else if (tutorialState == 3)
        {
            menuScript.SwitchMenu(0);
            tutorialState = 0;
            tutorial3.SetActive(false);
            // Set only in memory; it reaches disk with the next SaveToJson.
            GameDataSaver.gameData.tutorialed = true;
            ToResume();
        }
    }

    private void Silence()
    {
        pm.pauseSound = true;
        es.pause = true;
        es.PauseSound();
        music.Pause();
    }

    private void UnSilence()
    {
        pm.pauseSound = false;
        es.pause = false;
        music.Play();
    }
}
