using UnityEngine;

public class PlayerControls : MonoBehaviour {

    public bool headBumped;
    public float headBumpedStartTime;
    // How long a head bump lasts before the next one can register.
    public float headBumpDuration = 0.5f;

    void Update()
    {
        if (headBumped == true && Time.time - headBumpedStartTime >= headBumpDuration)
            headBumped = false;
    }
}
