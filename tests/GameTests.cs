using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts share statics, Time.timeScale and PlayerPrefs, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>Sets the statics the tests rely on and loads the main menu, as the example starts.</summary>
    static MenuHandler Menu()
    {
        // The scripts' statics outlive scene loads and earlier tests, so each one is reset before
        // Program.Start reloads the main menu and drops the last test's objects.
        MenuHandler.levelIndex = 0;
        MenuHandler.survivalMode = false;
        InGameMenuHandler.loadLevelScreen = false;
        LoadingHandler.gameLoaded = false;
        Time.timeScale = 1;
        Program.Start();
        return Program.menu;
    }

    static void Type(params string[] lines)
    {
        foreach (var line in lines) Program.Type(line);
    }

    static LevelMasterHandler Master()
    {
        // Finds the controller by the tag BuildGame gives it, so this works only while the Game
        // scene is loaded.
        return GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelMasterHandler>();
    }

    /// <summary>Chooses level n from the menu and, unless told not to, closes the objective.</summary>
    static LevelHandler Play(int n, bool objective = true)
    {
        Menu();
        // In the level line's frame the loading screen's script asks for Game, and Step loads it
        // at the end of that frame, so the next line already meets the Game scene.
        Type("Play", "level " + n);
        // Closing the objective starts time again, since a level opens paused on it.
        if (objective) Type("objective");
        return Master().levels[n - 1].GetComponent<LevelHandler>();
    }

    /// <summary>What the stand-in prints while play runs: the only trace of an opened URL or an ad call.</summary>
    static string Screen(Action play)
    {
        var screen = new StringWriter();
        var console = Console.Out;
        Console.SetOut(screen);
        try
        {
            play();
        }
        finally
        {
            Console.SetOut(console);
        }
        return screen.ToString();
    }

    [Fact]
    public void MenuNavigation()
    {
        var menu = Menu();
        Type("Play");
        Assert.True(menu.levelScreen.activeSelf);
        Assert.False(menu.mainMenu.activeSelf);
        Type("LevelBack");
        Assert.True(menu.mainMenu.activeSelf);
        Assert.False(menu.levelScreen.activeSelf);
        Type("Settings");
        Assert.True(menu.settings.activeSelf);
        Type("Cross");
        Assert.False(menu.settings.activeSelf);
    }

    [Fact]
    public void ExitAsksThenQuits()
    {
        var menu = Menu();
        Type("Exit");
        Assert.True(menu.exitScreen.activeSelf);
        Type("No");
        Assert.False(menu.exitScreen.activeSelf);
        Type("Yes");
        Assert.True(Engine.quitAsked);
    }

    [Fact]
    public void StoreLinksOpen()
    {
        // An opened URL leaves no state behind; the stand-in's screen is where it shows.
        var screen = Screen(() =>
        {
            Menu();
            Type("RateUs", "MoreGames", "Tractors", "Cars", "Wrestling");
            Play(1);
            // RatesUs is the HUD's own button name, typed as it stands.
            Type("RatesUs");
        });
        var store = "open https://play.google.com/store/apps/";
        foreach (var page in new[] { "developer?id=Example+Studio", "details?id=com.example.chained_tractor_racing",
            "details?id=com.example.chained_cars_driving", "details?id=com.example.real_women_wrestling" })
            Assert.Contains(store + page + "\n", screen);
        // Split gives one more piece than there are matches, so 3 means the game's own page was
        // opened twice: by RateUs in the menu and by RatesUs in the HUD.
        Assert.Equal(3, screen.Split(store + "details?id=com.example.dead_halloween_zombie\n").Length);
    }

    [Fact]
    public void MenuVolumeReachesTheCamera()
    {
        Menu();
        Type("volume 0.4");
        // The menu slider's value reaches the camera's AudioSource within the one frame that the
        // line runs.
        Assert.Equal(0.4f, GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void ChoosingALevelLoadsIt()
    {
        var menu = Menu();
        // Set so that the test can show that choosing a level clears survival mode.
        MenuHandler.survivalMode = true; // left from an earlier survival run
        Type("Play");
        menu.OnLevelButton(3);
        Assert.True(menu.loading.activeSelf);
        Assert.False(menu.levelScreen.activeSelf);
        // Five frames: the Game scene loads at the end of the first, and the banner is hidden
        // once, which gives a Split length of 2.
        var screen = Screen(() => Type("wait 0.5"));
        Assert.Null(Program.menu);
        Assert.Equal(2, screen.Split("Heyzap: hide banner").Length);
        var master = Master();
        // Only index 2, which is level 3, is shown.
        for (int i = 0; i < 10; i++) Assert.Equal(i == 2, master.levels[i].activeSelf);
        Assert.True(master.zombieTarget.activeSelf);
        Assert.False(master.survivalMode.activeSelf);
    }

    [Fact]
    public void SurvivalShowsItsText()
    {
        Menu();
        Type("Play", "Survive");
        var master = Master();
        Assert.True(master.survivalMode.activeSelf);
        Assert.False(master.zombieTarget.activeSelf);
        Assert.All(master.levels, level => Assert.False(level.activeSelf));
    }

    [Fact]
    public void ObjectivePausesUntilNext()
    {
        Play(1, false);
        // A level opens with the objective up and time stopped.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Program.objective.gameObject.activeSelf);
        Type("objective");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Program.objective.gameObject.activeSelf);
    }

    [Fact]
    public void WavesSpawnAtTheirDelaysAndNotWhilePaused()
    {
        var level = Play(1, false);
        // Three paused seconds: the frames pass but game time doesn't, so nothing spawns.
        Type("wait 3");
        Assert.Null(GameObject.Find("Zombie(Clone)"));
        Type("objective", "wait 0.5");
        Assert.Null(GameObject.Find("Zombie(Clone)"));
        // 0.5 s and then 0.6 s of running time pass the one-second delay of the first zombie.
        Type("wait 0.6");
        Assert.NotNull(GameObject.Find("Zombie(Clone)"));
        // The count shows level 1's target, 2 * (1 + 1) = 4, with no kills yet.
        Assert.Equal("4", level.zombieCount.GetComponent<Text>().text);
        // Five paused seconds leave the level in wave 1; resuming and 1.5 s more reach wave 2.
        Type("Pause", "wait 5");
        Assert.Equal("Wave 1", level.CurrentWave.name);
        Type("Resume", "wait 1.5");
        Assert.Equal("Wave 2", level.CurrentWave.name);
    }

    [Fact]
    public void VictoryPaysAndUnlocks()
    {
        PlayerPrefs.SetInt("Current Cash", 50);
        PlayerPrefs.SetInt("Levels Unlocked", 1);
        var level = Play(1);
        // Four kills meet level 1's target of 4; the win screen is still hidden after 1.8 s and is
        // shown after another 0.3 s.
        Type("kill", "kill", "kill", "kill", "wait 1.8");
        Assert.False(level.levelWin.activeSelf);
        Type("wait 0.3");
        Assert.True(level.levelWin.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // Victory raised the cash from 50 by 100 and unlocked one more level.
        Assert.Equal(150, PlayerPrefs.GetInt("Current Cash"));
        Assert.Equal(2, PlayerPrefs.GetInt("Levels Unlocked"));
    }

    [Fact]
    public void HudFollowsThePlayer()
    {
        Play(1);
        var hud = Program.inGame;
        Type("ammo 12 60");
        Assert.Equal("12/60", hud.ammo.GetComponent<Text>().text);
        // With the grenade held, the ammo line goes to the grenade count, and the gun's 12/60
        // stays.
        Type("hold grenade", "ammo 3 0");
        Assert.Equal("3", hud.grenadeAmmo.text);
        Assert.Equal("12/60", hud.ammo.GetComponent<Text>().text);
        Type("hold rifle");
        Assert.True(hud.gun[1].activeSelf);
        Assert.False(hud.gun[0].activeSelf);
        Type("hold pistol");
        Assert.True(hud.gun[0].activeSelf);
        Assert.False(hud.gun[1].activeSelf);
        Type("health 150");
        // Health 150 fills three quarters of the bar, that is 150 out of 200.
        Assert.Equal(0.75f, hud.healthBar.GetComponent<Image>().fillAmount);
        Type("volume 0.3");
        // The HUD's volume reaches both the environment's AudioSource and the controller's.
        Assert.Equal(0.3f, Program.environment.GetComponent<AudioSource>().volume);
        Assert.Equal(0.3f, Master().GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void PauseMenu()
    {
        Play(4);
        var hud = Program.inGame;
        Type("Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(hud.pauseMenu.activeSelf);
        Type("Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(hud.pauseMenu.activeSelf);
        Type("Settings");
        Assert.True(hud.settingsScreen.activeSelf);
        Type("Cross");
        Assert.False(hud.settingsScreen.activeSelf);
        Type("Pause", "Restart");
        // Restart reloads the scene, which gives a new HUD object with level 4 chosen again.
        Assert.NotSame(hud, Program.inGame);
        Assert.True(Master().levels[3].activeSelf);
        Type("Pause", "MainMenu");
        // Leaving from the pause menu puts time back to 1 and opens the menu on its main screen,
        // not the level screen.
        Assert.Equal(1, Time.timeScale);
        Assert.False(Program.menu.levelScreen.activeSelf);
    }

    [Fact]
    public void NextPlaysTheNextLevelThenTheMenuOpensOnLevels()
    {
        Play(1);
        Type("Next");
        Assert.True(Master().levels[1].activeSelf);
        Assert.False(Master().levels[0].activeSelf);
        // After Next, the MainMenu line and one more frame open the menu on its level screen.
        Type("MainMenu", "wait 0.1");
        Assert.True(Program.menu.levelScreen.activeSelf);
        // There is no level after the last: Next plays it again.
        Play(10);
        Type("Next");
        Assert.True(Master().levels[9].activeSelf);
    }

    [Fact]
    public void OnlyThePlayerFallingOutEndsTheGame()
    {
        Play(1);
        var gameOver = Program.environment.GetComponent<EnvironmentExitGameOver>().gameOver;
        // A Collider on another object leaving the environment neither shows game over nor stops
        // time.
        Program.environment.SendMessage("OnTriggerExit", Program.inGame.gameObject.AddComponent<Collider>());
        Assert.False(gameOver.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Type("leave");
        Assert.True(gameOver.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void HeadShotHidesAfterTwoSecondsOfGameTime()
    {
        Play(1);
        // The headshot stays through three paused seconds and is gone two running seconds after
        // Resume.
        Type("headshot", "Pause", "wait 3");
        Assert.NotNull(GameObject.Find("HeadShot(Clone)"));
        Type("Resume", "wait 2");
        Assert.Null(GameObject.Find("HeadShot(Clone)"));
    }

    [Fact]
    public void LevelUnlockerRules()
    {
        Play(1);
        PlayerPrefs.SetInt("Current Cash", 0);
        PlayerPrefs.SetInt("Levels Unlocked", 5);
        // While level 1 is played with 5 levels unlocked, the count is not lowered.
        Master().LevelUnlocker();
        Assert.Equal(5, PlayerPrefs.GetInt("Levels Unlocked"));
        // At level 10, the last, there is no level to unlock: the count stays 3, and cash goes
        // from 0 to 200 over the two calls.
        MenuHandler.levelIndex = 10;
        PlayerPrefs.SetInt("Levels Unlocked", 3);
        Master().LevelUnlocker();
        Assert.Equal(3, PlayerPrefs.GetInt("Levels Unlocked"));
        Assert.Equal(200, PlayerPrefs.GetInt("Current Cash"));
    }

    [Fact]
    public void UnknownButtonsChangeNothing()
    {
        var menu = Menu();
        // An unknown button name leaves the menu's screens, the HUD's screens and the time scale
        // as they were.
        Type("Bogus");
        Assert.True(menu.mainMenu.activeSelf);
        Assert.False(menu.levelScreen.activeSelf || menu.exitScreen.activeSelf || menu.loading.activeSelf || menu.settings.activeSelf);
        Play(1);
        Type("Bogus");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Program.inGame.pauseMenu.activeSelf || Program.inGame.settingsScreen.activeSelf);
    }
}
