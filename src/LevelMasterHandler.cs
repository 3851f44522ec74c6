using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelMasterHandler : MonoBehaviour {

    public static bool gameOver = false;        //if player died
    public GameObject[] levels;                 //each level
    public static int targetZombies = 0;        // number of zombies left
    public GameObject survivalMode;             //survival mode text
    public GameObject zombieTarget;            //target text

    /// <summary>
    /// default function
    /// </summary>
	void Start ()
    {
        LoadNextLevel();	
	}

    /// <summary>
    /// loads level according to the level number selected
    /// </summary>
    private void LoadNextLevel() {

        // Survival mode only shows its text; the level objects keep their scene state.
        if (MenuHandler.survivalMode)//select survival mode
        {
            survivalMode.SetActive(true);
            Debug.Log("Survive");
        }
        else //levels
        {
            zombieTarget.SetActive(true);
            //load loaded level
            for (int i = 0; i < 10; i++)
            {
                levels[i].SetActive(false);
            }
            // levelIndex is 1-based: level 1 activates levels[0].
            levels[MenuHandler.levelIndex - 1].SetActive(true);
        }
    }

    /// <summary>
    /// Unlocks level upon killing certain number of zombies in that particular level
    /// </summary>
    public void LevelUnlocker()
    {
        // GetInt returns 0 for a missing key, so the first win stores 100.
        PlayerPrefs.SetInt("Current Cash", (PlayerPrefs.GetInt("Current Cash") + 100)); //adds some cash

        // Each branch stores levelIndex + 1, e.g. winning level 3 stores 4. A higher stored value
        // is left alone. Winning level 10 unlocks nothing.
        if (MenuHandler.levelIndex == 1 )//level 2 unlocked
        {
            if (PlayerPrefs.GetInt("Levels Unlocked") <= 2)
            {
                PlayerPrefs.SetInt("Levels Unlocked", 2); //level 2 unlocked
            }
        }

        else if (MenuHandler.levelIndex == 2 )//level 3 unlocked
        {
            if (PlayerPrefs.GetInt("Levels Unlocked") <= 3)
            {
                PlayerPrefs.SetInt("Levels Unlocked", 3);//level 3 unlocked
            }
        }
        else if (MenuHandler.levelIndex == 3)//level 4 unlocked
        {
            if (PlayerPrefs.GetInt("Levels Unlocked") <= 4)
            {
                PlayerPrefs.SetInt("Levels Unlocked", 4);//level 4 unlocked
            }
        }
        else if (MenuHandler.levelIndex == 4)//level 5 unlocked
        {
            if (PlayerPrefs.GetInt("Levels Unlocked") <= 5)
            {
                PlayerPrefs.SetInt("Levels Unlocked", 5);//level 5 unlocked
            }
        }
        else if (MenuHandler.levelIndex == 5)//level 6 unlocked
        {
            if (PlayerPrefs.GetInt("Levels Unlocked") <= 6)
            {
                PlayerPrefs.SetInt("Levels Unlocked", 6);//level 6 unlocked
            }
        }
        else if (MenuHandler.levelIndex == 6)//level 7 unlocked
        {
            if (PlayerPrefs.GetInt("Levels Unlocked") <= 7)
            {
                PlayerPrefs.SetInt("Levels Unlocked", 7);//level 7 unlocked
            }
        }
        else if (MenuHandler.levelIndex == 7)//level 8 unlocked
        {
            if (PlayerPrefs.GetInt("Levels Unlocked") <= 8)
            {
                PlayerPrefs.SetInt("Levels Unlocked",8);//level 8 unlocked
            }
        }
        else if (MenuHandler.levelIndex == 8)//level 9 unlocked
        {
            if (PlayerPrefs.GetInt("Levels Unlocked") <= 9)
            {
                PlayerPrefs.SetInt("Levels Unlocked", 9);//level 9 unlocked
            }
        }
        else if (MenuHandler.levelIndex == 9)//level 10 unlocked
        {
            if (PlayerPrefs.GetInt("Levels Unlocked") <= 10)
            {
                PlayerPrefs.SetInt("Levels Unlocked", 10);//level 10 unlocked
            }
        }
       
    }
}
