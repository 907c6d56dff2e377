/*
 * Plays one scripted session across the three scenes that Scenes builds, moving time on with
 * Engine.Frame and printing the state the game's scripts leave. The menu chooses the level, and it
 * reaches the race only through the levelCurrent pref. The race takes the wheel scheme, waits out
 * the countdown, then feeds every checkpoint to the player and both AI cars for LapsToWin laps.
 * The score the race saves is what the shop then spends. Each scene is built only after the
 * previous one's output is printed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// Does the engine's part for one session: the menu, a race on level 1 (or the level given), then
// the shop. Everything printed is what the game's own classes put on screen.
int level = args.Length > 0 ? int.Parse(args[0]) : 1;
// Empty prefs give the first-run state that the menu tests check: only level 1 open, with no stars
// and no score.
PlayerPrefs.DeleteAll();

tgGame menu = Scenes.Menu();
Engine.Frame();
menu.btnStart();
foreach (tgLevelBtn button in menu.levelBtns)
{
    // The number of active star objects is the button's star count. On a first run, level 1 shows
    // 0 and every other level is locked.
    int stars = Array.FindAll(button.stars, s => s.activeSelf).Length;
    Console.WriteLine(button.gameObject.name + ": " + (button.imgLock.activeSelf ? "locked" : stars + " stars"));
}
menu.btnLevel(level);
Console.WriteLine("Loading scene " + Engine.SceneAsked + ", level " + PlayerPrefs.GetInt("levelCurrent"));

AwakeInst race = Scenes.Race();
Engine.Frame();
Console.WriteLine("Control picker open: " + race.VyborUprav.activeSelf + ", time scale " + Time.timeScale);
// These three calls, in this order, pick the wheel. The race tests expect this to save Upravlene
// 1, set steering to "wheel" and restart time.
race.UpravlenieVybranoWheel();
tgGame.Instance.KnopkaWheel();
race.UpravlenieVybrano();
GameObject player = race.Cars[Global.TrainSelect];
Console.WriteLine("Steering: " + RCCCarControllerV2.Instance.steering);
foreach (GameObject car in new[] { player, race.CarsAI[0], race.CarsAI[1] })
{
    // An exact position match shows which Targets slot a car was placed on. On level 1 the tests
    // expect no match, so the slot is left out.
    int slot = Array.FindIndex(race.Targets, t => t.transform.position.Equals(car.transform.position));
    Console.WriteLine(car.name + " at " + car.transform.position + (slot < 0 ? "" : " on Targets[" + slot + "]"));
}
// Six half-second frames make up TimerRace's 3 seconds, after which the countdown text is switched
// off and the engines run.
while (race.Obratniy.enabled)
{
    Engine.Frame(0.5f);
    Console.WriteLine("Countdown: " + (race.Obratniy.enabled ? race.Obratniy.text : "GO, engine running " + race.CarsRCC[Global.TrainSelect].engineRunning));
}

CheckpointReached progress = CheckpointReached.Instance;
for (int lap = 0; lap < progress.LapsToWin; lap++)
{
    for (int i = 0; i < Scenes.Checkpoints; i++)
    {
        for (int second = 0; second < 5; second++)
        {
            Engine.Frame(1);
        }
        // The AI cars reach each checkpoint just after the player.
        Scenes.Pass(progress, i);
        // The AIs pass after the player, so the place set on the player's own pass is worked out
        // while they are still a step behind.
        Scenes.Pass(race.CarsAI[0].transform, i);
        Scenes.Pass(race.CarsAI[1].transform, i);
    }
    Engine.Frame();
    Console.WriteLine(progress.lapsLabel.text + ", " + progress.PlaceText.text + ", race time " + GameObject.Find("CanvasGame").GetComponent<Timer>().timer);
}
Console.WriteLine(progress.WinOrLoseText.text + " Score " + progress.Honey.text + ", " + progress.TimeWin.text);
// First place on level 1 is expected to save 3 stars under levelStars1 and add 1000 to Score.
Console.WriteLine("Win popup: " + tgGame.Instance.popupWin.activeSelf + ", stars saved " + PlayerPrefs.GetInt("levelStars" + level) + ", Score " + PlayerPrefs.GetInt("Score"));

TrainSelect shop = Scenes.ShopScene();
Engine.Frame();
Console.WriteLine("Shop: " + shop.Score.text + " points, ship " + Global.TrainSelect + ", Play shown " + shop.Play.activeSelf);
Console.WriteLine("Agility " + shop.Agility.value + ", upgrade costs " + shop.money[2].text);
// Index 2 is Agility in the shop's slider order, so its slider and price text change.
shop.buyUP(2);
Console.WriteLine("Bought agility: now " + shop.Agility.value + ", next costs " + shop.money[2].text + ", score " + shop.Score.text);
shop.buyColor(1);
shop.selectColor(1);
Console.WriteLine("Bought colour 1: shown " + shop.colors[1].activeSelf + ", paint " + GameObject.FindGameObjectWithTag("color").GetComponent<MeshRenderer>().material.name + ", score " + shop.Score.text);
shop.Next();
Console.WriteLine("Next: " + shop.nameTrain.text + ", price " + shop.spent.text + ", Buy shown " + shop.Buy.activeSelf);
