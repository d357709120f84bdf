/*
 * Reloads the Level scene to start a new run.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RetryButton : MonoBehaviour {

	public void RetryButtonClicked()
    {
        Application.LoadLevel("Level");
    }
}
