using UnityEngine;

public class BackgroundMover : MonoBehaviour {

	//NOTE: backgroundMoverVector je pocetni Vector3 koji definise pocetak kreiranja slicice u pozadini,
	//odnosno bazira se na trenutnoj tacki kamere...
	Vector3 backgroundMoverVector;

	// Use this for initialization
	void Awake ()
    {
        // The first recycled tile goes to y 81.92 and each later one goes 20.48 higher: 81.92,
        // 102.40, 122.88 and so on.
        backgroundMoverVector = new Vector3(0f, 81.92f, 7f);
    }
	
	// OnTriggerEnter2D za pomeranje pozadine dok igrac ide!
	void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Background")
        {
            coll.gameObject.transform.position = backgroundMoverVector;
            backgroundMoverVector += new Vector3(0f, 20.48f, 0f);
        }
    }
}
