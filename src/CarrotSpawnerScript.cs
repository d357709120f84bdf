/*
 * Random.Range(0, 10) yields 0 to 9, so 1, 3, 7 or 9 gives 4-in-10 odds of a carrot at a random x
 * within ±3.8 at this height. The spawner then removes itself.
 */
using UnityEngine;

public class CarrotSpawnerScript : MonoBehaviour {

    public GameObject carrot;

    void Awake()
    {
        int randomPick = Random.Range(0, 10);

        if (randomPick == 7 || randomPick == 3 || randomPick == 9 || randomPick == 1)
        {
            float randomNum = Random.Range(-3.8f, 3.8f);
            Instantiate(carrot, new Vector2(randomNum, transform.position.y), carrot.transform.rotation);
        }
        Destroy(gameObject);        
    }
}
