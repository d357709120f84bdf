/*
 * Makes the camera follow the player and ends the run when the player enters its trigger.
 * FixedUpdate calls TrackPlayer while player is set. Each axis moves only once the gap exceeds its
 * margin, and the result is clamped to the min and max bounds. On a Player-tagged hit it switches
 * to the game-over menu, fills the score texts, stores a new high score, plays and stops sounds,
 * requests interstitial 2 and destroys the player, which ends tracking.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CameraTrackPlayer2 : MonoBehaviour {

    public float xMargin = 1f;
    public float yMargin = 1f;
    public float xSmooth = 8f;
    public float ySmooth = 8f;
    public Vector2 maxXAndY;
    public Vector2 minXAndY;
    public Transform player;

    public MenuManager menuManager;
    public GameObject menu;

    void Awake()
    {
    }

    bool CheckXMargin()
    {
        return Mathf.Abs(transform.position.x - player.position.x) > xMargin;
    }

    bool CheckYMargin()
    {
        return Mathf.Abs(transform.position.y - player.position.y) > yMargin;
    }

    void FixedUpdate()
    {
        if(player != null)
            TrackPlayer();
    }

    void OnTriggerEnter2D(Collider2D coll)
    {       
        // Player death action!
        if (coll.tag == "Player")
        {
            // destroy the player!
            Debug.Log("died");

            menuManager.ShowMenu(menu);
            menuManager.CloseMenu(gameObject.GetComponent<Menu>());

            // This runs before the HighScore update below, so the best-score text shows the
            // previous best even when this run beats it.
            GameObject.Find("BestScoreText").GetComponent<Text>().text = PlayerPrefs.GetInt("HighScore").ToString();
            GameObject.Find("GameOverScoreText").GetComponent<Text>().text = LevelManager.score.ToString();

            if (LevelManager.score > PlayerPrefs.GetInt("HighScore"))
            {
                PlayerPrefs.SetInt("HighScore", LevelManager.score);
            }

            if (PlayerPrefs.GetInt("Sound") == 1)
                SoundManager.gameOver.Play();


            if (SoundManager.mainTheme.isPlaying == true)
                SoundManager.mainTheme.Stop();


            ZenvirixCMS.Instance.ShowInterstitial(2);

            Destroy(coll.gameObject);
        }
    }

    void TrackPlayer()
    {
        float targetX = transform.position.x;
        float targetY = transform.position.y;

        // Inside FixedUpdate, Time.deltaTime is the fixed step, so with xSmooth 8 and a 0.02 s
        // step the camera covers 16% of the remaining gap each step.
        if (CheckXMargin())
            targetX = Mathf.Lerp(transform.position.x, player.position.x, xSmooth * Time.deltaTime);
        if (CheckYMargin())
            targetY = Mathf.Lerp(transform.position.y, player.position.y, ySmooth * Time.deltaTime);

        targetX = Mathf.Clamp(targetX, minXAndY.x, maxXAndY.x);
        targetY = Mathf.Clamp(targetY, minXAndY.y, maxXAndY.y);

        transform.position = new Vector3(targetX, targetY, transform.position.z);
    }
}
