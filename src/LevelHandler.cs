using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Assertions;
using System.Collections;
using ChartboostSDK;

public class LevelHandler : MonoBehaviour {

    public int target = 0;                                      //value to kill to win the game
    public GameObject player;                                   //player object
    public Transform playerPosition;                            //initial position of player
    public GameObject levelWin;                                 //level win panel
    public GameObject zombieCount;                              //zombie count ui on screen
    public List<LevelZombies> zombies;                          // list of zombies; wave of zombies

    private bool once;                                          // declare level win 
    private LevelZombies m_CurrentWave;                         //current wave
    private float m_DelayFactor = 1f;

    /// <summary>
    /// One spawn entry: wait delay seconds, then spawn prefab at spawnPoint.
    /// </summary>
    [Serializable]
    public class Zombie
    {
        public float delay;
        public GameObject prefab;
        public Transform spawnPoint;
    }

    [Serializable]
    public class LevelZombies
    {
        public string name;
        public List<Zombie> wave;
    }

    public LevelZombies CurrentWave { get { return m_CurrentWave; } }

    private void Start() {
        Chartboost.cacheInterstitial(CBLocation.Default); //ads intersitial 
        player.transform.position = playerPosition.position; // set player position
        StartCoroutine(SpawnLoop()); //load zombie
        // Update compares this static counter against zero, so it has to be reset to the target
        // for each level.
        LevelMasterHandler.targetZombies = target;
    }

    private void Update() {
        //show current state of zombie left to kill
        zombieCount.GetComponent<Text>().text = LevelMasterHandler.targetZombies.ToString();

        // once ensures Victory is scheduled a single time, even if the counter drops below zero.
        if (!once)
        {  //if player achieved the target and have not shown win panel 
            //until this point
            if (LevelMasterHandler.targetZombies <= 0)
            {
                once = true;
                // The 2 s delay is on scaled time; Victory then freezes the game.
                Invoke("Victory", 2f);
            }
        }
    }

    /// <summary>
    /// spawns the zombie according to wave and delay
    /// </summary>
    /// <returns></returns>
    IEnumerator SpawnLoop() {
        m_DelayFactor = 1f;

        foreach (LevelZombies levelWave in zombies) {
            m_CurrentWave = levelWave;
            foreach (Zombie zombie in levelWave.wave) {
                // A delay of zero or less spawns this zombie in the same frame as the previous
                // one.
                if(zombie.delay > 0f) {
                    // Every delay is scaled by m_DelayFactor; at 1 a 3 s delay stays 3 s.
                    yield return new WaitForSeconds(zombie.delay * m_DelayFactor);
                }

                //instantiate the zombie
                Instantiate(zombie.prefab, zombie.spawnPoint.position, zombie.spawnPoint.rotation);
            }
            // Waits one frame before starting the next wave.
            yield return null;
        }

        yield return null;
    }

    /// <summary>
    /// stop the game and show victory
    /// </summary>
    private void Victory()
    {
        levelWin.SetActive(true);
        Chartboost.cacheInterstitial(CBLocation.Default);
        Time.timeScale = 0;
        //unlocks next level
        GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelMasterHandler>().LevelUnlocker();

    }
}
