/*
 * Plays the click if sound is on, resets Time.timeScale to 1 because pausing sets 0, then loads
 * MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HomeButton : MonoBehaviour {

	public void HomeButtonClicked()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
            SoundManager.buttonClick.Play();
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }
}
