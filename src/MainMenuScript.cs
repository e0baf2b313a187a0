/*
 * Switches the main menu between two pages, each tied to a camera position, and starts the game
 * from it. mainMenuState is static, so coming back to this scene reopens the page last shown.
 * Start snaps the camera there, while ChangeMenuState hides the current page and Update shows the
 * new one once the camera arrives.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour
{
    private static bool mainMenuState;
    [SerializeField] private AudioSource buttonSound;
    [SerializeField] private CameraMover cameraMover;
    [SerializeField] private GameObject menu1;
    [SerializeField] private GameObject menu2;
    [SerializeField] private GameObject settingsMenu;
    [SerializeField] private GameDataSaver gameDataSaver;

    void Start()
    {
        MenuScript mscript = GetComponent<MenuScript>();
        if (!mainMenuState)
        {
            // The camera position and MenuScript.currentMenu are both set to the page index, so
            // focus starts on that page's default button.
            cameraMover.currentPosition = 0;
            menu1.SetActive(true);
            menu2.SetActive(false);
            mscript.currentMenu = 0;
            mscript.SetButtonDefault();
        }
        else
        {
            cameraMover.currentPosition = 1;
            menu1.SetActive(false);
            menu2.SetActive(true);
            mscript.currentMenu = 1;
            mscript.SetButtonDefault();
        }

        cameraMover.ImmediateMove();
    }

    private bool showingMenu = true;
    void Update()
    {
        // showingMenu is false only between ChangeMenuState and the camera reaching its target;
        // the page is activated once, then the flag blocks repeats.
        if(!showingMenu && cameraMover.inPosition)
        {
            showingMenu = true;
            if (!mainMenuState)
            {
                menu1.SetActive(true);
            }
            else
            {
                menu2.SetActive(true);
            }
        }
    }

    public void LoadGame()
    {
        buttonSound.Play();
        // The game loads only when canGame passes, and gameData is written to disk before the
        // scene change.
        if (!GameDataSaver.canGame()) { return; }
        GameDataSaver.SaveToJson();
        LevelController.LoadGame();
    }

    public void ExitGame()
    {
        buttonSound.Play();
        LevelController.ExitGame();
    }

    public void ChangeMenuState()
    {
        buttonSound.Play();
        mainMenuState = !mainMenuState;
        if (!mainMenuState)
        {
            menu2.SetActive(false);
            cameraMover.currentPosition = 0;
        }
        else
        {
            menu1.SetActive(false);
            cameraMover.currentPosition = 1;
        }
        showingMenu = false;
    }

    public void ShowSettings()
    {
        buttonSound.Play();
        if (!mainMenuState)
        {
            menu1.SetActive(false);
        }
        else
        {
            menu2.SetActive(false);
        }
        settingsMenu.SetActive(true);
    }

    public void UnShowSettings()
    {
        buttonSound.Play();
        settingsMenu.SetActive(false);
        if (!mainMenuState)
        {
            menu1.SetActive(true);
        }
        else
        {
            menu2.SetActive(true);
        }
    }
}
