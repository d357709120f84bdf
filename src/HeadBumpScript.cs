/*
 * When this trigger touches Ground while PlayerControls.headBumped is false, it records the time
 * and fires Hit on the animator of the player's first child. It then plays the head-bump particles
 * and sound and sets headBumped, so later contacts do nothing until that flag is false again.
 */
using UnityEngine;

public class HeadBumpScript : MonoBehaviour {

    private GameObject player;
    private GameObject headBumpParticle;

	void Awake ()
    {
        player = GameObject.Find("Player");
        headBumpParticle = GameObject.Find("HeadBumpParticle");
	}

	void OnTriggerEnter2D(Collider2D coll)
    {

        // Player Collection Method
        if (coll.tag == "Ground" && player.GetComponent<PlayerControls>().headBumped == false)
        {
            player.GetComponent<PlayerControls>().headBumpedStartTime = Time.time;
            player.transform.GetChild(0).gameObject.GetComponent<Animator>().SetTrigger("Hit");
            headBumpParticle.GetComponent<ParticleSystem>().Play();
            player.GetComponent<PlayerControls>().headBumped = true;

            if (PlayerPrefs.GetInt("Sound") == 1)
                SoundManager.headHit.Play();
        }
    }
    
}
