using UnityEngine;

public class HeadShot : MonoBehaviour {
	/// <summary>
    /// after instanstiate, 2s deactivate notfictaion
    /// </summary>
    private void Start() {
        // Invoke runs on scaled time, so a pause keeps the notification on screen longer.
        Invoke("Deactivate", 2f);
	}
	//unused
    private void Update() {
	}

    /// <summary>
    /// function to deactivate notification
    /// </summary>
    private void Deactivate() {
        gameObject.SetActive(false);
    }
}
