/*
 * Keeps the camera at its starting offset from the object named player, but stops following while
 * the camera's y would be -3 or lower.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour
{

    private GameObject player;
    private Vector3 offset;

    void Start()
    {
        player = GameObject.Find("player");
        offset = transform.position - player.transform.position;
    }

    void Update()
    {
        if (player.transform.position.y + offset.y > -3.0f)
        {
            transform.position = player.transform.position + offset;
        }
    }
}
