/*
 * Runs the menu and in-level UI of a Unity game. It stores progress in PlayerPrefs: the sound
 * flag, the total score, the current and opened level, and a star count for each level. It also
 * toggles popups, pauses through Time.timeScale and loads scenes. Awake clears the level score and
 * calls PlayerLoadPrefs, which seeds missing keys, applies the sound flag and then calls LoadL.
 * Win and Lose freeze time and show their popup, and Win also records stars and may open the next
 * level. Other scripts reach it through Instance, and the shop and control buttons forward to
 * singletons of other classes.
 */
#region - Using -
using UnityEngine;
using UnityEngine.UI;
#endregion

/// <summary>
/// Game main control.
/// Капитан Очевидность: Игровой скрипт
/// </summary>
public class tgGame : MonoBehaviour
{
    #region - Vars -

    [Header("Scenes Name")]
    public string strSceneMainMenu;
    public string strSceneGame;

    [Header("Game Params")]
    [Tooltip("Количество уровней")]
    public int levelMax = 6;

    public GameObject ragdoll;

    public int maxunlockedlevel=1;
    /// <summary>
    /// Raised by 100 on each successful buyAmmo and shown in bulletnumbertext.
    /// </summary>
    public int bulletnum;
    public Text bulletnumbertext;
    public Text scoretext;
    public GameObject boom;
    public Button boost;
    public GameObject next;
    public int inarow;

    [Tooltip("Количество очков в текущей сцене")]
    public int scoresOnCurrentLevel;

    [Tooltip("Текущее время в сцене")]
    public float ftimer;

    [Header("Popups")]
    public GameObject popupMainMenu;
    public GameObject popupLevels;
    public GameObject popupOptions;
    public GameObject popupPause;
    public GameObject popupWin;
    public GameObject popupLose;
    public GameObject popupShop;

    [Header("Sound Button Image")]
    public Image imgSoundBtn;
    public Sprite spSoundOn;
    public Sprite spSoundOff;
    public Slider sliderSound;

    [Header("Level Buttons")]
    public tgLevelBtn[] levelBtns;
    public Button nextlvl;

    [Header("Stars")]
    public int stars;
    public GameObject[] starsOn;
    public GameObject[] starsOff;

    /// <summary>
    /// Bool flag - is main menu scene.
    /// </summary>
    bool isMainMenu;

    static tgGame _instance;

    #endregion

    #region - Main -

    int qwe = 0;

    /// <summary>
    /// Finds the first tgGame in the scene on first use and caches it; if none exists it returns
    /// null and searches again on the next access.
    /// </summary>
    public static tgGame Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = FindObjectOfType<tgGame>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Unity sends OnMouseDown and OnMouseUp for clicks on this object's collider; while time is
    /// frozen the turret flag keeps its last value.
    /// </summary>
    public void OnMouseDown()
    {
        if (Time.timeScale != 0)
        {
            F3DTurret.Instance.isFiring = true;
        }
    }
    public void OnMouseUp()
    {
        if (Time.timeScale != 0)
        {
            F3DTurret.Instance.isFiring = false;
        }
    }
    /// <summary>
    /// Загружает PlayerPrefs или создает PlayerPrefs при первом запуске.
    /// </summary>
    public void PlayerLoadPrefs()
    {
        // isMainMenu is decided first, so the sound button sprite below is only touched in the
        // menu scene.
        if(Application.loadedLevelName == strSceneMainMenu)
        {
            isMainMenu = true;
        }
        PlayerPrefs.SetInt("levelMax", levelMax);

        if(!PlayerPrefs.HasKey("sound"))
        {
            PlayerPrefs.SetInt("sound", 1);
        }

        if(!PlayerPrefs.HasKey("scores"))
        {
            PlayerPrefs.SetInt("scores", 0);
        }
        if (!PlayerPrefs.HasKey("levelCurrent"))
        {
            PlayerPrefs.SetInt("levelCurrent", 0);
        }
        if(!PlayerPrefs.HasKey("levelOpened"))
        {
            PlayerPrefs.SetInt("levelOpened", 1);
        }
        // Level 1 is seeded with 0 before the loop, so the loop leaves it at 0 while every other
        // missing level gets -1.
        if (!PlayerPrefs.HasKey("levelStars1"))
        {
            PlayerPrefs.SetInt("levelStars1", 0);
        }

        for(int i = 1; i < PlayerPrefs.GetInt("levelMax")+1; i++)
        {
            if(!PlayerPrefs.HasKey("levelStars" + i.ToString()))
            {
                PlayerPrefs.SetInt("levelStars"+i.ToString(), -1);
            }
        }

        // Both branches pass the stored flag to btnSoundSet, which writes the same value back and
        // sets the sprite.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            AudioListener.volume = 1;
            if (isMainMenu)
            {
                btnSoundSet(PlayerPrefs.GetInt("sound"));
            }
        }
        else
        {
            AudioListener.volume = 0;
            if (isMainMenu)
            {
                btnSoundSet(PlayerPrefs.GetInt("sound"));
            }
        }

        // Level i+1 moves from -1 to 0 once level i has more than 0 stars; e.g. levelStars2 = 2
        // and levelStars3 = -1 make levelStars3 0 at i = 2. At i = 0 the key levelStars0 is read,
        // which nothing here writes, so GetInt returns 0 and this step makes no change.
        for (int i = 0; i < levelMax; i++)
        {
            Debug.Log(PlayerPrefs.GetInt("levelStars" + (i + 1).ToString()));
            if (PlayerPrefs.GetInt("levelStars" + (i + 1).ToString()) < 0 && PlayerPrefs.GetInt("levelStars" + i.ToString()) > 0)
            {
                PlayerPrefs.SetInt("levelStars" + (i + 1), 0);
            }
        }

        LoadL();
    }

    /// <summary>
    /// Выводит в лог текущий уровень вне главного меню.
    /// </summary>
    public void LoadL()
    {
        if(!isMainMenu)
        {
            int scene = PlayerPrefs.GetInt("levelCurrent");
            Debug.Log("LVL="+ scene);
        }
    }

    /// <summary>
    /// Loads the level buttons.
    /// </summary>
    public void LoadLevelButtons()
    {
        // levelBtns needs at least levelMax entries; button i shows the stars of level i+1, since
        // stored levels are numbered from 1.
        for (int i = 0; i < levelMax; i++)
        {
            levelBtns[i].SetStars(PlayerPrefs.GetInt("levelStars"+(i+1).ToString()));
        }
    }


    /// <summary>
    /// Opens the URL.
    /// </summary>
    /// <param name="sURL">S UR.</param>
    public void OpenGameURL(string sURL)
    {
        Application.OpenURL(sURL);
    }
    /// <summary>
    /// Sounds play.
    /// </summary>
    /// <param name="s">S.</param>
    public void soundPlay(string s)
    {
      // Looks the object up by name on every call, so an object with that name and an AudioSource
      // must exist.
      GameObject.Find(s).GetComponent<AudioSource>().Play();
    }
    #endregion

    #region - Other Methods -

    #region MainButtons

    /// <summary>
    /// Quit game.
    /// </summary>
    public void btnQuit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Start game.
    /// </summary>
    public void btnStart()
    {
        // Resets time first, since a pause or result popup may have left it at 0. With one stored
        // level the game scene opens directly as level 1; otherwise the level picker is shown.
        Time.timeScale = 1;
        if (PlayerPrefs.GetInt("levelMax") == 1)
        {
            PlayerPrefs.SetInt("levelCurrent", 1);
            Application.LoadLevel(strSceneGame);
        }
        else
        {
            btnLevelsOnOff(true);
            btnMainMenuOnOff(false);
            LoadLevelButtons();
        }
    }

    /// <summary>
    /// Level restart.
    /// </summary>
    public void btnRestart()
    {
        Time.timeScale = 1;
        Application.LoadLevel(strSceneGame);
    }

    /// <summary>
    /// Loads the next level.
    /// </summary>
    public void btnNextLevel()
    {
        Debug.Log("<color=yellow><b>Level " + (PlayerPrefs.GetInt("levelCurrent") +1).ToString()  + " is Loaded</b></color>");
        Time.timeScale = 1;

        // levelCurrent is raised before the range check, so at the last level it stays raised with
        // no load; e.g. with levelMax 6 and current 6 it becomes 7 and nothing loads.
        PlayerPrefs.SetInt("levelCurrent", PlayerPrefs.GetInt("levelCurrent")+1);

        int lvl = PlayerPrefs.GetInt("levelCurrent");
        if (lvl<= levelMax)
        {
            Application.LoadLevel(strSceneGame);
        }

    }

    /// <summary>
    /// Loads the level.
    /// </summary>
    /// <param name="n">The row index.</param>
    public void btnLevel(int n)
    {
        Debug.Log("<color=yellow><b>Level " + n.ToString() + " is Loaded</b></color>");
        Time.timeScale = 1;

        // n is the 1-based level number that Win and the star keys read back.
        PlayerPrefs.SetInt("levelCurrent", n);

        Application.LoadLevel(strSceneGame);
    }

    /// <summary>
    /// Go to main menu.
    /// </summary>
    public void btnMainMenu()
    {
        Time.timeScale = 1;
        // Loads the scene at build index 1, not by the name in strSceneMainMenu.
        Application.LoadLevel(1);
    }

    /// <summary>
    /// Mains the menu button on off.
    /// </summary>
    /// <param name="b">If set to <c>true</c> b.</param>
    public void btnMainMenuOnOff(bool b)
    {
        if(b)
        {
            popupMainMenu.SetActive(true);
        }
        else
        {
            popupMainMenu.SetActive(false);
        }
    }

    /// <summary>
    /// Options button on off.
    /// </summary>
    /// <param name="b">If set to <c>true</c> b.</param>
    public void btnOptionsOnOff(bool b)
    {
        if (b)
        {
            popupMainMenu.SetActive(false);
            popupOptions.SetActive(true);
        }
        else
        {
            popupMainMenu.SetActive(true);
            popupOptions.SetActive(false);
        }
    }

    /// <summary>
    /// Levels button on off.
    /// </summary>
    /// <param name="b">If set to <c>true</c> b.</param>
    public void btnLevelsOnOff(bool b)
    {
        if (b)
        {
            popupMainMenu.SetActive(false);
            popupLevels.SetActive(true);
        }
        else
        {
            popupMainMenu.SetActive(true);
            popupLevels.SetActive(false);

        }
    }

    /// <summary>
    /// Pause button on off.
    /// </summary>
    /// <param name="b">If set to <c>true</c> b.</param>
    public void btnPauseOnOff(bool b)
    {
        if (b)
        {
            popupMainMenu.SetActive(false);
            popupShop.SetActive(false);

            Time.timeScale = 0;
            popupPause.SetActive(true);
        }
        else
        {
            // Resuming always turns popupMainMenu and popupShop back on, whatever state they had
            // before pausing.
            popupMainMenu.SetActive(true);
            popupShop.SetActive(true);
            Time.timeScale = 1;
            popupPause.SetActive(false);
            
        }
    }

    /// <summary>
    /// Shop button on off.
    /// </summary>
    /// <param name="b">If set to <c>true</c> b.</param>
    public void btnShopOnOff(bool b)
    {
        if (b)
        {
            // Opening the shop freezes time as a pause does; closing it resumes time without
            // touching other popups.
            Time.timeScale = 0;
            popupShop.SetActive(true);

        }
        else
        {
            Time.timeScale = 1;
            popupShop.SetActive(false);
        }
    }
    #endregion

    #region Dialogs

    /// <summary>
    /// Activate Win dialog and set it's Score/MaxScore.
    /// </summary>
    public void Win()
    {
        popupMainMenu.SetActive(false);
        popupShop.SetActive(false);

        // Time freezes before the GBNHZshow object's ShowNow is called and the results are
        // written.
        Time.timeScale = 0f;
        LANRIDORFlurry.Instance.pSetEventStr("User Win");
        GameObject.Find("GBNHZshow").GetComponent<GBNHZshow>().ShowNow();

        // Adds this level's points to the stored total; Save adds the same value again if called
        // afterwards, because scoresOnCurrentLevel is not cleared.
        PlayerPrefs.SetInt("scores", PlayerPrefs.GetInt("scores") + scoresOnCurrentLevel);
        int lvl = PlayerPrefs.GetInt("levelCurrent");

        popupWin.SetActive(true);
        if (lvl>= levelMax)
        {
            next.SetActive(false);
        }
        // Example: stars = 2 hides starsOff 0 and 1 and starsOn 2, leaving two lit stars and one
        // empty one.
        for (int i = 0; i < stars; i++)
        {
            starsOff[i].SetActive(false);
        }
        for (int i = stars; i < 3; i++)
        {
            starsOn[i].SetActive(false);
        }
        // Overwrites the stored star count even when it is lower than an earlier result for this
        // level.
        PlayerPrefs.SetInt("levelStars" + PlayerPrefs.GetInt("levelCurrent").ToString(), stars);

        // A new level opens only when the highest opened level is won and it is below the stored
        // levelMax; e.g. opened 3, current 3, max 6 gives opened 4.
        if (PlayerPrefs.GetInt("levelCurrent") == PlayerPrefs.GetInt("levelOpened") && PlayerPrefs.GetInt("levelOpened") < PlayerPrefs.GetInt("levelMax"))
        {
            PlayerPrefs.SetInt("levelOpened", PlayerPrefs.GetInt("levelOpened")+1);
        }

        if(PlayerPrefs.GetInt("levelCurrent")<levelMax)
        {
            nextlvl.gameObject.SetActive(true);
        }
        else
        {
            nextlvl.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Activate Lose dialog and set it's Score.
    /// </summary>
    public void Lose()
    {
        // Unlike Win, losing writes no score and no stars.
        Time.timeScale = 0f;
        popupMainMenu.SetActive(false);
        popupShop.SetActive(false);

        popupLose.SetActive(true);
        LANRIDORFlurry.Instance.pSetEventStr("User Lose");
        GameObject.Find("GBNHZshow").GetComponent<GBNHZshow>().ShowNow();
    }

    /// <summary>
    /// Save scores and score on current level.
    /// </summary>
    public void Save()
    {
        PlayerPrefs.SetInt("scores", PlayerPrefs.GetInt("scores") + scoresOnCurrentLevel);
    }
    #endregion

    /// <summary>
    /// Sound on/off.
    /// </summary>
    public void btnSoundOnOff()
    {

        // Any stored value other than 0 counts as on, so a press always writes 0 or 1.
        if (PlayerPrefs.GetInt("sound")==0)
        {
            PlayerPrefs.SetInt("sound", 1);
            imgSoundBtn.sprite = spSoundOn;
            AudioListener.volume = 1;

        }
        else
        {
            PlayerPrefs.SetInt("sound", 0);
            imgSoundBtn.sprite = spSoundOff;
            AudioListener.volume = 0;
        }
    }
    /// <summary>
    /// Any x other than 1 mutes and stores 0.
    /// </summary>
    public void btnSoundSet(int x)
    {

        if (x==1)
        {
           
            PlayerPrefs.SetInt("sound", 1);
            imgSoundBtn.sprite = spSoundOn;
            AudioListener.volume = 1;
        }
        else
        {
            PlayerPrefs.SetInt("sound", 0);
            imgSoundBtn.sprite = spSoundOff;
            AudioListener.volume = 0;
          
        }

    }
    

    /// <summary>
    /// Sync sound setting with volume.
    /// </summary>
    public void MainMenuUpd()
    {
        // Brings the stored flag and the button sprite in line when AudioListener.volume was
        // changed somewhere else; Update calls this every unpaused frame.
        if (isMainMenu)
        {
            if (AudioListener.volume == 0 && PlayerPrefs.GetInt("sound") == 1)
            {
                btnSoundSet(0);
            }
            else
            if (AudioListener.volume > 0 && PlayerPrefs.GetInt("sound") == 0)
            {
                btnSoundSet(1);
            }
        }
    }
    #endregion
     #region - MonoBehaviour -
     /// <summary>
     /// Мы запускаем Awake(), чтобы инициализировать все необходимое до запуска любой функции Start() Будь то первая сцена или следующая.
     /// </summary>
    void Awake()
    {
        if (Application.loadedLevelName == strSceneMainMenu)
        {
            Debug.Log("SNDVOL=" + AudioListener.volume);
            MainMenuUpd();
        }

        // The level score is cleared before prefs load, so each scene starts spending from 0.
        scoresOnCurrentLevel = 0;
        PlayerLoadPrefs();


        // prevent iphone screen dim
        Screen.sleepTimeout = SleepTimeout.NeverSleep;        
    }

    void Start()
    {
    }
    public void buyAmmo(int cost)
    {
        // Works on Instance rather than this object. A cost equal to the balance is accepted; e.g.
        // score 50 and cost 50 leave 0 and add 100 bullets.
        if (Instance.scoresOnCurrentLevel >= cost)
        {
            Instance.scoresOnCurrentLevel = Instance.scoresOnCurrentLevel - cost;
            Instance.bulletnum = Instance.bulletnum + 100;
            Instance.bulletnumbertext.text = Instance.bulletnum.ToString();
            Instance.scoretext.text = "SCORE: " + Instance.scoresOnCurrentLevel.ToString();
        }
    }
    public void boostspeed()
    {
        // Each press adds 20 units per second along the selected car's forward axis to its current
        // velocity, so repeated presses stack.
        AwakeInst.Instance.Cars[Global.TrainSelect].GetComponent<RCCCarControllerV2>().rigid.velocity += AwakeInst.Instance.Cars[Global.TrainSelect].GetComponent<RCCCarControllerV2>().transform.forward * 20;
    }
    public void buyHP(int cost)
    {
        if (Instance.scoresOnCurrentLevel >= cost)
        {
            Instance.scoresOnCurrentLevel = Instance.scoresOnCurrentLevel - cost;
            // Health rises by 10 and is capped at 100; e.g. 95 becomes 105 and then 100, giving a
            // fill of 1.0.
            CheckpointReached.Instance.health = CheckpointReached.Instance.health + 10;
            if (CheckpointReached.Instance.health >= 100)
            {
                CheckpointReached.Instance.health = 100;
            }
            // GetComponentsInChildren also searches the healthbar object itself, so index 0 is the
            // first Image found there or in its children.
            CheckpointReached.Instance.healthbar.GetComponentsInChildren<Image>()[0].fillAmount = CheckpointReached.Instance.health / 100f;
            Instance.scoretext.text = "SCORE: " + Instance.scoresOnCurrentLevel.ToString();
        }
    }
    /// <summary>
    /// Запускается во время игры. Мы обновляем там информацию.
    /// </summary>
    void Update()
    {
        // Nothing here advances while time is frozen, including the sound sync.
        if (Time.timeScale != 0)
        {
            ftimer += Time.deltaTime;

            MainMenuUpd();
        }
    }

    public void KnopkaWheel()
    {
        // These button handlers forward to the RCCCarControllerV2 singleton, so one must exist
        // when they are pressed.
        RCCCarControllerV2.Instance.KnopkaWheel();
    }
    public void knopkaAccel()
    {
        RCCCarControllerV2.Instance.knopkaAccel();
    }
    public void KnopkaStrelki()
    {
        RCCCarControllerV2.Instance.KnopkaStrelki();
    }

    #endregion
}
