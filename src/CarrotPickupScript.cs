/*
 * When the player touches the carrot, it adds points to the shared score and refreshes the score
 * text. It moves the scene's single carrot particle system to the carrot and plays it, plays a
 * sound if enabled, then destroys the carrot.
 */
using UnityEngine;

public class CarrotPickupScript : MonoBehaviour {

    public int points;
    public GameObject carrotPickupParticle;

    void Awake()
    {
        carrotPickupParticle = GameObject.Find("CarrotPickupParticle");
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // Player Collection Method
        if (coll.tag == "Player")
        {
            LevelManager.score += points;
            LevelManager.scoreTextComponent.text = LevelManager.score.ToString();

            carrotPickupParticle.transform.position = transform.position;
            carrotPickupParticle.GetComponent<ParticleSystem>().Play();

            if (PlayerPrefs.GetInt("Sound") == 1)
                SoundManager.carrotCollected.Play();

            Destroy(gameObject);
        }
    }
}
