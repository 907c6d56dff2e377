/*
 * Checks tgGame's menu logic against the scene that Scenes.Menu builds: the prefs written on the
 * first build, how saved stars unlock levels and set the volume, the level picker, the scene
 * buttons and the time scale they restore, the popup toggles, and the sound button. A pref set
 * before Scenes.Menu tests what is read when the menu is built; a pref set after it tests what a
 * button reads when clicked.
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void FirstRunWritesTheDefaults()
    {
        // Building the menu with no saved prefs is what writes these defaults. A level's stars are
        // -1 while it is locked and 0 once it is open without stars.
        Scenes.Menu();

        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal(0, PlayerPrefs.GetInt("scores"));
        Assert.Equal(0, PlayerPrefs.GetInt("levelCurrent"));
        Assert.Equal(1, PlayerPrefs.GetInt("levelOpened"));
        Assert.Equal(6, PlayerPrefs.GetInt("levelMax"));
        Assert.Equal(0, PlayerPrefs.GetInt("levelStars1"));
        for (int i = 2; i <= 6; i++)
        {
            Assert.Equal(-1, PlayerPrefs.GetInt("levelStars" + i));
        }
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void SavedPrefsUnlockTheNextLevelAndMuteTheSound()
    {
        PlayerPrefs.SetInt("sound", 0);
        PlayerPrefs.SetInt("levelStars1", 2);
        // With two stars saved on level 1, the build turns level 2's -1 into 0. Level 3 stays -1
        // because level 2 has no stars yet.
        PlayerPrefs.SetInt("levelStars2", -1);

        Scenes.Menu();

        Assert.Equal(0, PlayerPrefs.GetInt("levelStars2"));
        Assert.Equal(-1, PlayerPrefs.GetInt("levelStars3"));
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void StartShowsTheLevelButtonsWithStarsOrLock()
    {
        // With two stars on level 1, its first two star objects are shown. Level 3 remains at -1,
        // so its lock is shown and its Button is not interactable.
        PlayerPrefs.SetInt("levelStars1", 2);
        tgGame menu = Scenes.Menu();

        menu.btnStart();

        Assert.True(menu.popupLevels.activeSelf);
        Assert.False(menu.popupMainMenu.activeSelf);
        tgLevelBtn first = menu.levelBtns[0], third = menu.levelBtns[2];
        Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(first.stars, s => s.activeSelf));
        Assert.False(first.imgLock.activeSelf);
        Assert.True(first.GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.True(third.imgLock.activeSelf);
        Assert.False(third.GetComponent<UnityEngine.UI.Button>().interactable);
    }

    [Fact]
    public void StartWithOneLevelGoesStraightToTheGame()
    {
        tgGame menu = Scenes.Menu();
        // This pref is changed after the build, so it shows that btnStart reads levelMax at click
        // time. With one level it skips the picker.
        PlayerPrefs.SetInt("levelMax", 1);

        menu.btnStart();

        Assert.Equal(Scenes.Game, Engine.SceneAsked);
        Assert.Equal(1, PlayerPrefs.GetInt("levelCurrent"));
    }

    [Fact]
    public void SceneButtonsLoadTheirSceneWithTimeRunning()
    {
        // Time is frozen before each scene button to show that the button sets the time scale back
        // to 1.
        Time.timeScale = 0;
        Scenes.Menu().btnLevel(3);
        Assert.Equal(3, PlayerPrefs.GetInt("levelCurrent"));
        Assert.Equal(Scenes.Game, Engine.SceneAsked);
        Assert.Equal(1, Time.timeScale);

        // A fresh menu goes from levelCurrent 3 to 4, because prefs carry over between menus
        // within a test.
        Scenes.Menu().btnNextLevel();
        Assert.Equal(4, PlayerPrefs.GetInt("levelCurrent"));
        Assert.Equal(Scenes.Game, Engine.SceneAsked);

        Time.timeScale = 0;
        Scenes.Menu().btnMainMenu();
        // The main-menu button is expected to ask for scene "1", not the "MainMenu" name that
        // Scenes assigns.
        Assert.Equal("1", Engine.SceneAsked);
        Assert.Equal(1, Time.timeScale);

        Scenes.Menu().btnRestart();
        Assert.Equal(Scenes.Game, Engine.SceneAsked);
    }

    [Fact]
    public void NextLevelAfterTheLastLoadsNothing()
    {
        // Level 6 is the last level: next still raises levelCurrent to 7, but no scene is
        // requested.
        PlayerPrefs.SetInt("levelCurrent", 6);
        Scenes.Menu().btnNextLevel();

        Assert.Equal(7, PlayerPrefs.GetInt("levelCurrent"));
        Assert.Null(Engine.SceneAsked);
    }

    [Fact]
    public void PopupButtonsSwapPopupsAndPauseTime()
    {
        tgGame menu = Scenes.Menu();

        menu.btnOptionsOnOff(true);
        Assert.True(menu.popupOptions.activeSelf);
        Assert.False(menu.popupMainMenu.activeSelf);
        // Closing the levels popup brings the main menu back, and closing the main menu hides it.
        menu.btnLevelsOnOff(false);
        Assert.True(menu.popupMainMenu.activeSelf);
        menu.btnMainMenuOnOff(false);
        Assert.False(menu.popupMainMenu.activeSelf);

        // The pause and shop popups both stop time with time scale 0, and closing either sets it
        // back to 1.
        menu.btnPauseOnOff(true);
        Assert.True(menu.popupPause.activeSelf);
        Assert.Equal(0, Time.timeScale);
        menu.btnPauseOnOff(false);
        Assert.False(menu.popupPause.activeSelf);
        Assert.Equal(1, Time.timeScale);
        menu.btnShopOnOff(true);
        Assert.True(menu.popupShop.activeSelf);
        Assert.Equal(0, Time.timeScale);
        menu.btnShopOnOff(false);
        Assert.Equal(1, Time.timeScale);

        AudioSource click = new GameObject("Click").AddComponent<AudioSource>();
        // The test expects soundPlay("Click") to start the AudioSource on the object named Click.
        menu.soundPlay("Click");
        Assert.True(click.isPlaying);
        menu.OpenGameURL("https://example.com/game");
        // The URL is expected to reach Engine.OpenedURL unchanged.
        Assert.Equal("https://example.com/game", Engine.OpenedURL);
        menu.btnQuit();
        Assert.True(Engine.QuitAsked);
    }

    [Fact]
    public void SoundButtonFlipsPrefSpriteAndVolume()
    {
        tgGame menu = Scenes.Menu();

        // Each press flips the sound pref between 1 and 0 and changes the sprite and the volume
        // with it.
        menu.btnSoundOnOff();
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.Same(menu.spSoundOff, menu.imgSoundBtn.sprite);
        Assert.Equal(0, AudioListener.volume);
        menu.btnSoundOnOff();
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Same(menu.spSoundOn, menu.imgSoundBtn.sprite);
        Assert.Equal(1, AudioListener.volume);

        // Each menu frame brings the pref in line with the volume.
        AudioListener.volume = 0;
        Engine.Frame();
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
    }
}
