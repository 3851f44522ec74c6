using UnityEngine;

public class ObjectiveHandler : MonoBehaviour {

    private void Awake()
    {
        // paused the game
        Time.timeScale = 0;      
    }

    /// <summary>
    /// function to be called using editor UI
    /// </summary>
    public void OnNext()
    {
        //load intersitial ad
        Heyzap.HZInterstitialAd.Show();
        //start the game
        Time.timeScale = 1;
        //close the message screen
        gameObject.SetActive(false);
    }
}
