/*
 * Sets up a race scene and runs its start countdown. Awake shows the selected player car and stops
 * all engines. For the level stored under the PlayerPrefs key "levelCurrent", it activates that
 * level's object and moves the player and two AI cars to spawn points taken from Targets; level 1
 * keeps the cars where they are placed in the scene. Start opens the control-choice panel and
 * pauses when no control mode is saved. Update counts TimerRace down with the engines held off,
 * then starts every engine and enables the race Timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class AwakeInst : MonoBehaviour
{
    private static AwakeInst _instance;
    /// <summary>
    /// Finds the first AwakeInst in the scene on first use and caches it; the result is null if
    /// none exists.
    /// </summary>
    public static AwakeInst Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<AwakeInst>();
            }
            return _instance;
        }
    }

    public GameObject[] CarsAI;
    public RCCCarControllerV2[] CarsAIRCC;

    public GameObject Level1;
    public GameObject Level2;
    public GameObject Level3;
    public GameObject Level4;
    public GameObject Level5;
    public GameObject Level6;

    public GameObject[] Targets;

    public GameObject[] Cars;

    public RCCCarControllerV2[] CarsRCC;
    public tgGame TG;
    public float TimerRace;
    public Text Obratniy;
    
    public GameObject VyborUprav;
    public Timer Allracetim;

    void Awake()
    {
        // Global.TrainSelect indexes Cars and CarsRCC together, so both arrays must list the cars
        // in the same order.
        Cars[Global.TrainSelect].SetActive(true);
        // Time.timeScale is global and CheckpointReached sets it to 0 on a win, so it is set back
        // to 1 for the new race.
        Time.timeScale = 1;

        // Engines are switched off here and again every frame in Update until the countdown ends.
        for (int i = 0; i < CarsAIRCC.Length; i++)
        {
            CarsAIRCC[i].engineRunning = false;
        }
        CarsRCC[Global.TrainSelect].engineRunning = false;

        // Each level value picks its own Targets indices; level 6 reads index 18, so Targets needs
        // at least 19 entries. Any value outside 1 to 6 activates no level.
        if (PlayerPrefs.GetInt("levelCurrent") == 1)
        {
            Level1.SetActive(true);
        }
        if (PlayerPrefs.GetInt("levelCurrent") == 2)
        {
            Level2.SetActive(true);
            Cars[Global.TrainSelect].transform.position = Targets[6].transform.position;
            Cars[Global.TrainSelect].transform.rotation = Targets[6].transform.rotation;

            // Only CarsAI[0] and CarsAI[1] are moved; any further AI cars keep their scene
            // positions.
            CarsAI[0].transform.position = Targets[0].transform.position;
            CarsAI[0].transform.rotation = Targets[0].transform.rotation;
            CarsAI[1].transform.position = Targets[1].transform.position;
            CarsAI[1].transform.rotation = Targets[1].transform.rotation;
        }
        if (PlayerPrefs.GetInt("levelCurrent") == 3)
        {
            Level3.SetActive(true);
            Cars[Global.TrainSelect].transform.position = Targets[7].transform.position;
            Cars[Global.TrainSelect].transform.rotation = Targets[7].transform.rotation;

            CarsAI[0].transform.position = Targets[3].transform.position;
            CarsAI[0].transform.rotation = Targets[3].transform.rotation;
            CarsAI[1].transform.position = Targets[4].transform.position;
            CarsAI[1].transform.rotation = Targets[4].transform.rotation;
        }
        if (PlayerPrefs.GetInt("levelCurrent") == 4)
        {
            Level4.SetActive(true);
            Cars[Global.TrainSelect].transform.position = Targets[8].transform.position;
            Cars[Global.TrainSelect].transform.rotation = Targets[8].transform.rotation;

            CarsAI[0].transform.position = Targets[9].transform.position;
            CarsAI[0].transform.rotation = Targets[9].transform.rotation;
            CarsAI[1].transform.position = Targets[10].transform.position;
            CarsAI[1].transform.rotation = Targets[10].transform.rotation;
        }
        if (PlayerPrefs.GetInt("levelCurrent") == 5)
        {
            Level5.SetActive(true);
            Cars[Global.TrainSelect].transform.position = Targets[12].transform.position;
            Cars[Global.TrainSelect].transform.rotation = Targets[12].transform.rotation;

            CarsAI[0].transform.position = Targets[13].transform.position;
            CarsAI[0].transform.rotation = Targets[13].transform.rotation;
            CarsAI[1].transform.position = Targets[14].transform.position;
            CarsAI[1].transform.rotation = Targets[14].transform.rotation;
        }
        if (PlayerPrefs.GetInt("levelCurrent") == 6)
        {
            Level6.SetActive(true);
            Cars[Global.TrainSelect].transform.position = Targets[16].transform.position;
            Cars[Global.TrainSelect].transform.rotation = Targets[16].transform.rotation;

            CarsAI[0].transform.position = Targets[17].transform.position;
            CarsAI[0].transform.rotation = Targets[17].transform.rotation;
            CarsAI[1].transform.position = Targets[18].transform.position;
            CarsAI[1].transform.rotation = Targets[18].transform.rotation;
        }
    }

    public void Start()
    {
        // GetInt returns 0 for a key that was never saved. The game then stays paused until
        // UpravlenieVybrano sets timeScale back to 1.
        if (PlayerPrefs.GetInt("Upravlene") == 0)
        {
            VyborUprav.SetActive(true);
            Time.timeScale = 0f;
        }
    }

    /// <summary>
    /// Each of the three Upravlenie methods stores its mode, 1, 2 or 3, under "Upravlene". None of
    /// them unpauses the game.
    /// </summary>
    public void UpravlenieVybranoWheel()
    {
        PlayerPrefs.SetInt("Upravlene", 1);
    }
    public void UpravlenieVybranoStrelki()
    {
        PlayerPrefs.SetInt("Upravlene", 2);
    }

    public void UpravlenieVybranoAccel()
    {
        PlayerPrefs.SetInt("Upravlene", 3);
    }
    public void UpravlenieVybrano()
    {
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Turning the selected car off and on again runs OnDisable and then OnEnable on its
    /// components.
    /// </summary>
    public void OnOfCar()
    {
        Cars[Global.TrainSelect].SetActive(false);
        Cars[Global.TrainSelect].SetActive(true);
    }

    void Update()
    {
        // Time.deltaTime is scaled time, so the countdown stands still while the control panel has
        // timeScale at 0.
        TimerRace -= Time.deltaTime;
        // The "0" format rounds to the nearest whole second: 2.6 shows "3" and 0.4 shows "0". At
        // exactly 0 both blocks run in the same frame.
        if (TimerRace >= 0)
        {
            Obratniy.text = TimerRace.ToString("0");
            CarsRCC[Global.TrainSelect].engineRunning = false;
            for (int i = 0; i < CarsAIRCC.Length; i++)
            {
                CarsAIRCC[i].engineRunning = false;
            }
        }

        // Once the timer is below zero, only this block runs. It enables the engines and
        // Allracetim again on every later frame.
        if (TimerRace <= 0)
        {
            Obratniy.enabled = false;
            for (int i = 0; i < CarsAIRCC.Length; i++)
            {
                CarsAIRCC[i].engineRunning = true;
            }
            CarsRCC[Global.TrainSelect].engineRunning = true;
            Allracetim.enabled = true;
        }

    }
}
