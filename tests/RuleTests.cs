/*
 * Each test pins one rule the job tests depend on, using the Game helpers and, where frame timing
 * matters, Host directly: held-axis repeat times, lane directions per difficulty, car counts per
 * level, blocked spawn points, top-up limits, tied best scores and failed purchases. Several tests
 * set static fields such as LevelController.level or TrafficSpawner.numberOfCarsToSpawn right
 * after Game.Load to reach a state quickly, counting on the load having reset them first.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules and branches the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void DifficultySetsTheLaneDirectionsAndALanguagePastTheEnumFallsBack()
    {
        // Language 5 lies past the enum, so the read falls back to 0, shown as PLAY. Difficulty 0
        // leaves both sides true, 1 makes only the left false, 2 both false.
        Game.Load(0, d => d.language = 5);
        Assert.Equal(0, GameDataSaver.gameData.language);
        Assert.Equal("PLAY", Game.Find<TextMeshProUGUI>("Play").text);
        Assert.True(LevelController.leftLaneDirection && LevelController.rightLaneDirection);
        Game.Run("click Garage", "wait 1", "click DifficultyRight");
        Assert.False(LevelController.leftLaneDirection);
        Assert.True(LevelController.rightLaneDirection);
        Game.Run("click DifficultyRight");
        Assert.False(LevelController.leftLaneDirection || LevelController.rightLaneDirection);
        Assert.Equal(2, GameDataSaver.gameData.difficulty);
    }

    [Fact]
    public void AHeldDirectionRepeatsAfterPointFourThenPointOneAndStopsAtTheEdge()
    {
        Game.Load(0);
        // Holding the axis moves focus to Garage on the first frame, then waits 0.4 s: 1/60 plus
        // 0.38 is about 0.397, still short, the next 0.1 passes it and reaches Settings, and each
        // further 0.1 repeats. Exit is the last button, so the 0.3 after it moves nothing.
        Host.SetAxis("VerticalMenu", 1f);
        Host.Step(1f / 60f);
        Assert.Equal("Garage", Game.Focus());
        Host.Run(0.38f);
        Assert.Equal("Garage", Game.Focus());
        Host.Run(0.1f);
        Assert.Equal("Settings", Game.Focus());
        Host.Run(0.1f);
        Assert.Equal("Exit", Game.Focus());
        Host.Run(0.3f);
        Assert.Equal("Exit", Game.Focus());
        Host.SetAxis("VerticalMenu", 0f);

        // Submit on the slider that takes focus when the page opens keeps the page open and leaves
        // the value at 1.
        Game.Run("click Settings", "submit");
        Assert.Equal("Volume", Game.Focus());
        Assert.True(Game.Shown("SettingsMenu"));
        Assert.Equal(1f, Game.Find<Slider>("Volume").value);
    }

    [Fact]
    public void EveryEighthLevelAddsTwoCarsUpToTen()
    {
        Game.Load(1);
        // From level 7, entering the section near z 60 makes level 8, which raises cars from 2 to
        // 4; from level 15 the count already at 10 stays at 10.
        LevelController.level = 7;
        Game.Run("drive 60");
        Assert.Equal(8, LevelController.level);
        Assert.Equal(4, TrafficSpawner.numberOfCarsToSpawn);

        Game.Load(1);
        LevelController.level = 15;
        TrafficSpawner.numberOfCarsToSpawn = 10;
        Game.Run("drive 60");
        Assert.Equal(10, TrafficSpawner.numberOfCarsToSpawn);
    }

    [Fact]
    public void ObstructedPointsGetNoCarAndCarsOnAFalseSideFaceBack()
    {
        // A Traffic-tagged blocker with a collider goes 10 ahead of each marker in both lanes of
        // the first section, so every spawn point is found taken; difficulty 1 makes only the left
        // side false.
        Game.Load(1, d => d.difficulty = 1);
        for (int lane = 1; lane <= 2; lane++)
        {
            Transform markers = Game.Find<Transform>("Level0").Find("LaneMarkers" + lane);
            for (int i = 0; i < markers.childCount; i++)
            {
                GameObject blocker = new GameObject("Blocker") { tag = "Traffic" };
                blocker.AddComponent<BoxCollider>();
                blocker.transform.position = markers.GetChild(i).position + new Vector3(0f, 0f, 10f);
            }
        }
        Game.Run("drive 10");
        // The right side keeps only the car TrafficSpawnerRP placed before the points were blocked.
        Assert.Single(Game.Named("Car"), c => c.transform.position.x > 0f);
        Assert.Single(Game.Named("Car"), c => c.transform.position.x < 0f);
        // A car on the false left side faces negative z, one on the right positive z.
        Assert.All(Game.Named("Car"), c => Assert.Equal(c.transform.position.x < 0f, c.transform.forward.z < 0f));
    }

    [Fact]
    public void OncomingTopUpStopsOnceThePlayerIsTwoHundredAhead()
    {
        Game.Load(1, d => d.difficulty = 2);
        Game.Run("drive 10");
        Assert.Equal(2, TrafficSpawner.carsSpawned);
        // Moving the player to z 215 puts it more than 200 ahead, so the ten-second top-up adds no
        // car.
        Game.MovePlayer(30f, 215f);
        Game.Run("wait 10.1");
        Assert.Equal(2, TrafficSpawner.carsSpawned);
    }

    [Fact]
    public void LeftLanesStillGetCarsWhenTheRightHasNoPoints()
    {
        foreach (int difficulty in new[] { 2, 0 })
        {
            Game.Load(1, d => d.difficulty = difficulty);
            int before = TrafficSpawner.carsSpawned;
            Transform section = Game.Find<Transform>("Level0");
            // The first four markers of both lanes are removed, and a frame is stepped so Unity's
            // deferred destroys take effect before the entry spawn.
            for (int i = 0; i < 4; i++)
            {
                Object.Destroy(section.Find("LaneMarkers1").GetChild(i).gameObject);
                Object.Destroy(section.Find("LaneMarkers2").GetChild(i).gameObject);
            }
            Host.Step(1f / 60f);
            Game.Run("drive 10");
            int entered = TrafficSpawner.carsSpawned;
            // OppositePassive tops up both false sides at difficulty 2; TrafficSpawnerRP both true
            // sides at 0.
            Game.Run("wait 10.1");
            Assert.Equal(entered + 1, TrafficSpawner.carsSpawned);
            Assert.True(entered > before);
        }
    }

    [Fact]
    public void TimedTrafficStopsOnTheSecondEntry()
    {
        Game.Load(1);
        Assert.Equal(2, TrafficSpawner.carsSpawned);
        // Going back to z -20 and then to 5 enters the first section a second time, after which
        // the timed spawn adds nothing over 10.1 seconds.
        Game.MovePlayer(2f, -20f);
        Game.MovePlayer(2f, 5f);
        Game.Run("wait 10.1");
        Assert.Equal(2, TrafficSpawner.carsSpawned);
    }

    [Fact]
    public void ATieIsNotANewBest()
    {
        Game.Load(0, d => d.bestScore = 900);
        // An equal score of 900 is refused and the stored best stays.
        Assert.False(BestScore.IsBest(900));
        Assert.Equal(900, BestScore.bestScore);
    }

    [Fact]
    public void BuyingWithTooLittleMoneyChangesNothing()
    {
        Game.Load(0, d => d.money = 500);
        // Power level 1 costs 1,000, more than the 500 held, so the buy changes neither the wallet
        // nor boughtPower and the label keeps the price.
        Game.Run("click Garage", "wait 1", "click PowerRight", "click PowerBuy");
        Assert.Equal(500, Wallet.GetMoney());
        Assert.Equal(0, GameDataSaver.gameData.boughtPower);
        Assert.Equal(1000.ToString("N0"), Game.Find<TextMeshProUGUI>("Power").text);
    }

    [Fact]
    public void PauseFromTheSettingsPageResumes()
    {
        Game.Load(1);
        // A second pause while the settings page is open closes both pages and resumes play,
        // rather than returning to the pause menu; focus goes back to the pause button.
        Game.Run("pause", "click Settings", "pause");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Game.Shown("SettingsMenu") || Game.Shown("PauseMenu") || GameMenuScript.settings);
        Assert.Equal("PauseButton", Game.Focus());
    }
}
