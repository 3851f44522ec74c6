using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class InGameMenuHandler : MonoBehaviour {

    public GameObject pauseMenu;                       //paused screen                              
    public static int myAmmo = 0;                      //ammo of player
    public static int totalAmmo = 0;                   //total ammo of player
    public GameObject healthBar;                       //health bar of player
    public GameObject ammo;                            //ammo text ui on screen
    public GameObject[] gun;                           //pistol and rifle skin
    public GameObject settingsScreen;                  //setting screen
    public GameObject volumeSlider;                    // volume slider of settings screen
    public GameObject playerPistol;                    // pistol of player
    public GameObject playerRifle;                     // rifle of player
    public GameObject handGrenade;                     // grenade of player
    public Text grenadeAmmo;                           // grenade ammo of player
    public static bool loadLevelScreen = false;        // on next we are loading levelselectscreen

    private bool once;

	
	// Update is called once per frame
	void Update () {

        // While the grenade is held only the loaded count is shown; otherwise it shows
        // loaded/total, e.g. "12/60".
        if (!handGrenade.activeSelf) //show ammo by checking the gun player is holding
            ammo.GetComponent<Text>().text = myAmmo.ToString() + "/" + totalAmmo.ToString();  //update the ammo

        if (handGrenade.activeSelf)//show ammo by checking the gun player is holding
            grenadeAmmo.text = myAmmo.ToString(); //update the ammo

        // Copies the slider into the shared static each frame, then applies it to both audio
        // sources below.
        MenuHandler.volumeValue = volumeSlider.GetComponent<Slider>().value; //track the value of slider
        // An object named "Environment" and one tagged "GameController" must each carry an
        // AudioSource, or these lines throw every frame.
        GameObject.Find("Environment").GetComponent<AudioSource>().volume = MenuHandler.volumeValue; // update the value of volume in volume slider
        GameObject.FindGameObjectWithTag("GameController").GetComponent<AudioSource>().volume = MenuHandler.volumeValue;// update the value of volume in volume slider

        // If neither gun is active, both skins keep their last state.
        if (playerPistol.activeSelf)
        { //checking which gun is active
            gun[0].SetActive(true); //change gun skin to pistol
            gun[1].SetActive(false); //change gun skin to pistol
        }
        else if (playerRifle.activeSelf)
        { //checking which gun is active
            gun[1].SetActive(true); //change gun skin to rifle
            gun[0].SetActive(false); //change gun skin to rifle
        }  
	}

    /// <summary>
    /// waits for two seconds
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(2f);
    }

    /// <summary>
    /// function to work like a button
    /// </summary>
    /// <param name="name"> string with name of the button pressed </param>
    public void OnButton(string name)
    {
        // The name must match the button's string exactly; unknown names fall through and do
        // nothing.
        switch (name)
        {

            case "Pause":
                //pause game, show pause menu and open intersitital ad
                Heyzap.HZInterstitialAd.Show();
                // Pause leaves the time scale at zero; Resume, MainMenu, Restart and Next each set
                // it back to 1.
                Time.timeScale = 0;
                pauseMenu.SetActive(true);
                break;

            case "Settings":
                //show the settings screen
                settingsScreen.SetActive(true);
                break;

            case "Cross":
                //hide the setting, basically once we are done with setting we want to close it
                settingsScreen.SetActive(false);
                break;

            case "MainMenu":
                //we need to load the main menu by changing value of timescale to 1 otherwise new scene will load with timescale as 0 and game will look frozen
                Time.timeScale = 1;
                //show the incentivized ad
                Heyzap.HZIncentivizedAd.Show();
                //load main menu
                SceneManager.LoadScene("MainMenu");
                break;

            case "Restart":
                //unpause game, otherwise the reloaded scene will look frozen
                Time.timeScale = 1;
                //show incentivized ad
                Heyzap.HZIncentivizedAd.Show();
                //reload the game scene to play the same level again
                SceneManager.LoadScene("Game");
                break;

            case "Resume":
                //ones click on resume, unpause the game
                Time.timeScale = 1;
                //close pause menu
                pauseMenu.SetActive(false);
                break;

            case "Next":
                //unpause game
                Time.timeScale = 1;
                //show incentivized ad
                Heyzap.HZIncentivizedAd.Show();
                //bool to identify we want to show level selection menu once main menu loads
                loadLevelScreen = true;
                //ones player done with level, increase level index to move to next level; after the last (10th) level it stays there
                if (MenuHandler.levelIndex < 10) MenuHandler.levelIndex++;
                //load the game scene again which starts the next level
                SceneManager.LoadScene("Game");
                break;

            case "RatesUs":
                //open play store to give 5 star rating
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.dead_halloween_zombie");
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// change health bar value
    /// </summary>
    /// <param name="value"></param>
    public void UpdateHealth(int value)
    {
        // Health is divided by 200 as a float, e.g. 150 gives a fill of 0.75; integer division
        // would give 0.
        healthBar.GetComponent<Image>().fillAmount = value / 200f;
    }
}
