/*
 * Creates the objects of the menu, race and shop scenes in code and fills the inspector fields the
 * game's scripts read, then returns the script the caller drives. Every builder first calls
 * Engine.NewScene. Loaded holds a component's Awake back until its fields are set. Race creates
 * its objects in a fixed order because later steps depend on earlier ones: AwakeInst finds
 * CanvasGame by name, and Pass finds the checkpoints by name and child index. Checkpoints is
 * shared with the example and the tests, which loop over it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the objects of the menu, race and shop scenes in code, with the inspector fields the
/// scripts read; art is blank placeholders. The example and the tests both start from these.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The scene names are assigned to tgGame's scene fields, and the tests compare them with
    /// Engine.SceneAsked.
    /// </summary>
    public const string MainMenu = "MainMenu";
    public const string Game = "Game";
    public const string Shop = "Shop";
    /// <summary>
    /// The last of these five checkpoints is named "finish".
    /// </summary>
    public const int Checkpoints = 5;

    static GameObject Obj(string name, bool active = true, Transform parent = null, string tag = "Untagged")
    {
        // The tag is set before the object is activated or parented. The tests find the body by
        // "color" and the ground by "Terrain".
        var go = new GameObject(name) { tag = tag };
        go.SetActive(active);
        go.transform.SetParent(parent);
        return go;
    }

    static T Ui<T>(string name, bool active = true) where T : Component, new()
    {
        return Obj(name, active).AddComponent<T>();
    }

    /// <summary>
    /// The objects are named name0 up to name(count-1); a count of 0 gives an empty array.
    /// </summary>
    static GameObject[] Objs(string name, int count, bool active = true)
    {
        var list = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            list[i] = Obj(name + i, active);
        }
        return list;
    }

    /// <summary>
    /// Adds the component to an inactive object, fills its fields, then activates it, so Awake
    /// sees the fields as the engine's scene loading would.
    /// </summary>
    static T Loaded<T>(GameObject go, Action<T> fill) where T : Component, new()
    {
        go.SetActive(false);
        T c = go.AddComponent<T>();
        fill(c);
        // Awake runs here, so fill must set every field Awake reads. Fields set after Loaded
        // returns, such as the levelBtns that Menu adds, are seen only by later calls.
        go.SetActive(true);
        return c;
    }

    static tgGame TgGame()
    {
        return Loaded<tgGame>(Obj("tgGame"), g =>
        {
            g.strSceneMainMenu = MainMenu;
            g.strSceneGame = Game;
            // The menu tests expect this 6 to be written to the levelMax pref on the first build.
            g.levelMax = 6;
            g.bulletnumbertext = Ui<Text>("Bullets");
            g.scoretext = Ui<Text>("ScoreText");
            g.next = Obj("Next");
            g.nextlvl = Ui<Button>("BtnNextLevel");
            g.popupMainMenu = Obj("PopupMainMenu");
            // Only the main-menu popup starts active; the buttons show the others.
            g.popupLevels = Obj("PopupLevels", false);
            g.popupOptions = Obj("PopupOptions", false);
            g.popupPause = Obj("PopupPause", false);
            g.popupWin = Obj("PopupWin", false);
            g.popupLose = Obj("PopupLose", false);
            g.popupShop = Obj("PopupShop", false);
            g.imgSoundBtn = Ui<Image>("BtnSound");
            g.spSoundOn = new Sprite { name = "SoundOn" };
            g.spSoundOff = new Sprite { name = "SoundOff" };
            g.starsOn = Objs("StarOn", 3);
            g.starsOff = Objs("StarOff", 3);
        });
    }

    public static tgGame Menu()
    {
        Engine.NewScene(MainMenu);
        tgGame game = TgGame();
        game.levelBtns = new tgLevelBtn[game.levelMax];
        for (int i = 0; i < game.levelMax; i++)
        {
            // The buttons are children of popupLevels and are named Level1 to Level6, which are
            // the names the example prints.
            GameObject button = Obj("Level" + (i + 1), true, game.popupLevels.transform);
            // The menu tests read this Button's interactable flag to tell locked levels from open
            // ones.
            button.AddComponent<Button>();
            game.levelBtns[i] = button.AddComponent<tgLevelBtn>();
            game.levelBtns[i].stars = Objs("Star", 3);
            game.levelBtns[i].imgLock = Obj("Lock");
        }
        return game;
    }

    /// <summary>
    /// The race on PlayerPrefs "levelCurrent" with the car of Global.TrainSelect.
    /// </summary>
    public static AwakeInst Race()
    {
        Engine.NewScene(Game);
        tgGame game = TgGame();
        GameObject checkpoints = Obj("Checkpoints");
        for (int i = 0; i < Checkpoints; i++)
        {
            // Checkpoint i stands at (50i, 0, 100(i+1)), so cp1 is at (0, 0, 100) and finish is at
            // (200, 0, 500).
            GameObject point = Obj(i == Checkpoints - 1 ? "finish" : "cp" + (i + 1), true, checkpoints.transform);
            point.transform.position = new Vector3(50 * i, 0, 100 * (i + 1));
            // The checkpoint's only child carries the collider, and Pass sends that collider as
            // the trigger.
            Obj("Trigger", true, point.transform).AddComponent<Collider>();
        }
        Obj("Terrain", true, Obj("Ground").transform, "Terrain").AddComponent<Collider>();
        Obj("Water", true, null, "Water");
        // The race timer starts disabled; the tests expect it to be enabled only when the
        // countdown ends.
        Obj("CanvasGame").AddComponent<Timer>().enabled = false;
        Obj("GBNHZshow").AddComponent<GBNHZshow>();
        Obj("Flurry").AddComponent<LANRIDORFlurry>();
        Obj("Turret").AddComponent<F3DTurret>();

        var ai = new AICheckpointReached[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject car = Obj("AI" + (i + 1), true, null, "AI");
            // The AIs start at (5, 0, -5) and (-5, 0, -5). These are the positions the setup test
            // expects when a level gives no slot.
            car.transform.position = new Vector3(i == 0 ? 5 : -5, 0, -5);
            car.AddComponent<Rigidbody>();
            car.AddComponent<RCCCarControllerV2>();
            ai[i] = car.AddComponent<AICheckpointReached>();
        }

        Text lapsLabel = Ui<Text>("Laps"), place = Ui<Text>("Place"), result = Ui<Text>("Result");
        Text money = Ui<Text>("Money"), timeWin = Ui<Text>("TimeWin"), timeLose = Ui<Text>("TimeLose");
        Text loser = Ui<Text>("Loser");
        GameObject health = Obj("HealthBar");
        health.AddComponent<Image>();
        GameObject arrow = Obj("Arrow"), controls = Obj("Controls"), rccControls = Obj("RccControls");
        var cars = new GameObject[4];
        for (int i = 0; i < cars.Length; i++)
        {
            // The four player cars are created inactive and share the same HUD, arrow and AI
            // references. The car that AwakeInst shows, Cars[Global.TrainSelect], therefore drives
            // the same interface whichever car it is, and its components wake only when it is
            // activated, after their fields are set.
            cars[i] = Obj("Car" + i, false, null, "Player");
            cars[i].AddComponent<Rigidbody>();
            RCCCarControllerV2 rcc = cars[i].AddComponent<RCCCarControllerV2>();
            CheckpointReached progress = cars[i].AddComponent<CheckpointReached>();
            progress.aicar = ai[0].gameObject;
            progress.aicar1 = ai[1].gameObject;
            progress.AIOLOLO1 = ai[0];
            progress.AIOLOLO2 = ai[1];
            progress.tG = game;
            progress.healthbar = health;
            progress.strelka = arrow;
            progress.lapsLabel = lapsLabel;
            progress.PlaceText = place;
            progress.WinOrLoseText = result;
            progress.Honey = money;
            progress.TimeWin = timeWin;
            progress.TimeLose = timeLose;
            progress.loser = loser;
            progress.LapsToWin = 3;
            progress.upravlenie = controls;
            progress.RccUprav = rccControls;
            progress.Eto = rcc;
            // Car i's three paints are named "Paint{i}-0" to "Paint{i}-2".
            progress.matl = Paints(3 * i, 3);
            // Car 2's body has three material slots, the others one.
            Obj("Body" + i, true, cars[i].transform, "color").AddComponent<MeshRenderer>().materials = Paints(3 * i, i == 2 ? 3 : 1);
        }

        // Target i stands at (10i, 0, -100), so the highest slot the setup test uses, Target18, is
        // at (180, 0, -100).
        GameObject[] targets = Objs("Target", 19);
        for (int i = 0; i < targets.Length; i++)
        {
            targets[i].transform.position = new Vector3(10 * i, 0, -100);
        }

        GameObject[] zombies = new GameObject[4];
        for (int i = 0; i < zombies.Length; i++)
        {
            zombies[i] = Engine.Prefab("Zombie" + i);
            zombies[i].AddComponent<NavMeshAgent>();
            // The tests count live zombies by their DestroyRagdoll components.
            zombies[i].AddComponent<DestroyRagdoll>();
        }
        Obj("pSpawns").AddComponent<pSpawns>().goZombies = zombies;
        // The zombie test expects one spawn from each of two of these three points within four
        // seconds.
        foreach (Vector3 at in new[] { new Vector3(0, 0, 70), new Vector3(50, 0, 0), new Vector3(0, 0, 300) })
        {
            GameObject point = Obj("SpawnPoint");
            point.transform.position = at;
            point.AddComponent<MeshRenderer>();
            point.AddComponent<pSpawn>().tdelay = 5;
        }
        GameObject traffic = Obj("TrafficCar");
        traffic.transform.position = new Vector3(30, 0, 30);
        traffic.AddComponent<NavMeshAgent>();
        traffic.AddComponent<TrafficMove>();
        // At (30, 0, 40) the follower is 50 from the origin, along (-0.6, 0, -0.8), which is the
        // step the follower test checks.
        Obj("Follower").AddComponent<walkAround>().transform.position = new Vector3(30, 0, 40);

        // AwakeInst is built last, so its Awake can reach every object above. Its Allracetim
        // lookup needs CanvasGame to exist already.
        return Loaded<AwakeInst>(Obj("AwakeInst"), a =>
        {
            a.TG = game;
            a.Cars = cars;
            // These arrays follow the order of cars and ai, so Global.TrainSelect and the AI index
            // apply to them directly.
            a.CarsRCC = Array.ConvertAll(cars, c => c.GetComponent<RCCCarControllerV2>());
            a.CarsAI = Array.ConvertAll(ai, c => c.gameObject);
            a.CarsAIRCC = Array.ConvertAll(ai, c => c.GetComponent<RCCCarControllerV2>());
            // The six level roots start hidden; the setup test expects the one for levelCurrent to
            // be shown.
            a.Level1 = Obj("Level1", false);
            a.Level2 = Obj("Level2", false);
            a.Level3 = Obj("Level3", false);
            a.Level4 = Obj("Level4", false);
            a.Level5 = Obj("Level5", false);
            a.Level6 = Obj("Level6", false);
            a.Targets = targets;
            a.TimerRace = 3;
            a.Obratniy = Ui<Text>("Countdown");
            a.VyborUprav = Obj("ControlPicker", false);
            a.Allracetim = GameObject.Find("CanvasGame").GetComponent<Timer>();
        });
    }

    /// <summary>
    /// Delivers the trigger a car gets on driving through checkpoint i, a child of "Checkpoints".
    /// </summary>
    public static void Pass(Component car, int i)
    {
        // Each checkpoint's first child holds the trigger collider. The message goes to every
        // script on the car's object, so the player and AI scripts both receive it.
        car.gameObject.SendMessage("OnTriggerEnter", GameObject.Find("Checkpoints").transform.GetChild(i).GetChild(0).GetComponent<Collider>());
    }

    /// <summary>
    /// Paint materials, three a ship, from ship * 3 + colour on, named "Paint{ship}-{colour}".
    /// </summary>
    static Material[] Paints(int first, int count)
    {
        var paints = new Material[count];
        for (int i = 0; i < count; i++)
        {
            // Division and modulo are done before the string concatenation. For example, first 6
            // with i 1 gives 7 / 3 = 2 and 7 % 3 = 1, so the name is "Paint2-1".
            paints[i] = new Material { name = "Paint" + (first + i) / 3 + "-" + (first + i) % 3 };
        }
        return paints;
    }

    public static TrainSelect ShopScene()
    {
        Engine.NewScene(Shop);
        TrainSelect shop = Obj("TrainSelect").AddComponent<TrainSelect>();
        shop.trains = Objs("Train", 4);
        shop.Score = Ui<Text>("Score");
        shop.nameTrain = Ui<Text>("Name");
        shop.spent = Ui<Text>("Price");
        shop.buttonNext = Obj("Next");
        // Prev starts hidden while Next is shown.
        shop.buttonPrev = Obj("Prev", false);
        shop.Play = Obj("Play");
        shop.Buy = Obj("Buy");
        shop.Health = Ui<Slider>("Health");
        shop.Speed = Ui<Slider>("Speed");
        shop.Agility = Ui<Slider>("Agility");
        shop.CountGun = Ui<Slider>("CountGun");
        shop.Hardness = Ui<Slider>("Hardness");
        // In the order of the saved stats: health, speed, rotationspeed, canon, range.
        shop.sliders = new[] { shop.Health, shop.Speed, shop.Agility, shop.CountGun, shop.Hardness };
        shop.money = new Text[5];
        for (int i = 0; i < 5; i++)
        {
            shop.sliders[i].maxValue = 10;
            shop.money[i] = Ui<Text>("UpgradePrice" + i);
        }
        shop.buybutton = Objs("BuyUpgrade", 5);
        shop.buytext = Objs("BuyUpgradeText", 5);
        shop.colors = Objs("Colour", 3);
        foreach (GameObject colour in shop.colors)
        {
            colour.AddComponent<Image>();
            // Each colour entry has two images: its own and a child swatch.
            Obj("Swatch", true, colour.transform).AddComponent<Image>();
        }
        shop.colorstobuy = Objs("BuyColour", 3);
        // This gives twelve paints, three for each of the four ships, indexed as ship * 3 +
        // colour.
        shop.matl = Paints(0, 12);
        shop.colorbutton = new Color[12];
        for (int i = 0; i < 12; i++)
        {
            // Both divisions by 3 and 2 use integer operands before the float division. For i = 5:
            // 5 % 3 = 2 and 2 / 2f gives red 1; 5 / 3 = 1 and 1 / 3f gives green about 0.33; blue
            // is always 1.
            shop.colorbutton[i] = new Color(i % 3 / 2f, i / 3 / 3f, 1);
        }
        // The shop body starts with "Paint0-0". The example prints this material's name after it
        // selects a colour.
        Obj("ShopBody", true, null, "color").AddComponent<MeshRenderer>().material = shop.matl[0];
        return shop;
    }
}
