/*
 * Makes the camera trail the player at the offset the two had at start, easing toward that point
 * at up to three units per second after each frame's movement.
 */
using UnityEngine;

public class CameraTransform : MonoBehaviour
{
    private Player player;
    private Vector3 offset; // смещение камеры

    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("Player").GetComponent<Player>();
        offset = transform.position - player.transform.position;
    }

    private void LateUpdate()
    {
        transform.position = Vector3.MoveTowards(transform.position, player.transform.position + offset, 3 * Time.deltaTime);
    }
}
