using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {

    public static int score;
    public static Text scoreTextComponent;
    public static bool gamePaused;

    void Awake()
    {
        // Every load of the level starts a new run: score 0 and not paused.
        score = 0;
        gamePaused = false;
        scoreTextComponent = GameObject.Find("ScoreText").GetComponent<Text>();
        scoreTextComponent.text = score.ToString();
    }
}
