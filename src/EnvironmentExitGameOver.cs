using UnityEngine;

public class EnvironmentExitGameOver : MonoBehaviour {

    public GameObject gameOver;	// gameover panel

    private void Start() {
    }
    private void Update() {
	}

    /// <summary>
    /// if player exits, stops game and triggers gameover panel 
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerExit(Collider other) {
        if (other.tag == "Player") {
            // Time stays frozen at zero until a pause-menu button sets the time scale back to 1.
            Time.timeScale = 0;
            gameOver.SetActive(true);
        }
    }
}
