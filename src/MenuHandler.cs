using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ChartboostSDK;

public class MenuHandler : MonoBehaviour {

    public GameObject mainMenu;    //main menu screen      
    public GameObject exitScreen;  //exit screen 
    public GameObject levelScreen; //level selet screen
    public GameObject loading;     //loading screen
    public GameObject settings;    //setting screen
    /// <summary>
    /// Static, so the value survives scene loads between the menu and the game.
    /// </summary>
    public static int levelIndex = 0; //load the level.  if 0 keep it is level select screen and if 1 or higher number than load that level
    public static bool survivalMode; // survival mode when player selects 
    public static float volumeValue; //value of audio volume which could be 0 or 1
    public GameObject volumeSlider; //slider used to adjust volume

     private bool once;
     Heyzap.HZBannerShowOptions showOptions = new Heyzap.HZBannerShowOptions();   //banner ad

    /// <summary>
    /// Awake runs before Start and before any button handler, so Heyzap is started before any ad
    /// call in this scene.
    /// </summary>
    void Awake() {
        //start heyzap with app id (start-app),it fetches provider available for that particular id
        Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
        //now, once the provider is got, intersitital , banner ad is fetched from network
        Heyzap.HZIncentivizedAd.Fetch();
        showOptions.Position = "top";
        //later to show the ads at the screen
        Heyzap.HZBannerAd.ShowWithOptions(showOptions);
    }

    void Start()
    {
        //cache the chartboost interstitial
        Chartboost.cacheInterstitial(CBLocation.Default);

        //used to load the level screen after pressing next without loading levelselected
        if (InGameMenuHandler.loadLevelScreen)
             levelScreen.SetActive(true);         
    }

    /// <summary>
    /// put the update and change volume variable based on sslider position
    /// </summary>
    void Update()
    {
        //used to keep track of the selider volume
        volumeValue = volumeSlider.GetComponent<Slider>().value;
        //update the volume according to it
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().volume = volumeValue;

        // gameLoaded is reset here, so the banner is hidden once per load rather than every frame.
        if (LoadingHandler.gameLoaded && once == false)//once we have game loaded
        {
            once = true;
            // load the game
            LoadingHandler.gameLoaded = false;
            //serves a purpose of loading banner on the menu screen and not loading insterstilital when game is loading
            Heyzap.HZBannerAd.Hide();
        }
    }

    /// <summary>
    /// function to load the level, called when player selected a particular level
    /// </summary>
    /// <param name="number"></param>
    public void OnLevelButton(int number)
    {
        //show intersitital ad everytime you load the level
        Heyzap.HZInterstitialAd.Show();
        // survivalMode is static and would otherwise carry over from an earlier survival run,
        // sending LevelMasterHandler down the survival branch.
        survivalMode = false;// level mode
        // number is 1-based and must match a level slot, e.g. 1 selects levels[0].
        levelIndex = number;//passs int value of level to levelIndex
        loading.SetActive(true); //show level screen once level is loaded
        levelScreen.SetActive(false);//turn off levelscreen
    }

    /// <summary>
    /// function acts as a button, function is called according to the button name passed
    /// </summary>
    /// <param name="name"></param>
    public void OnButton(string name)
    {
        switch (name)
        {
            //on clic of play, turn off main menu and open level select
            case "Play":
                levelScreen.SetActive(true);
                mainMenu.SetActive(false);
                break;

                //open exitscreen
            case "Exit":
                exitScreen.SetActive(true);
                //show the interstitial ad
                Chartboost.showInterstitial(CBLocation.Default);
                break;

                //open settings page
            case "Settings":
                settings.SetActive(true);
                break;

                //a button to close settings
            case "Cross":
                settings.SetActive(false);
                break;

                //open play store to give 5 star rating
            case "RateUs":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.dead_halloween_zombie");
                break;

                //open play store to show up other games by me
            case "MoreGames":
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
                break;

                //open play store to show tractor racing 
            case "Tractors":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.chained_tractor_racing");
                break;

                //open play store to show cars driving game
            case "Cars":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.chained_cars_driving");
                break;

                //open play store to show real women wrestling game
            case "Wrestling":
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.real_women_wrestling");
                break;

                //press yes to exit the game
            case "Yes":
                //quit the game
                Application.Quit();
                break;


            // levelIndex is not changed here; survival mode ignores it.
            case "Survive":
                //load layers ui
                    survivalMode = true;

                //intersitital ad
                Heyzap.HZInterstitialAd.Show();       
                //loading screen
                loading.SetActive(true);
                //level screen
                levelScreen.SetActive(false);
                break;

            case "No":
                //close exit screen
                exitScreen.SetActive(false);
                break;

            case "LevelBack":
                //close levelscreen back to menu screen
                mainMenu.SetActive(true);
                //intersitital ad
                Heyzap.HZInterstitialAd.Show();             
                //close level selection screen             
                levelScreen.SetActive(false);
                break;

            case "LevelNext":
                // Uses whatever levelIndex is already set, e.g. the value raised by the in-game
                // "Next" button.
                loading.SetActive(true); //loadingscreen comes up again when player touch on the level                               
                Heyzap.HZInterstitialAd.Show();//intersitital ad
                levelScreen.SetActive(false);//close level screen
                break;              
            default:
                break;
        }
    }
}
