/*
 * Toggles background music using the PlayerPrefs key Music, where 1 is on and a missing key reads
 * as 0. Awake starts the main theme if music is on and the theme is not playing, and shows the
 * matching sprite. A click flips the stored value, swaps the sprite and starts or stops the theme.
 * The click sound follows the separate Sound key.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicButton : MonoBehaviour {

    public Sprite musicOn, musicOff;

    void Awake()
    {
        if(PlayerPrefs.GetInt("Music") == 1 && SoundManager.mainTheme.isPlaying == false)
        {
            SoundManager.mainTheme.Play();
        }

        if (PlayerPrefs.GetInt("Music") == 1)
            gameObject.GetComponent<Button>().image.sprite = musicOn;
        else
            gameObject.GetComponent<Button>().image.sprite = musicOff ;
    }

    public void MusicButtonClicked()
    {
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            if (PlayerPrefs.GetInt("Sound") == 1)
                SoundManager.buttonClick.Play();

            PlayerPrefs.SetInt("Music", 0);
            gameObject.GetComponent<Button>().image.sprite = musicOff;
            SoundManager.mainTheme.Stop();
        }
        else
        {
            if (PlayerPrefs.GetInt("Sound") == 1)
                SoundManager.buttonClick.Play();

            PlayerPrefs.SetInt("Music", 1);
            gameObject.GetComponent<Button>().image.sprite = musicOn;
            SoundManager.mainTheme.Play();
        }
    }
}
