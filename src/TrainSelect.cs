/*
 * Runs a ship selection and shop screen on top of PlayerPrefs and the shared Global.ships table.
 * Start fills that table with built-in stats, seeds saved values on the first run and shows ship
 * 0. Next and Prev move indexTrain, copy it into Global.TrainSelect, then call mag and play, which
 * read saved values for that ship. Ownership is kept under "store" plus ship index, upgrade levels
 * and color flags under "Svalue" plus ship index plus slot, and the Score key holds the currency
 * that BuyShip, buyColor and buyUP spend.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainSelect : MonoBehaviour {

    private static TrainSelect _instance;
    /// <summary>
    /// Found by type on first access and cached; if none exists it returns null and searches again
    /// on the next access.
    /// </summary>
    public static TrainSelect Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<TrainSelect>();
            }

            return _instance;
        }
    }

    public int scoreadd;
    public Text Score;

    public GameObject[] trains;
    public GameObject[] panels;
    public GameObject[] title;

    public GameObject buttonNext;
    public GameObject buttonPrev;
    public GameObject Play;
    public GameObject Buy;

    public Text nameTrain;
    public Text spent;

    /// <summary>
    /// Ownership per ship, 1 meaning owned; sized to trains.Length in Start and filled by LoadData.
    /// </summary>
    public int[] trainmass;
    public Slider[] sliders;
    public Text[] money;
    /// <summary>
    /// Upgrade price per slot, filled by mag and charged by buyUP.
    /// </summary>
    public float[] cost;

    public GameObject[] buybutton;
    public GameObject[] buytext;
    /// <summary>
    /// Per color slot, colors holds the owned-color button and colorstobuy the purchase button; the
    /// refresh loops leave exactly one of each pair active.
    /// </summary>
    public GameObject[] colors;
    public GameObject[] colorstobuy;
    public int shipspent;

    public Slider  Health, Speed, CountGun, Agility, Hardness;

    //ugrades
    public int[] upgrades;

    public bool[] spikes;

    /// <summary>
    /// Laid out three per ship, so ship n color c sits at n * 3 + c; ship 2 color 1 is index 7.
    /// </summary>
    public Material[] matl;
    public Color[] colorbutton;

  

    /// <summary>
    /// Ship on display; Next and Prev change it and copy it into Global.TrainSelect.
    /// </summary>
    int indexTrain = 0;

	// Use this for initialization
	public void Start ()
    {
        for (int i = 0; i < trains.Length; i++)
        {
            trains[i].SetActive(false);
        }

        // Both arrays must exist before play and mag index them.
        cost = new float[money.Length];
        trainmass = new int[trains.Length];
        // loadShip goes first because firstload copies the stats it sets into PlayerPrefs.
        loadShip();
        firstload();

        // Restores color slots 1 and 2 for ships 0 to 3. The key is built by string concatenation,
        // so ship 2 color 1 reads "Svalue251"; a missing key gives 0, meaning not owned.
        for (int j = 1; j <3; j++)
        {
            for (int i = 0; i < 4; i++)
            {
                Global.ships[i].idcolor[j] = (int)PlayerPrefs.GetFloat("Svalue" + i + 5 + j);
            }
        }
   

        // Sets the "amazon" key to 1 the first time it reads 0; nothing else in this class reads
        // it.
        if (PlayerPrefs.GetInt("amazon") == 0)
        {
            PlayerPrefs.SetInt("amazon", 1);
        }

        scoreadd = PlayerPrefs.GetInt("Score", 0);
        Score.text = scoreadd.ToString();

        // The stat bars open on ship 0's built-in stats, not its saved levels.
        Health.value = Global.ships[0].health;
        Speed.value = Global.ships[0].speed;
        Agility.value = Global.ships[0].rotationspeed;
        CountGun.value = Global.ships[0].canon;
        Hardness.value = Global.ships[0].range;

        // At ship 0, colorbutton index i matches the n * 3 + c layout.
        for (int i = 0; i < Global.ships[0].idcolor.Length; i++)
        {
            if (Global.ships[0].idcolor[i] == 1)
            {
                colors[i].GetComponentsInChildren<Image>()[1].color = colorbutton[i];
                colors[i].SetActive(true);
                colorstobuy[i].SetActive(false);
            }
            else
            {
                colors[i].SetActive(false);
                colorstobuy[i].SetActive(true);
            }
        }




        // play loads ownership and saved levels for Global.TrainSelect and picks Buy or Play; mag
        // then prices each upgrade from those levels.
        trains[0].SetActive(true);
        play();
        mag();
        for (int i = 0; i < sliders.Length; i++)
        {
            
            if (sliders[i].value == sliders[i].maxValue)
            {
                buybutton[i].SetActive(false);
                buytext[i].SetActive(false);
            }
        }

    }

    /// <summary>
    /// Reads saved values back into Global.ships. The inner loop assigns the same three fields on
    /// every pass, so the values under slot 3 are the ones kept; color flags fall back to the
    /// in-memory value when a key is missing.
    /// </summary>
    public void SaveLocalData()
    {
        for (int i = 0; i < Global.ships.Length; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                Global.ships[i].boom = PlayerPrefs.GetFloat("Svalue" + i + j, 0);
                Global.ships[i].damage = PlayerPrefs.GetFloat("Svalue" + i + j, 0);
                Global.ships[i].bullettime = PlayerPrefs.GetFloat("Svalue" + i + j, 0);
            }
            Global.ships[i].range = PlayerPrefs.GetFloat("Svalue" + i + 4, 0);
            Global.ships[i].idcolor[0] = (int)PlayerPrefs.GetFloat("Svalue" + i + 5 + 0, Global.ships[i].idcolor[0]);
            Global.ships[i].idcolor[1] = (int)PlayerPrefs.GetFloat("Svalue" + i + 5 + 1, Global.ships[i].idcolor[1]);
            Global.ships[i].idcolor[2] = (int)PlayerPrefs.GetFloat("Svalue" + i + 5 + 2, Global.ships[i].idcolor[2]);
        }
    }

    /// <summary>
    /// Missing "store" keys mean not owned; ship 0 is always forced to owned and that flag is
    /// saved.
    /// </summary>
    void LoadData()
    {
        for (int i = 1; i < trainmass.Length; i++)
        {
            trainmass[i] = PlayerPrefs.GetInt("store" + i, 0);
            
        }
        trainmass[0] = 1;
        PlayerPrefs.SetInt("store0", 1);
    }
    /// <summary>
    /// Sets built-in name, price and stats for seven ships, so Global.ships needs at least seven
    /// entries. Only ships 0 to 3 get a three-slot idcolor array, with color 0 owned.
    /// </summary>
    void loadShip()
    {
        Global.ships[0].name = "Alpha";
        // spent is the purchase price in Score, checked by BuyShip and shown by Next and Prev.
        Global.ships[0].spent = 0;
        Global.ships[0].health = 4;
        Global.ships[0].speed = 2;
        Global.ships[0].rotationspeed = 1;
        Global.ships[0].canon = 1;
        Global.ships[0].damage = 1;
        Global.ships[0].range = 1;
        Global.ships[0].boom = 1;
        Global.ships[0].accuracy = 1;
        Global.ships[0].idcolor = new int[3];
        Global.ships[0].idcolor[0] = 1;
        Global.ships[0].idcolor[1] = 0;
        Global.ships[0].idcolor[2] = 0;


        Global.ships[1].name = "Phoenix";
        Global.ships[1].spent = 5000;
        Global.ships[1].health = 3;
        Global.ships[1].speed = 3;
        Global.ships[1].rotationspeed = 2;
        Global.ships[1].damage = 1;
        Global.ships[1].range = 1;
        Global.ships[1].boom = 1;
        Global.ships[1].accuracy = 2;
        Global.ships[1].canon = 2;
        Global.ships[1].idcolor = new int[3];
        Global.ships[1].idcolor[0] = 1;
        Global.ships[1].idcolor[1] = 0;
        Global.ships[1].idcolor[2] = 0;


        Global.ships[2].name = "Blade";
        Global.ships[2].spent = 20000;
        Global.ships[2].health = 4;
        Global.ships[2].speed = 5;
        Global.ships[2].rotationspeed = 4;
        Global.ships[2].damage = 10;
        Global.ships[2].range = 1;
        Global.ships[2].boom = 1.2f;
        Global.ships[2].accuracy = 20;
        Global.ships[2].canon = 5;
        Global.ships[2].idcolor = new int[3];
        Global.ships[2].idcolor[0] = 1;
        Global.ships[2].idcolor[1] = 0;
        Global.ships[2].idcolor[2] = 0;


        Global.ships[3].name = "Bullet";
        Global.ships[3].spent = 60000;
        Global.ships[3].health = 2;
        Global.ships[3].speed = 3;
        Global.ships[3].rotationspeed = 6;
        Global.ships[3].damage = 10;
        Global.ships[3].range = 1;
        Global.ships[3].boom = 1.2f;
        Global.ships[3].accuracy = 20;
        Global.ships[3].canon = 6;
        Global.ships[3].idcolor = new int[3];
        Global.ships[3].idcolor[0] = 1;
        Global.ships[3].idcolor[1] = 0;
        Global.ships[3].idcolor[2] = 0;



        Global.ships[4].name = "Starfish";
        Global.ships[4].spent = 10000;
        Global.ships[4].health = 700;
        Global.ships[4].speed = 7;
        Global.ships[4].rotationspeed = 5;
        Global.ships[4].damage = 10;
        Global.ships[4].range = 40;
        Global.ships[4].boom = 1.2f;
        Global.ships[4].accuracy = 20;
        Global.ships[4].canon = 10;

        Global.ships[5].name = "Victoria";
        Global.ships[5].spent = 50000;
        Global.ships[5].health = 900;
        Global.ships[5].speed = 9;
        Global.ships[5].rotationspeed = 8;
        Global.ships[5].damage = 10;
        Global.ships[5].range = 40;
        Global.ships[5].boom = 1.2f;
        Global.ships[5].accuracy = 20;
        Global.ships[5].canon = 18;

        Global.ships[6].name = "Pride";
        Global.ships[6].spent = 100000;
        Global.ships[6].health = 1000;
        Global.ships[6].speed = 10;
        Global.ships[6].rotationspeed = 10;
        Global.ships[6].damage = 10;
        Global.ships[6].range = 40;
        Global.ships[6].boom = 1.2f;
        Global.ships[6].accuracy = 20;
        Global.ships[6].canon = 18;
    }

    /// <summary>
    /// Buys the selected ship if saved Score covers its price: 6000 against Phoenix's 5000 leaves
    /// 1000 and sets "store1" to 1, and play then swaps Buy for Play. With too little Score nothing
    /// changes.
    /// </summary>
    public void BuyShip()
    {
        if (PlayerPrefs.GetInt("Score", 0) >= Global.ships[Global.TrainSelect].spent)
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) - (int)Global.ships[Global.TrainSelect].spent);
            scoreadd = PlayerPrefs.GetInt("Score", 0);
            Score.text = scoreadd.ToString();
            PlayerPrefs.SetInt("store" + Global.TrainSelect, 1);
            play();
        }

    }

    /// <summary>
    /// Costs 250 and needs the selected ship owned. The flag is saved under "Svalue" + indexTrain +
    /// "5" + i, so ship 1 color 2 uses "Svalue152", the format Start and selectColor read;
    /// indexTrain must match Global.TrainSelect, as Next and Prev make it.
    /// </summary>
    public void buyColor(int i)
    {
        if((PlayerPrefs.GetInt("Score", 0) >= 250) && ( PlayerPrefs.GetInt("store" + Global.TrainSelect) == 1))
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) - 250);
            scoreadd = PlayerPrefs.GetInt("Score", 0);
            Score.text = scoreadd.ToString();
            Global.ships[indexTrain].idcolor[i] = 1;
            PlayerPrefs.SetFloat("Svalue" + indexTrain + 5 + i, Global.ships[indexTrain].idcolor[i]);
            colorstobuy[i].SetActive(false);
            colors[i].GetComponentsInChildren<Image>()[1].color = colorbutton[indexTrain * 3 + i];
            colors[i].SetActive(true);
        }
    }

    public void selectColor(int i)
    {
        // Acts only when the saved flag, or the in-memory one if the key is missing, equals 1.
        if (PlayerPrefs.GetFloat("Svalue" + indexTrain + 5 + i, Global.ships[indexTrain].idcolor[i]) == 1)
        {
            Material[] mats = GameObject.FindGameObjectWithTag("color").GetComponent<MeshRenderer>().materials;
            Global.ships[indexTrain].selectedcolor = i;
            // With one or two materials the whole material property is assigned; counts other than
            // one to three change nothing on the mesh.
            if (mats.Length == 1)
            {
                GameObject.FindGameObjectWithTag("color").GetComponent<MeshRenderer>().material = matl[indexTrain * 3 + i];
            }
            if (mats.Length == 2)
            {
                GameObject.FindGameObjectWithTag("color").GetComponent<MeshRenderer>().material = matl[indexTrain * 3 + i];
            }
            // Unity's materials getter returns a copy, so slot 1 is edited in that copy and the
            // array is assigned back.
            if (mats.Length == 3)
            {
                mats[1] = matl[indexTrain * 3 + i];
                GameObject.FindGameObjectWithTag("color").GetComponent<MeshRenderer>().materials = mats;
            }

        }
    }
    
    /// <summary>
    /// Refreshes the screen for Global.TrainSelect: ownership, Buy or Play, slider levels and
    /// upgrade buttons, which play shows only for an owned ship.
    /// </summary>
    public void play()
    {
        Debug.Log("POPO");
        LoadData();


        for (int i = 0; i < trains.Length; i++)
        {
            if (trainmass[i] == 1)
            {

                if (i == Global.TrainSelect)
                {
                    Buy.SetActive(false);
                    Play.SetActive(true);
                }
            }
            else
            {
                if (i == Global.TrainSelect)
                {
                    Buy.SetActive(true);
                    Play.SetActive(false);
                }
            }
        }

        for (int i = 0; i < sliders.Length; i++)
        {
            // Ship 2 slot 3 reads "Svalue23"; a missing key gives 0.
            sliders[i].value = PlayerPrefs.GetFloat("Svalue" + Global.TrainSelect + i);
        }

        if (trainmass[Global.TrainSelect] == 1)
        {
            spent.enabled = false;
            for (int i = 0; i < sliders.Length; i++)
            {
                buybutton[i].SetActive(true);
                buytext[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < sliders.Length; i++)
            {
                buybutton[i].SetActive(false);
            }
            spent.enabled = true;
        }
        // Runs after the buttons are shown, so maxed stats stay hidden even for an owned ship.
        for (int i = 0; i < sliders.Length; i++)
        {

            if (sliders[i].value == sliders[i].maxValue)
            {
                buybutton[i].SetActive(false);
                buytext[i].SetActive(false);
            }
        }



    }

    /// <summary>
    /// Runs once, flagged by the "firstload" key: saves each ship's built-in stats under slots 0 to
    /// 4 and color flags under 5 to 7, so ship 1 speed goes to "Svalue11". Needs loadShip to have
    /// run.
    /// </summary>
    public void firstload()
    {
        if (PlayerPrefs.GetInt("firstload") == 0)
        {
            PlayerPrefs.SetInt("firstload", 1);
            for (int i = 0; i < trains.Length; i++)
            {
                PlayerPrefs.SetFloat("Svalue" + i + 0, Global.ships[i].health);
                PlayerPrefs.SetFloat("Svalue" + i + 1, Global.ships[i].speed);
                PlayerPrefs.SetFloat("Svalue" + i + 2, Global.ships[i].rotationspeed);
                PlayerPrefs.SetFloat("Svalue" + i + 3, Global.ships[i].canon);
                PlayerPrefs.SetFloat("Svalue" + i + 4, Global.ships[i].range);
                PlayerPrefs.SetFloat("Svalue" + i + 5, Global.ships[i].idcolor[0]);
                PlayerPrefs.SetFloat("Svalue" + i + 6, Global.ships[i].idcolor[1]);
                PlayerPrefs.SetFloat("Svalue" + i + 7, Global.ships[i].idcolor[2]);
            }
        }
    }

    /// <summary>
    /// Callers must not step past the last ship; buttonNext is hidden once indexTrain reaches
    /// trains.Length - 1.
    /// </summary>
    public void Next()
    {
        indexTrain++;
        Global.ships[indexTrain].selectedcolor = 0;
        buttonPrev.SetActive(true);
        if (indexTrain == trains.Length - 1)
        {
            buttonNext.SetActive(false);
        }
        for (int i = 0; i < trains.Length; i++)
        {
            trains[i].SetActive(false);
        }
        trains[indexTrain].SetActive(true);
        nameTrain.text = Global.ships[indexTrain].name;
        spent.text = Global.ships[indexTrain].spent.ToString();

        Health.value = Global.ships[indexTrain].health;
        Speed.value = Global.ships[indexTrain].speed;
        Hardness.value = Global.ships[indexTrain].range;
        Agility.value = Global.ships[indexTrain].rotationspeed;
        // The gun bar shows half the canon count, so Victoria's 18 shows as 9.
        CountGun.value = (Global.ships[indexTrain].canon) / 2;

        for (int i = 0; i < Global.ships[indexTrain].idcolor.Length; i++)
        {
            if (Global.ships[indexTrain].idcolor[i] == 0)
            {
                colors[i].SetActive(false);
                colorstobuy[i].SetActive(true);
            }
            else
            {
                colors[i].GetComponentsInChildren<Image>()[1].color = colorbutton[indexTrain * 3 + i];
                colors[i].SetActive(true);
                colorstobuy[i].SetActive(false);
            }
        }


        Play.SetActive(false);
        Buy.SetActive(true);
        // Must be set before mag and play, which read saved keys by it; play then replaces the
        // default Buy with Play if the ship is owned.
        Global.TrainSelect = indexTrain;
        Debug.Log(Global.TrainSelect);

        mag();


        play();


    }
    /// <summary>
    /// Charges the price mag stored, saves the slider value plus one, then mag raises the slider
    /// and reprices at 250 per level: a slider at 2 saves 3 and the next price is 750.
    /// </summary>
    public void buyUP(int i)
    {
        
        int pr = (int)cost[i];
        if (PlayerPrefs.GetInt("Score", 0) >= pr )
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) - pr);

            PlayerPrefs.SetFloat("Svalue" + Global.TrainSelect + i, sliders[i].value + 1);
            scoreadd = PlayerPrefs.GetInt("Score", 0);
            Score.text = scoreadd.ToString();
            mag();
        }

        // Runs whether or not the purchase went through.
        for (int e = 0; e < sliders.Length; e++)
        {

            if (sliders[e].value == sliders[e].maxValue)
            {
                buybutton[e].SetActive(false);
                buytext[e].SetActive(false);
            }
        }

    }

    /// <summary>
    /// Mirror of Next toward index 0; buttonPrev is hidden at 0 and callers must not go below it.
    /// </summary>
    public void Prev()
    {
        indexTrain--;
        Global.ships[indexTrain].selectedcolor = 0;

        buttonNext.SetActive(true);
        if (indexTrain == 0)
        {
            buttonPrev.SetActive(false);
        }
        for (int i = 0; i < trains.Length; i++)
        {
            trains[i].SetActive(false);
        }
        trains[indexTrain].SetActive(true);
        nameTrain.text = Global.ships[indexTrain].name;
        spent.text = Global.ships[indexTrain].spent.ToString();

        Health.value = Global.ships[indexTrain].health;
        Speed.value = Global.ships[indexTrain].speed;
        Agility.value = Global.ships[indexTrain].rotationspeed;
        Hardness.value = Global.ships[indexTrain].range;
        CountGun.value = (Global.ships[indexTrain].canon)/2;

        for (int i = 0; i < Global.ships[indexTrain].idcolor.Length; i++)
        {
            if (Global.ships[indexTrain].idcolor[i] == 0)
            {
                colors[i].SetActive(false);
                colorstobuy[i].SetActive(true);
            }
            else
            {
                colors[i].GetComponentsInChildren<Image>()[1].color = colorbutton[indexTrain * 3 + i];
                colors[i].SetActive(true);
                colorstobuy[i].SetActive(false);
            }
        }



        Play.SetActive(false);
        Buy.SetActive(true);
        Global.TrainSelect = indexTrain;
        Debug.Log(Global.TrainSelect);

        // GetInt gives 0 for a missing key, so this holds unless a negative value is stored under
        // "store".
        if (PlayerPrefs.GetInt("store") >=0)
        mag();


        play();
    }
	// Update is called once per frame
	void Update ()
    {
       
    }

    /// <summary>
    /// Sliders are only raised, never lowered, to the saved level. Each price is the saved level
    /// times 250, so level 4 costs 1000; level 0 leaves that slot's button, label and cost
    /// untouched.
    /// </summary>
    void mag()
    {

        for (int i = 0; i < sliders.Length; i++)

        {
            if (sliders[i].value < PlayerPrefs.GetFloat("Svalue" + Global.TrainSelect + i))
            {
                sliders[i].value = PlayerPrefs.GetFloat("Svalue" + Global.TrainSelect + i);
            }
        }
        for (int i = 0; i < money.Length; i++)
        {
            int mc = (int)PlayerPrefs.GetFloat("Svalue" + Global.TrainSelect + i, 0);
            // This local shadows the field, hence this.cost below.
            float cost = mc * 250;

            if (cost != 0)
            {
            
                buybutton[i].SetActive(true);
           
                money[i].text = cost.ToString();
                this.cost[i] = cost;
            }
        }
    }
}
