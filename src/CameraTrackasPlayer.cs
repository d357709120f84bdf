/*
 * Keeps the camera at the vertical offset from the player captured in Awake, leaving x and z
 * unchanged.
 */
using UnityEngine;

public class CameraTrackasPlayer : MonoBehaviour {

    public GameObject player;
    private float cameraOffset;


    void Awake()
    {
        cameraOffset = transform.position.y - player.transform.position.y;
    }

    void Update()
    {
        transform.position = new Vector3(transform.position.x, player.transform.position.y + cameraOffset, transform.position.z);
    }
}
