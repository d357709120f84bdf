/*
 * Pauses the game from its button or the Escape key. It sets LevelManager.gamePaused, plays the
 * pause sound if enabled, shows the pause menu, closes the Menu on this object's parent and sets
 * Time.timeScale to 0, freezing scaled time and FixedUpdate.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {

    public MenuManager menuManager;
    public GameObject menu;

    public void PauseGame()
    {
        if (LevelManager.gamePaused == false)
        {            
            LevelManager.gamePaused = !LevelManager.gamePaused;

            if (LevelManager.gamePaused == true)
            {
                if (PlayerPrefs.GetInt("Sound") == 1)
                    SoundManager.pausePopup.Play();

                menuManager.ShowMenu(menu);
                menuManager.CloseMenu(transform.parent.gameObject.GetComponent<Menu>());
                Time.timeScale = 0;
            }        
        }
        // The click sound plays on every press, paused or not.
        if (PlayerPrefs.GetInt("Sound") == 1)
            SoundManager.buttonClick.Play();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // This acts only while not paused, so a second Escape never re-shows the menu or flips
            // the flag back.
            if (LevelManager.gamePaused == false)
            {
                LevelManager.gamePaused = !LevelManager.gamePaused;

                if (PlayerPrefs.GetInt("Sound") == 1)
                    SoundManager.pausePopup.Play();

                menuManager.ShowMenu(menu);
                menuManager.CloseMenu(transform.parent.gameObject.GetComponent<Menu>());
                Time.timeScale = 0;
            }
        }
    }

}
