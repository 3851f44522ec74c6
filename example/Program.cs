// The host's part, on the Unity stand-in in stubs/: builds the MainMenu and Game scenes' objects
// and wires the scripts' fields as the editor would, steps frames of 0.1 s and turns each typed
// line into the tap, or the game's own event, that it names. The zombie and headshot prefabs are
// blank placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Seconds per frame. Step scales it by Time.timeScale, so frames still run while the game is
    /// paused (scale 0) but game time stands still; the wait case divides by it.
    /// </summary>
    public const float Frame = 0.1f;

    // The loaded scene's objects that typed lines reach; a scene sets those it has, null the rest.
    public static MenuHandler menu;
    public static InGameMenuHandler inGame;
    public static ObjectiveHandler objective;
    public static GameObject environment, player;
    /// <summary>
    /// The HeadShot placeholder that the headshot line clones; BuildGame sets it, and building the
    /// menu leaves it as it was.
    /// </summary>
    static GameObject headShot;

    public static void Main()
    {
        Start();
        string line;
        // Stops at the end of input, or once Application.Quit has set Engine.quitAsked, as the
        // menu's Yes does.
        while (!Engine.quitAsked && (line = Console.ReadLine()) != null)
        {
            // The line is echoed first, so whatever its frames print follows the command that
            // caused it.
            Console.WriteLine("> " + line);
            Type(line);
        }
    }

    /// <summary>Loads the first scene and runs its first frame.</summary>
    public static void Start()
    {
        Engine.AddScene("MainMenu", BuildMainMenu);
        Engine.AddScene("Game", BuildGame);
        Engine.Load("MainMenu");
        Engine.Step(Frame);
    }

    /// <summary>Does what the line says, then runs one frame, or the frames of a wait.</summary>
    public static void Type(string line)
    {
        var words = line.Split(' ');
        double frames = 1;
        // The named cases reach the loaded scene's fields: level needs the main menu, while
        // objective, health, hold, headshot and leave need the Game scene; kill and ammo touch
        // only statics.
        switch (words[0])
        {
            case "level": menu.OnLevelButton(int.Parse(words[1])); break;
            case "objective": objective.OnNext(); break;
            // No zombie object is removed; only the static count that the level master keeps is
            // lowered, as a kill would lower it.
            case "kill": LevelMasterHandler.targetZombies--; break;
            case "ammo":
                InGameMenuHandler.myAmmo = int.Parse(words[1]);
                InGameMenuHandler.totalAmmo = int.Parse(words[2]);
                break;
            case "health": inGame.UpdateHealth(int.Parse(words[1])); break;
            case "hold":
                // Pistol, rifle or grenade shows exactly one of the three; any other word hides
                // all three.
                inGame.playerPistol.SetActive(words[1] == "pistol");
                inGame.playerRifle.SetActive(words[1] == "rifle");
                inGame.handGrenade.SetActive(words[1] == "grenade");
                break;
            case "headshot":
                // Instantiate gives a bare HeadShot(Clone) at the player's position, so the
                // HeadShot script is added here and runs from the next frame.
                UnityEngine.Object.Instantiate(headShot, player.transform.position, new Quaternion()).AddComponent<HeadShot>();
                break;
            case "volume":
                // Whichever scene is loaded supplies the slider; only its value is set here, and
                // that scene's script applies it during the frame below.
                var slider = menu != null ? menu.volumeSlider : inGame.volumeSlider;
                slider.GetComponent<Slider>().value = float.Parse(words[1], CultureInfo.InvariantCulture);
                break;
            // Sends the player's Collider to the environment's components as the object leaving
            // its trigger, as when the player falls out of the level.
            case "leave": environment.SendMessage("OnTriggerExit", player.GetComponent<Collider>()); break;
            // Seconds become 0.1 s frames, rounded: wait 1.8 gives 18 frames and wait 0.5 gives 5;
            // a wait under half a frame runs none.
            case "wait": frames = Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / Frame); break;
            default:
                // Any other line is a button name, such as Play or Pause, passed whole to the
                // loaded scene's handler.
                if (menu != null) menu.OnButton(line);
                else inGame.OnButton(line);
                break;
        }
        // Every case except wait runs exactly one frame, which is when the scripts react to what
        // the line changed.
        for (int i = 0; i < frames; i++) Engine.Step(Frame);
    }

    /// <summary>
    /// An object built hidden keeps its scripts from Awake and Start until something shows it.
    /// </summary>
    static GameObject Make(string name, bool shown = true)
    {
        var made = new GameObject(name);
        made.SetActive(shown);
        return made;
    }

    static void BuildMainMenu()
    {
        // Clearing the game's HUD sends volume and button lines to the menu.
        inGame = null;
        var camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<AudioSource>();
        menu = Make("Menu").AddComponent<MenuHandler>();
        menu.mainMenu = Make("Main Menu");
        menu.exitScreen = Make("Exit Screen", false);
        menu.levelScreen = Make("Level Screen", false);
        menu.loading = Make("Loading", false);
        menu.loading.AddComponent<LoadingHandler>();
        menu.settings = Make("Settings", false);
        menu.volumeSlider = Make("Volume Slider");
        menu.volumeSlider.AddComponent<Slider>().value = 1;
    }

    static void BuildGame()
    {
        // With menu cleared, volume and button lines go to the HUD.
        menu = null;
        var controller = Make("GameController");
        // The tag is how FindGameObjectWithTag, which the tests use, reaches the
        // LevelMasterHandler.
        controller.tag = "GameController";
        controller.AddComponent<AudioSource>();
        var master = controller.AddComponent<LevelMasterHandler>();
        master.survivalMode = Make("Survival Mode", false);
        master.zombieTarget = Make("Zombie Target", false);
        environment = Make("Environment");
        environment.AddComponent<AudioSource>();
        environment.AddComponent<EnvironmentExitGameOver>().gameOver = Make("Game Over", false);
        player = Make("Player");
        player.tag = "Player";
        // The leave line sends this Collider; a Collider on another object does not end the game.
        player.AddComponent<Collider>();

        inGame = Make("HUD").AddComponent<InGameMenuHandler>();
        inGame.pauseMenu = Make("Pause Menu", false);
        inGame.healthBar = Make("Health Bar");
        inGame.healthBar.AddComponent<Image>();
        inGame.ammo = Make("Ammo Text");
        inGame.ammo.AddComponent<Text>();
        // Index 0 is the pistol skin and index 1 the rifle skin; the tests check how the hold line
        // switches them.
        inGame.gun = new[] { Make("Pistol Skin"), Make("Rifle Skin", false) };
        inGame.settingsScreen = Make("Settings Screen", false);
        inGame.volumeSlider = Make("Volume Slider");
        inGame.volumeSlider.AddComponent<Slider>().value = 1;
        inGame.playerPistol = Make("Pistol");
        inGame.playerRifle = Make("Rifle", false);
        inGame.handGrenade = Make("Hand Grenade", false);
        inGame.grenadeAmmo = Make("Grenade Ammo Text").AddComponent<Text>();
        objective = Make("Objective").AddComponent<ObjectiveHandler>();

        headShot = Make("HeadShot");
        var zombie = Make("Zombie");
        var start = Make("Player Start").transform;
        var levelWin = Make("Level Win", false);
        var zombieCount = Make("Zombie Count");
        zombieCount.AddComponent<Text>();
        // Zombies alternate by z % 2: left for z = 0, right for 1, left again for 2.
        var spawnPoints = new[] { Make("Left Spawn").transform, Make("Right Spawn").transform };
        spawnPoints[0].position = new Vector3(-10, 0, 20);
        spawnPoints[1].position = new Vector3(10, 0, 20);
        // Level N: two waves of N + 1 zombies, one a second.
        master.levels = new GameObject[10];
        for (int n = 1; n <= 10; n++)
        {
            master.levels[n - 1] = Make("Level " + n, false);
            var level = master.levels[n - 1].AddComponent<LevelHandler>();
            // The target is the level's whole zombie count, two waves of n + 1: level 3 gets 2 * 4
            // = 8.
            level.target = 2 * (n + 1);
            level.player = player;
            level.playerPosition = start;
            level.levelWin = levelWin;
            level.zombieCount = zombieCount;
            level.zombies = new List<LevelHandler.LevelZombies>();
            for (int w = 1; w <= 2; w++)
            {
                var wave = new LevelHandler.LevelZombies { name = "Wave " + w, wave = new List<LevelHandler.Zombie>() };
                // z runs from 0 through n inclusive, which makes n + 1 zombies; level 1 spawns 2 a
                // wave.
                for (int z = 0; z <= n; z++)
                    wave.wave.Add(new LevelHandler.Zombie { delay = 1, prefab = zombie, spawnPoint = spawnPoints[z % 2] });
                level.zombies.Add(wave);
            }
        }
    }
}
