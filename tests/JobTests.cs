/*
 * Each test starts a scene through Game.Load with a save file edited by its lambda, drives it with
 * Game.Run commands or Host steps, and checks the objects, static fields and rewritten save that
 * remain. Game.Load resets the save, LevelController statics, time scale and random seed first, so
 * every test begins from the same point. The assembly disables parallel test runs, which these
 * tests need because they share static fields such as GameDataSaver.gameData and
 * Application.persistentDataPath. Scene 0 holds the menus and garage and scene 1 the road; a test
 * that calls Game.Load twice starts over in between.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each job, through the scenes the start builds, its frames and its commands.
/// </summary>
public class JobTests
{
    [Fact]
    public void SaveFileIsReadAppliedCopiedBackAndWrittenOnQuit()
    {
        // These values reach the game only through the file Game.Load writes, so the next asserts
        // check that the save is read at start and applied to the wallet, the volume slider, the
        // label language and the toggle.
        Game.Load(0, d => { d.money = 500; d.volume = 0.3f; d.language = 1; d.sigmaMode = true; });
        Assert.Equal(500, Wallet.GetMoney());
        Assert.Equal(0.3f, Game.Find<Slider>("Volume").value);
        Assert.Equal("SPIELEN", Game.Find<TextMeshProUGUI>("Play").text);
        Assert.True(Game.Find<CustomToggle>("Secret").on);

        Game.Run("click Settings", "slide MusicVolume 0.4", "click SettingsBack");
        Assert.Equal(0.4f, GameDataSaver.gameData.musicVolume);
        // The file is read only after the quit and one further frame; money must still be 500
        // there, so fields the test never touched are written back along with the changed music
        // volume.
        Application.Quit();
        Host.Step(1f / 60f);
        Assert.Equal(0.4f, Game.Saved().musicVolume);
        Assert.Equal(500, Game.Saved().money);
    }

    [Fact]
    public void GarageShowsOnceTheCameraArrivesAndIsRememberedOnReload()
    {
        Game.Load(0);
        Game.Run("click Garage");
        // Clicking Garage hides both menus at once and sets the camera's target to position 1;
        // Menu2 appears only after a second of waiting, once the camera has arrived.
        Assert.False(Game.Shown("Menu1") || Game.Shown("Menu2"));
        Assert.Equal(1, Game.Find<CameraMover>("Camera").currentPosition);
        Game.Run("wait 1");
        Assert.True(Game.Shown("Menu2"));

        // Host.Load reloads scene 0 without Game.Load's resets or a new save file, and the garage
        // must be shown straight away, with Menu1 hidden.
        Host.Load(0);
        Host.Step(1f / 60f);
        Assert.True(Game.Shown("Menu2"));
        Assert.False(Game.Shown("Menu1"));
    }

    [Fact]
    public void SettingsPageOpensAndCloses()
    {
        Game.Load(0);
        Game.Run("click Settings");
        Assert.True(Game.Shown("SettingsMenu"));
        Assert.False(Game.Shown("Menu1"));
        Game.Run("click SettingsBack");
        Assert.True(Game.Shown("Menu1"));
        Assert.False(Game.Shown("SettingsMenu"));
    }

    [Fact]
    public void PlayIsRefusedUntilTheChosenLevelIsBoughtAndExitQuits()
    {
        // With power 1 chosen, Play is expected to leave the build index at 0.
        Game.Load(0, d => d.power = 1);
        Game.Run("click Play");
        Assert.Equal(0, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);

        // PowerLeft steps the chosen power from 1 to 0; after returning to the menu, Play loads
        // scene 1, and by then the file already holds power 0.
        Game.Run("click Garage", "wait 1", "click PowerLeft", "click Back", "wait 1", "click Play");
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(0, Game.Saved().power);

        Game.Load(0);
        // A fresh Game.Load returns to the menu before Exit, whose quit shows up in Host.quit.
        Game.Run("click Exit");
        Assert.True(Host.quit);
    }

    [Fact]
    public void KeysMoveTheFocusPressButtonsAndStepSliders()
    {
        Game.Load(0);
        // The first down moves focus to Garage and the second to Settings, the order the held-key
        // rule test also walks.
        Game.Run("down", "down");
        Assert.Equal("Settings", Game.Focus());
        Game.Run("submit");
        Assert.True(Game.Shown("SettingsMenu"));
        // On the settings page focus rests on Volume, so left steps that slider from 1 to 0.95, a
        // step of 0.05, and gameData follows; the 4 is the decimal precision of the comparison.
        Game.Run("left");
        Assert.Equal(0.95f, Game.Find<Slider>("Volume").value, 4);
        Assert.Equal(0.95f, GameDataSaver.gameData.volume, 4);
        Game.Run("cancel");
        Assert.True(Game.Shown("Menu1"));

        // The pause command is checked in the road scene, where GameMenuScript handles it.
        Game.Load(1);
        Game.Run("pause");
        Assert.True(GameMenuScript.paused);
    }

    [Fact]
    public void CursorHidesAfterASecondAndShowsOnMovement()
    {
        Game.Load(0);
        // The mouse command counts as movement, so the cursor shows unlocked; 1.1 seconds without
        // movement passes the one-second limit and it hides and locks.
        Game.Run("mouse");
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Game.Run("wait 1.1");
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void PauseSilencesAndResumesThenRestartAndMenuLeave()
    {
        Game.Load(1);
        AudioSource music = Game.Find<AudioSource>("Music");
        // The 0.1 second wait lets time run at scale 1 before the pause, which then must stop both
        // the music and the player's sound, not only freeze time.
        Game.Run("wait 0.1", "pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Game.Shown("PauseMenu"));
        Assert.False(music.isPlaying || Game.Find<AudioSource>("Player").isPlaying);
        Assert.True(Game.Find<PlayerMovement>("Player").pauseSound);

        // Settings opened from the pause menu leads back to it on SettingsBack, and Resume
        // restores time scale 1 and restarts the music.
        Game.Run("click Settings");
        Assert.True(Game.Shown("SettingsMenu"));
        Game.Run("click SettingsBack", "click Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(music.isPlaying);

        // Restart reloads scene 1 with the player back at z 5 and the paused flag cleared; Menu,
        // though clicked while paused, returns to scene 0 with time running again.
        Game.Run("drive 60", "pause", "click Restart");
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(5f, Game.Find<Transform>("Player").position.z);
        Assert.False(GameMenuScript.paused);
        Game.Run("pause", "click Menu");
        Assert.Equal(0, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TutorialTurnsThreePagesThenMarksTheSaveAndResumes()
    {
        // Only this test clears tutorialed, which Game.Load otherwise sets, so the tutorial opens
        // on entry with time stopped.
        Game.Load(1, d => d.tutorialed = false);
        Assert.True(Game.Shown("Tutorial1"));
        Assert.Equal(0f, Time.timeScale);
        Game.Run("click Next1");
        Assert.True(Game.Shown("Tutorial2"));
        // Two submits pass Tutorial2 and Tutorial3, the last closing the tutorial; the flag is set
        // in memory, time resumes and focus moves to the pause button.
        Game.Run("submit", "submit");
        Assert.False(Game.Shown("Tutorial3"));
        Assert.True(GameDataSaver.gameData.tutorialed);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("PauseButton", Game.Focus());
    }

    [Fact]
    public void RoadSpawnsSectionsAheadRemovesThoseBehindAndMovesTheWalls()
    {
        Game.Load(1);
        // At z 100 the level is 1, the new section Level1 sits at 198.5 and the walls 100 beyond
        // it at 298.5.
        Game.Run("drive 100");
        Assert.Equal(1, LevelController.level);
        Assert.Equal(198.5f, Game.Find<Transform>("Level1").position.z);
        Assert.Equal(298.5f, Game.Find<Transform>("WallLeft").position.z);
        // At z 110 the first section is gone and exactly one Level1 exists, so removal does not
        // duplicate the section ahead.
        Game.Run("drive 110");
        Assert.Empty(Game.Named("Level0"));
        Assert.Single(Game.Named("Level1"));
    }

    [Fact]
    public void SectionSpawnsTrafficOnEntryAndTopsUpOncomingLanes()
    {
        // The count is read after load so only spawns from driving and waiting are measured:
        // entering at z 10 adds two cars and one obstacle, and 10.1 seconds later the oncoming
        // lanes get two more.
        Game.Load(1, d => d.difficulty = 2);
        int before = TrafficSpawner.carsSpawned;
        Game.Run("drive 10");
        Assert.Equal(before + 2, TrafficSpawner.carsSpawned);
        Assert.Equal(1, TrafficSpawner.obstaclesSpawned);
        Game.Run("wait 10.1");
        Assert.Equal(before + 4, TrafficSpawner.carsSpawned);

        Game.Run("drive 200");
        Assert.Empty(Game.Named("Barrier(Clone) (1)"));
    }

    [Fact]
    public void TimedTrafficSpawnsAtOnceAndEveryTenSeconds()
    {
        Game.Load(1);
        // At the default difficulty two cars exist right after load; the next two come only after
        // ten seconds, and 10.1 leaves margin past that mark.
        Assert.Equal(2, TrafficSpawner.carsSpawned);
        Game.Run("wait 10.1");
        Assert.Equal(4, TrafficSpawner.carsSpawned);
    }

    [Fact]
    public void SidewalkObstaclesSpawnOnBothSidesAndGoWithTheSection()
    {
        Game.Load(1);
        // One bench stands on each side, at x -10 and 10; after driving 210 any bench left lies
        // beyond z 198, past the first section.
        Assert.Equal(new[] { -10f, 10f }, Game.Named("Bench").Select(o => o.transform.position.x).OrderBy(x => x));
        Game.Run("drive 210");
        Assert.All(Game.Named("Bench"), o => Assert.True(o.transform.position.z > 198f));
    }

    [Fact]
    public void TrafficBehindThePlayerIsRemoved()
    {
        Game.Load(1);
        // Both cars of the timed spawn are gone once the player reaches z 190.
        Assert.Equal(2, Game.Named("Car").Count);
        Game.Run("drive 190");
        Assert.Empty(Game.Named("Car"));
    }

    [Fact]
    public void BestScoreKeepsAHigherScoreAndShowsIt()
    {
        // A score above the loaded 900 is stored, and GetBest plus one frame shows it with group
        // separators in the current culture's N0 format.
        Game.Load(0, d => d.bestScore = 900);
        Assert.True(BestScore.IsBest(12345));
        GameDataSaver.GetBest();
        Host.Step(1f / 60f);
        Assert.Equal(12345.ToString("N0"), Game.Find<TextMeshProUGUI>("Best").text);
        Assert.Equal(12345, GameDataSaver.gameData.bestScore);
    }

    [Fact]
    public void OptionsChangeDifficultyTimeLanguageVolumeAndSigmaMode()
    {
        Game.Load(0);
        // DifficultyRight moves the default to NORMAL, shown in a colour with no blue;
        // TimeOfDayRight turns night on and Secret sets SigmaMode.rm.
        Game.Run("click Garage", "wait 1", "click DifficultyRight", "click TimeOfDayRight", "click Secret");
        Assert.Equal("NORMAL", Game.Find<TextMeshProUGUI>("Difficulty").text);
        Assert.Equal(0f, Game.Find<TextMeshProUGUI>("Difficulty").color.b);
        Assert.True(LevelController.night);
        Assert.True(SigmaMode.rm);

        // Two LanguageRight clicks from language 0 reach the language whose back label is RETOUR,
        // and the volume slider sets AudioListener.volume directly.
        Game.Run("click Back", "wait 1", "click Settings", "click LanguageRight", "click LanguageRight", "slide Volume 0.5");
        Assert.Equal("RETOUR", Game.Find<TextMeshProUGUI>("SettingsBack").text);
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.True(Game.Find<CustomToggle>("SigmaMode").on);
        // The SigmaMode toggle on the settings page mirrors Secret; turning it off clears both and
        // the rm flag.
        Game.Run("click SigmaMode");
        Assert.False(Game.Find<CustomToggle>("Secret").on || SigmaMode.rm);
    }

    [Fact]
    public void UpgradesAreBoughtWithWalletMoney()
    {
        Game.Load(0, d => d.money = 3000);
        // Two HandlingRight clicks select level 2, priced 2,500; replacing dots lets the check
        // pass where the culture groups digits with dots.
        Game.Run("click Garage", "wait 1", "click HandlingRight", "click HandlingRight");
        Assert.Equal("2,500", Game.Find<TextMeshProUGUI>("Handling").text.Replace('.', ','));
        // Buying takes 2,500 from 3,000, leaving 500 in the wallet and gameData, and the label
        // switches to the owned level.
        Game.Run("click HandlingBuy");
        Assert.Equal(500, Wallet.GetMoney());
        Assert.Equal("LEVEL 2", Game.Find<TextMeshProUGUI>("Handling").text);
        Assert.Equal(2, GameDataSaver.gameData.boughtHandling);
        Assert.Equal(500, GameDataSaver.gameData.money);
    }
}
