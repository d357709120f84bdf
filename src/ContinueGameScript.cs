/*
 * Resumes a paused game from the pause menu's button or the Escape key. It clears
 * LevelManager.gamePaused, plays the pause sound if enabled, shows the target menu, closes the
 * Menu on this object and sets Time.timeScale back to 1.
 */
using UnityEngine;

public class ContinueGameScript : MonoBehaviour {

    public MenuManager menuManager;
    public GameObject menu;

	public void UnPauseGame()
    {
        if (LevelManager.gamePaused == true)
        {
            LevelManager.gamePaused = !LevelManager.gamePaused;

            if (LevelManager.gamePaused == false)
            {
                if (PlayerPrefs.GetInt("Sound") == 1)
                    SoundManager.pausePopup.Play();


                menuManager.ShowMenu(menu);
                menuManager.CloseMenu(gameObject.GetComponent<Menu>());
                Time.timeScale = 1;
            }

        }

        // The click sound plays on every button press, even when the game was not paused.
        if (PlayerPrefs.GetInt("Sound") == 1)
            SoundManager.buttonClick.Play();
    }

    void Update()
    {
        // Update still runs while Time.timeScale is 0, so Escape can resume the game. Unlike the
        // button, this path plays no click sound.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (LevelManager.gamePaused == true)
            {
                LevelManager.gamePaused = !LevelManager.gamePaused;
                if (LevelManager.gamePaused == false)
                {
                    if (PlayerPrefs.GetInt("Sound") == 1)
                        SoundManager.pausePopup.Play();


                    menuManager.ShowMenu(menu);
                    menuManager.CloseMenu(gameObject.GetComponent<Menu>());
                    Time.timeScale = 1;
                }
            }
        }
    }
}
