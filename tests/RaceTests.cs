/*
 * Tests the race scripts on the scene that Scenes.Race builds. Time moves on with Engine.Frame,
 * and checkpoint triggers are delivered with Scenes.Pass or sent directly. The inherited Race,
 * Laps and AssertNear helpers shorten setup. The tests cover level-dependent placement, the
 * control picker, the countdown and race timer, checkpoints, laps and place, respawns, the win and
 * lose payouts and the prefs they save, the in-race shop, the turret, zombies, traffic and the
 * follower. Prefs persist within a test, so a second race in the same test sees what the first one
 * saved.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : SceneTest
{
    /// <summary>
    /// -1 means no slot, and the car keeps its built start. Otherwise the number indexes
    /// AwakeInst.Targets. For example, on level 2 the player stands on Targets[6] at (60, 0, -100)
    /// and the AIs on Targets[0] and Targets[1].
    /// </summary>
    [Theory]
    [InlineData(1, -1, -1, -1)]
    [InlineData(2, 6, 0, 1)]
    [InlineData(3, 7, 3, 4)]
    [InlineData(4, 8, 9, 10)]
    [InlineData(5, 12, 13, 14)]
    [InlineData(6, 16, 17, 18)]
    public void SetupShowsTheLevelAndPutsTheCarsOnItsSlots(int level, int player, int ai1, int ai2)
    {
        // With TrainSelect 1, only Cars[1] is expected to be shown, with its engine still off.
        Global.TrainSelect = 1;
        PlayerPrefs.SetInt("levelCurrent", level);
        AwakeInst race = Scenes.Race();

        Assert.True(race.Cars[1].activeSelf);
        Assert.False(race.Cars[0].activeSelf);
        Assert.True(new[] { race.Level1, race.Level2, race.Level3, race.Level4, race.Level5, race.Level6 }[level - 1].activeSelf);
        Assert.All(race.CarsAIRCC.Append(race.CarsRCC[1]), c => Assert.False(c.engineRunning));
        int[] slots = { player, ai1, ai2 };
        GameObject[] cars = { race.Cars[1], race.CarsAI[0], race.CarsAI[1] };
        for (int i = 0; i < 3; i++)
        {
            // The build starts are (0, 0, 0) for the player and (5, 0, -5) and (-5, 0, -5) for the
            // AIs.
            Vector3 expected = slots[i] < 0 ? new Vector3(i == 0 ? 0 : i == 1 ? 5 : -5, 0, i == 0 ? 0 : -5) : race.Targets[slots[i]].transform.position;
            AssertNear(expected, cars[i].transform.position);
        }
    }

    [Fact]
    public void FirstRaceAsksForTheControlSchemeWithTimeFrozen()
    {
        PlayerPrefs.SetInt("levelCurrent", 1);
        AwakeInst race = Scenes.Race();
        // The first frame opens the picker and stops time. The one-second frame after it then
        // leaves TimerRace unchanged, because the countdown runs on scaled time.
        Engine.Frame();
        float countdown = race.TimerRace;
        Engine.Frame(1);

        Assert.True(race.VyborUprav.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(countdown, race.TimerRace);
        // Each scheme takes three calls in this order: the AwakeInst choice, the matching tgGame
        // button, then UpravlenieVybrano, which closes the picker and restarts time. The codes are
        // 1 for wheel, 2 for arrows and 3 for accelerometer.
        race.UpravlenieVybranoStrelki();
        tgGame.Instance.KnopkaStrelki();
        race.UpravlenieVybrano();

        Assert.Equal(2, PlayerPrefs.GetInt("Upravlene"));
        Assert.Equal("arrows", RCCCarControllerV2.Instance.steering);
        Assert.Equal(1, Time.timeScale);
        race.UpravlenieVybranoWheel();
        tgGame.Instance.KnopkaWheel();
        Assert.Equal(1, PlayerPrefs.GetInt("Upravlene"));
        Assert.Equal("wheel", RCCCarControllerV2.Instance.steering);
        race.UpravlenieVybranoAccel();
        tgGame.Instance.knopkaAccel();
        Assert.Equal(3, PlayerPrefs.GetInt("Upravlene"));
        Assert.Equal("accelerometer", RCCCarControllerV2.Instance.steering);

        // A race from the inherited helper is expected to have its picker closed and time running.
        race = Race();
        Assert.False(race.VyborUprav.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CountdownHoldsTheEnginesThenStartsTheRaceTimer()
    {
        AwakeInst race = Race();
        Timer timer = race.Allracetim;
        race.TimerRace = 3;

        // 3 - 0.6 leaves 2.4, which is expected to show as "2" while the engines and the timer
        // stay off.
        Engine.Frame(0.6f);
        Assert.Equal("2", race.Obratniy.text);
        Assert.False(race.CarsRCC[0].engineRunning);
        Assert.False(timer.enabled);

        // The total now reaches 3 seconds, so the countdown hides itself and the player engine,
        // both AI engines and the race timer start.
        Engine.Frame(2.4f);
        Assert.False(race.Obratniy.enabled);
        Assert.True(race.CarsRCC[0].engineRunning);
        Assert.True(race.CarsAIRCC.All(c => c.engineRunning));
        Assert.True(timer.enabled);

        // 83 seconds show as "1:23". While time is frozen, ten more seconds add nothing.
        Engine.Frame(83);
        Assert.Equal("1:23", timer.timer);
        Time.timeScale = 0;
        Engine.Frame(10);
        Assert.Equal("1:23", timer.timer);
    }

    [Fact]
    public void PlayerAdvancesOnTheExpectedCheckpointAndShowsLapPlaceAndArrow()
    {
        Race();
        CheckpointReached player = CheckpointReached.Instance;

        Scenes.Pass(player, 0);
        // Checkpoint 2 arrives out of order and is ignored, so only checkpoint 0 counts.
        Scenes.Pass(player, 2);
        Engine.Frame();

        Assert.Equal(1, player.currentCheckpoint);
        Assert.Equal("Place: 1/3", player.PlaceText.text);
        Assert.Equal("Laps 1/3", player.lapsLabel.text);
        // The player's Targets are transforms separate from AwakeInst.Targets. The arrow is
        // expected to face Targets[1], the next checkpoint.
        Vector3 toNext = player.Targets[1].position - player.strelka.transform.position;
        AssertNear(toNext * (1 / toNext.magnitude), player.strelka.transform.forward);
    }

    /// <summary>
    /// Only AI 0 is moved; AI 1 stays at lap 0, checkpoint 0. An AI one lap ahead, or at checkpoint
    /// 1 on the same lap, puts the player second. An AI at checkpoint 0, or a lap behind, does not.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 1, 2)]
    [InlineData(0, 0, 0, 1)]
    [InlineData(0, 1, 0, 2)]
    [InlineData(1, 0, 4, 1)]
    public void PlaceCountsAnAiAheadOnALaterLapOrCheckpoint(int playerLaps, int aiLaps, int aiCheckpoint, int place)
    {
        AwakeInst race = Race();
        CheckpointReached player = CheckpointReached.Instance;
        player.laps = playerLaps;
        AICheckpointReached ai = race.CarsAI[0].GetComponent<AICheckpointReached>();
        ai.laps = aiLaps;
        ai.currentCheckpoint = aiCheckpoint;

        Scenes.Pass(player, 0);

        Assert.Equal("Place: " + place + "/3", player.PlaceText.text);
    }

    [Fact]
    public void TerrainPutsThePlayerBackOnTheLastCheckpoint()
    {
        Race();
        CheckpointReached player = CheckpointReached.Instance;
        Collider terrain = GameObject.FindGameObjectWithTag("Terrain").GetComponent<Collider>();

        // With nothing passed yet, the terrain returns the player to a fixed point. After
        // checkpoints 0 and 1, it returns the player to Targets[1], the last one passed.
        player.gameObject.SendMessage("OnTriggerEnter", terrain);
        AssertNear(new Vector3(241.9605f, 18.38f, 717.0368f), player.transform.position);

        Scenes.Pass(player, 0);
        Scenes.Pass(player, 1);
        player.gameObject.SendMessage("OnTriggerEnter", terrain);
        AssertNear(player.Targets[1].position, player.transform.position);
    }

    [Fact]
    public void AiCountsCheckpointsAndLapsAndLeavesTheWaterOnItsLastCheckpoint()
    {
        AwakeInst race = Race();
        AICheckpointReached ai = race.CarsAI[0].GetComponent<AICheckpointReached>();

        // Checkpoint 1 passed before checkpoint 0 does not count for the AI.
        Scenes.Pass(ai, 1);
        Assert.Equal(0, ai.currentCheckpoint);
        Laps(ai, 1);
        Assert.Equal(1, ai.CurrentLaps());
        Assert.Equal(0, ai.currentCheckpoint);
        // Before a lap's first checkpoint the last one passed is the finish.
        ai.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find("Water") });
        AssertNear(ai.Targets[Scenes.Checkpoints - 1].position, ai.transform.position);

        Scenes.Pass(ai, 0);
        Scenes.Pass(ai, 1);
        // The AI is turned and set moving first, so that the water's reset of its position,
        // direction and velocity can be seen.
        ai.transform.LookAt(new Vector3(10, 0, 0));
        ai.GetComponent<Rigidbody>().velocity = new Vector3(3, 0, 3);
        ai.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find("Water") });

        AssertNear(ai.Targets[1].position, ai.transform.position);
        AssertNear(ai.Targets[1].forward, ai.transform.forward);
        AssertNear(new Vector3(0, 0, 0), ai.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void FirstPlaceWinsOnceWithScoreStarsAndTheNextLevel()
    {
        Race();
        CheckpointReached player = CheckpointReached.Instance;
        // Three seconds finish the countdown, and 83 more put "1:23" on the timer, which TimeWin
        // then shows.
        Engine.Frame(3);
        Engine.Frame(83);

        Laps(player, 3);

        Assert.Equal("First Place!", player.WinOrLoseText.text);
        Assert.Equal("1000", player.Honey.text);
        Assert.Equal(1000, PlayerPrefs.GetInt("Score"));
        Assert.Equal("TIME : 1:23", player.TimeWin.text);
        Assert.True(tgGame.Instance.popupWin.activeSelf);
        Assert.False(tgGame.Instance.starsOff[2].activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("levelStars1"));
        Assert.Equal(2, PlayerPrefs.GetInt("levelOpened"));
        Assert.Equal("User Win", LANRIDORFlurry.Instance.lastEvent);
        Assert.Equal(1, GameObject.Find("GBNHZshow").GetComponent<GBNHZshow>().shown);
        Assert.True(tgGame.Instance.nextlvl.gameObject.activeSelf);

        // A lap after the win pays nothing more.
        Laps(player, 1);
        Assert.Equal(1000, PlayerPrefs.GetInt("Score"));

        tgGame.Instance.scoresOnCurrentLevel = 70;
        // Save is expected to write scoresOnCurrentLevel under "scores".
        tgGame.Instance.Save();
        Assert.Equal(70, PlayerPrefs.GetInt("scores"));

        // The last level offers no next one.
        Race(6);
        // Level 6 is levelMax, so a win there shows no next-level button.
        Laps(CheckpointReached.Instance, 3);
        Assert.True(tgGame.Instance.popupWin.activeSelf);
        Assert.False(tgGame.Instance.next.activeSelf);
        Assert.False(tgGame.Instance.nextlvl.gameObject.activeSelf);
    }

    [Fact]
    public void SecondPlaceWinsTwoStarsAndThirdLoses()
    {
        AwakeInst race = Race();
        CheckpointReached player = CheckpointReached.Instance;
        // With 50 level points and one AI finished ahead, second place is expected to pay 850.
        tgGame.Instance.scoresOnCurrentLevel = 50;
        race.CarsAI[0].GetComponent<AICheckpointReached>().laps = 3;
        Laps(player, 3);

        Assert.Equal("Second Place!", player.WinOrLoseText.text);
        Assert.Equal("850", player.Honey.text);
        Assert.Equal(850, PlayerPrefs.GetInt("Score"));
        Assert.Equal(2, PlayerPrefs.GetInt("levelStars1"));

        race = Race();
        player = CheckpointReached.Instance;
        race.CarsAI[0].GetComponent<AICheckpointReached>().laps = 3;
        race.CarsAI[1].GetComponent<AICheckpointReached>().laps = 3;
        // With both AIs ahead the player loses, and Score keeps the 850 saved by the first race.
        Laps(player, 3);

        Assert.Equal("Third Place!", player.loser.text);
        Assert.True(tgGame.Instance.popupLose.activeSelf);
        Assert.False(tgGame.Instance.popupWin.activeSelf);
        Assert.Equal("User Lose", LANRIDORFlurry.Instance.lastEvent);
        Assert.Equal(850, PlayerPrefs.GetInt("Score"));
    }

    /// <summary>
    /// Car 0 has one paint slot, so colour 2 lands in slot 0. Car 2's body has three slots, and
    /// colour 1 is expected in slot 1.
    /// </summary>
    [Theory]
    [InlineData(0, 2, 0)]
    [InlineData(2, 0, 1)]
    public void StartPaintsTheCarInTheSelectedColour(int car, int colour, int slot)
    {
        Global.TrainSelect = car;
        Global.ships[car].selectedcolor = colour;
        Race();

        Material[] paint = GameObject.FindGameObjectWithTag("color").GetComponent<MeshRenderer>().materials;
        Assert.Equal("Paint" + car + "-" + colour, paint[slot].name);
    }

    [Fact]
    public void RaceShopTradesScoreForAmmoHealthAndBoost()
    {
        AwakeInst race = Race();
        tgGame game = tgGame.Instance;
        CheckpointReached player = CheckpointReached.Instance;
        game.scoresOnCurrentLevel = 300;
        player.health = 95;

        // The score falls from 300 to 150, which matches 100 and 50 spent, and the 1000 purchase
        // is not taken. Health is capped at 100.
        game.buyAmmo(100);
        game.buyHP(50);
        game.buyAmmo(1000);

        Assert.Equal(100, game.bulletnum);
        Assert.Equal("100", game.bulletnumbertext.text);
        Assert.Equal(150, game.scoresOnCurrentLevel);
        Assert.Equal("SCORE: 150", game.scoretext.text);
        Assert.Equal(100, player.health);
        player.health = 50;
        // From 50, the purchase gives 60, and the health bar fills to 60 / 100 = 0.6.
        game.buyHP(50);
        Assert.Equal(60, player.health);
        Assert.Equal(0.6f, player.healthbar.GetComponent<Image>().fillAmount, 3);

        // The car faces +x from the origin, and the boost is expected to set velocity (20, 0, 0)
        // along that direction.
        race.Cars[0].transform.LookAt(new Vector3(10, 0, 0));
        game.boostspeed();
        AssertNear(new Vector3(20, 0, 0), race.Cars[0].GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void MouseFiresTheTurretWhileTimeRuns()
    {
        Race();
        tgGame game = tgGame.Instance;

        game.OnMouseDown();
        Assert.True(F3DTurret.Instance.isFiring);
        game.OnMouseUp();
        Assert.False(F3DTurret.Instance.isFiring);
        // While time is frozen, a mouse press does not fire the turret.
        Time.timeScale = 0;
        game.OnMouseDown();
        Assert.False(F3DTurret.Instance.isFiring);
    }

    [Fact]
    public void OnOfCarLeavesTheCarOn()
    {
        AwakeInst race = Race();

        race.OnOfCar();

        Assert.True(race.Cars[0].activeSelf);
        Assert.Same(race.Cars[0].GetComponent<CheckpointReached>(), Object.FindObjectOfType<CheckpointReached>());
    }

    [Fact]
    public void ZombiesSpawnAheadOfTheCarAndDespawnFarFromIt()
    {
        Race();
        pSpawn[] points = Object.FindObjectsOfType<pSpawn>();
        // Forty frames of 0.1 seconds cover four seconds of spawning.
        for (int i = 0; i < 40; i++)
        {
            Engine.Frame(0.1f);
        }

        DestroyRagdoll[] zombies = Object.FindObjectsOfType<DestroyRagdoll>();
        Assert.Equal(new[] { 1, 1, 0 }, points.Select(p => p.Col));
        Assert.Equal(2, pSpawns.Instance.ColFromOthers);
        Assert.Equal(2, zombies.Length);
        Assert.All(zombies, z => Assert.InRange(z.GetComponent<NavMeshAgent>().speed, 4, 7));

        // Moving the player 500 back is expected to remove every zombie and clear the count.
        CheckpointReached.Instance.transform.position = new Vector3(0, 0, -500);
        Engine.Frame();
        Assert.Empty(Object.FindObjectsOfType<DestroyRagdoll>());
        Assert.Equal(0, pSpawns.Instance.ColFromOthers);
    }

    [Fact]
    public void ZombiesStopAtMaxCol()
    {
        // A saved control scheme is set before the race is built. The test then relies on maxCol 0
        // alone to keep the zombie list empty through four seconds of frames.
        PlayerPrefs.SetInt("Upravlene", 1);
        Scenes.Race();
        pSpawns.Instance.maxCol = 0;
        for (int i = 0; i < 40; i++)
        {
            Engine.Frame(0.1f);
        }

        Assert.Empty(Object.FindObjectsOfType<DestroyRagdoll>());
    }

    [Fact]
    public void TrafficHeadsForWhereTheCarStoodAtStart()
    {
        // On level 4 the player starts on Targets[8] at (80, 0, -100). Moving the car afterwards
        // does not change the traffic's destination.
        AwakeInst race = Race(4);
        NavMeshAgent agent = GameObject.Find("TrafficCar").GetComponent<NavMeshAgent>();
        race.Cars[0].transform.position = new Vector3(1, 2, 3);
        Engine.Frame();

        AssertNear(race.Targets[8].transform.position, agent.destination);
    }

    [Fact]
    public void FollowerWalksTowardThePlayer()
    {
        Race();
        Transform follower = GameObject.Find("Follower").transform;
        Vector3 from = follower.position;

        Engine.Frame(1);

        // (-0.6, 0, -0.8) is one unit along the line from (30, 0, 40) to the origin, which is 50
        // away.
        AssertNear(from + new Vector3(-0.6f, 0, -0.8f), follower.position);
    }
}
