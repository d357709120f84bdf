using UnityEngine;

public class SoundManager : MonoBehaviour {

    public static AudioSource mainTheme, buttonClick, pausePopup, carrotCollected, headHit, gameOver;

    void Awake()
    {
        // The object's own audio sources, in this order on it.
        AudioSource[] sources = GetComponents<AudioSource>();
        mainTheme = sources[0];
        buttonClick = sources[1];
        pausePopup = sources[2];
        carrotCollected = sources[3];
        headHit = sources[4];
        gameOver = sources[5];
    }
}
