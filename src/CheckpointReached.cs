/*
 * Tracks the player car's laps and checkpoints and decides the race result. Start paints the
 * object tagged "color" with the material chosen for the selected car, and caches the checkpoint
 * children in the same way as AICheckpointReached. Update points the arrow strelka at the next
 * checkpoint and refreshes the lap label. OnTriggerEnter advances through the checkpoints and
 * works out the live place against the two AI cars. When the last lap ends, it compares their lap
 * counts to award first, second or third place, saves the score and calls tgGame's Win or Lose;
 * the win flag then freezes time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class CheckpointReached : MonoBehaviour
{
    public GameObject aicar;
    public GameObject aicar1;
    public AICheckpointReached AIOLOLO1;
    public AICheckpointReached AIOLOLO2;
    public tgGame tG;
  
    private string[] names;
    public int health;
    public GameObject healthbar;
    public int currentCheckpoint;
    public int laps;
    public GameObject strelka;
    public Text lapsLabel;
    public Transform[] Targets;
    public float RotationSpeed;

    public Material[] matl;

    private bool win;

    private Quaternion _lookRotation;
    private Vector3 _direction;
    /// <summary>
    /// Counts the AI cars that, when the player finishes, have at least as many laps as the player:
    /// 0 means first place, 1 second and 2 third.
    /// </summary>
    public int YouFuckingPlace = 0;

    /// <summary>
    /// Holds the live place, from 1 to 3, shown during the race. Its starting value of 4 displays
    /// until the first checkpoint.
    /// </summary>
    public int YourPlace = 4;

    public Text WinOrLoseText;
    public Text Honey;
    public float money;

    public Text TimeWin;
    public Text TimeLose;
    public Text loser;

    public Text PlaceText;

    /// <summary>
    /// laps is an int compared against this float, so it must hold a whole number for laps ==
    /// LapsToWin to match.
    /// </summary>
    public float LapsToWin; 

    public GameObject upravlenie;
    public RCCCarControllerV2 Eto;

    private static CheckpointReached _instance;
    public GameObject RccUprav;

    

    public static CheckpointReached Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<CheckpointReached>();
            }
            return _instance;
        }
    }


            void Start()
    {
    
        // selectedcolor indexes matl, so matl needs an entry for every colour id.
        int id = Global.ships[Global.TrainSelect].selectedcolor;
        var currentMaterials = GameObject.FindGameObjectWithTag("color").GetComponent<MeshRenderer>().materials;

        // With one or two materials, the material property is assigned. With three, only slot 1 is
        // replaced and the array is written back, because materials returns a copy.
        if (currentMaterials.Length == 1)
        {
            GameObject.FindGameObjectWithTag("color").GetComponent<MeshRenderer>().material = matl[id];
        }

        if (currentMaterials.Length == 2)
        {
            GameObject.FindGameObjectWithTag("color").GetComponent<MeshRenderer>().material = matl[id];
        }

        if (currentMaterials.Length == 3)
        {
            currentMaterials[1] = matl[id];
            GameObject.FindGameObjectWithTag("color").GetComponent<MeshRenderer>().materials = currentMaterials;
        }

        health = 100;
        currentCheckpoint = 0;
        laps = 0;

        // The 0 in this custom numeric format is replaced by the number, so YourPlace 2 displays
        // "Place: 2/3".
        PlaceText.text = YourPlace.ToString("Place: 0/3");

        names =
            new string[GameObject.Find("Checkpoints").transform.childCount];
        Targets =
            new Transform[GameObject.Find("Checkpoints").transform.childCount];

        for (int i = 0;
            i < GameObject.Find("Checkpoints").transform.childCount;
            i++)
        {
            names[i] =
                GameObject.Find("Checkpoints").transform.GetChild(i)
                    .gameObject
                    .name;
            Targets[i] = GameObject.Find("Checkpoints").transform.GetChild(i);
        
        }
    }



    void Update()
    {
        if (win)
        {
            Time.timeScale = 0f;
        }
        // Shows the lap in progress: with laps 0 and LapsToWin 3 it reads "Laps 1/3".
        lapsLabel.text = "Laps " + (laps+1 ) + "/" +  LapsToWin;

        // currentCheckpoint is the next checkpoint to enter, so the arrow always points ahead of
        // the car.
        _direction = Targets[currentCheckpoint].position;
        strelka.transform.LookAt(_direction);
    }

    void OnCollisionEnter(Collision collider)
    {
        
    }

    void OnTriggerEnter(Collider col) //Попадание в текущий чекпоинт
    {
        // Before the first checkpoint, touching "Terrain" moves the car to a fixed point;
        // afterwards it moves to the last checkpoint passed. Velocity and rotation are left
        // unchanged.
        if (col.gameObject.tag == "Terrain")
        {
            switch (currentCheckpoint)
            {
                case 0:
                    transform.position = new Vector3(241.9605f, 18.38000f, 717.0368f);
                    break;

                default:
                    transform.position = Targets[currentCheckpoint - 1].position;
                    break;
            }
            
        }

        
        // The finish only counts after every earlier checkpoint has been passed in order. Because
        // of the else-if, the same trigger cannot also advance a checkpoint.
        if (col.transform.parent.gameObject.name == "finish" &&
            currentCheckpoint == names.Length - 1)        //Если номер текущего чекпоинта совпадает с последним чекпоинтом
        {
            laps++; //то повышаем кол-во кругов на 1
            currentCheckpoint = 0; //обнуляем цифру последнего чекпоинта 
            // The win flag makes sure results, score and stars are applied only once.
            if (laps == LapsToWin && !win)  //если все круги закончены и если до этого он не выиграл 
            {
                win = true; 
                
                // A tie counts against the player: with the player on lap 3, an AI car that also
                // has 3 laps adds one to the place.
                if(aicar.GetComponent<AICheckpointReached>().CurrentLaps() >= laps)
                    {
                YouFuckingPlace++;

                    }
                    if (aicar1.GetComponent<AICheckpointReached>().CurrentLaps() >= laps)
                    {
                YouFuckingPlace++;
                    }

                // First place adds a 1000 bonus and gives three stars. Unlike second place, it
                // also disables the car controller Eto and the upravlenie object.
                if(YouFuckingPlace <= 0)
                {
                    WinOrLoseText.text = "First Place!";
                    Honey.text = (tgGame.Instance.scoresOnCurrentLevel + 1000).ToString();//кол-во очков и после этого вывелось  окно победы

                    // The result is added to the running "Score" total saved in PlayerPrefs.
                    PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + tgGame.Instance.scoresOnCurrentLevel + 1000);
                    
                    tG.stars = 3;

                    RccUprav.SetActive(false);
                  
                    TimeWin.text = "TIME : " + GameObject.Find("CanvasGame").GetComponent<Timer>().timer;
                    
                    Eto.enabled = false;
                    upravlenie.SetActive(false);
                    tG.Win();
                }

                if(YouFuckingPlace == 1)
                {
                    WinOrLoseText.text = "Second Place!";
                    Honey.text = (tgGame.Instance.scoresOnCurrentLevel + 800).ToString();//кол-во очков и после этого вывелось  окно победы

                    PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + tgGame.Instance.scoresOnCurrentLevel + 800);
                    TimeWin.text = "TIME : " + GameObject.Find("CanvasGame").GetComponent<Timer>().timer;
                  
                    RccUprav.SetActive(false);
                    tG.stars = 2;

                    tG.Win();
                }

               

                // Third place saves no score and goes to the lose screen.
                if (YouFuckingPlace == 2)
                {
                   
                    RccUprav.SetActive(false);
                    TimeLose.text = GameObject.Find("CanvasGame").GetComponent<Timer>().timer;
                    loser.text = "Third Place!";
                    tG.Lose();
                }
            }
        }
        else if (names[currentCheckpoint] ==
            col.transform.parent.gameObject.name)             //Если чекпоинт совпадает с столкновением
        {
            currentCheckpoint++;                              //то кол-во чекпоинтов увеличивается

            // One is added for each AI car on a later lap, or on the same lap at an equal or later
            // checkpoint. For example, with the player on lap 1 at checkpoint 3, an AI car at lap
            // 1, checkpoint 3 counts and one at lap 0 does not, which gives place 2.
            YourPlace = 1;
            if (AIOLOLO1.laps >= laps)
            {
                if(AIOLOLO1.currentCheckpoint >= currentCheckpoint)
                {
                    YourPlace++;
                }
                else if(AIOLOLO1.laps > laps)
                {
                    YourPlace++;
                }
                
            }
            if (AIOLOLO2.laps >= laps)
            {
                if (AIOLOLO2.currentCheckpoint >= currentCheckpoint)
                {
                    YourPlace++;
                }
                 else if(AIOLOLO2.laps > laps)
                {
                    YourPlace++;
                }
                
            }
            PlaceText.text = YourPlace.ToString("Place: 0/3");
        }
    }
}
