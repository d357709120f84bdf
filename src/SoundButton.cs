/*
 * Toggles sound effects using the PlayerPrefs key Sound. Awake shows the matching sprite, and a
 * click flips the key and the sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour {

    public Sprite soundOn, soundOff;

    void Awake()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
            gameObject.GetComponent<Button>().image.sprite = soundOn;
        else
            gameObject.GetComponent<Button>().image.sprite = soundOff;
    }

    public void SoundButtonClicked()
    {
        // Turning sound off plays the click before saving 0. Turning it on plays the click
        // unconditionally, so both directions are heard.
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            if (PlayerPrefs.GetInt("Sound") == 1)
                SoundManager.buttonClick.Play();

            PlayerPrefs.SetInt("Sound", 0);
            gameObject.GetComponent<Button>().image.sprite = soundOff;
        }
        else
        {
            SoundManager.buttonClick.Play();

            PlayerPrefs.SetInt("Sound", 1);
            gameObject.GetComponent<Button>().image.sprite = soundOn;
        }
    }
}
