/*
 * Keeps the object carrying this component alive across scene loads.
 */
using UnityEngine;

public class DontDestroyOnLoad2 : MonoBehaviour {

    void Awake()
    {
        DontDestroyOnLoad(this);
    }
}
