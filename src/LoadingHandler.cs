using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingHandler : MonoBehaviour {

    public static bool gameLoaded = false;     // game scene is loading, read by the menu to hide the banner

    /// <summary>
    /// once the loading screen shows up, load the game
    /// </summary>
    private void Start() {
        gameLoaded = true;
        SceneManager.LoadScene("Game");
    }
}
