/*
 * Adds points when the player crosses this trigger and refreshes the score text. It then destroys
 * every child of its parent named PointGate, including this object if it bears that name.
 */
using UnityEngine;

public class GatePointScript : MonoBehaviour {

    public int points;

    void OnTriggerEnter2D(Collider2D coll)
    {
        // Player Collection Method
        if (coll.tag == "Player")
        {
            LevelManager.score += points;
            LevelManager.scoreTextComponent.text = LevelManager.score.ToString();

            foreach (Transform t in transform.parent)
            {
                if (t.gameObject.name == "PointGate")
                    Destroy(t.gameObject);
            }
        }
    }
}
