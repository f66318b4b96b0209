/*
 * Scrolls the object along local z. When its world z drops below the left waypoint, it jumps back
 * to the right one.
 */
using UnityEngine;

public class MoveLeftCycle : MonoBehaviour
{
    // Serializes to not access the field from other scripts
    [SerializeField]
    private float moveSpeed = 5.0f;
    [SerializeField]
    private float leftWayPointZ = -8.0f;
    [SerializeField]
    private float rightWayPointZ = 8.0f;

    void Update()
    {
        transform.Translate(0, 0, moveSpeed * Time.deltaTime);

        if (transform.position.z < leftWayPointZ)
        {
            // Integer Random.Range excludes the max, so the new height is 15 or 16.
            transform.position = new Vector3(-13, Random.Range(15, 17), rightWayPointZ);
        }
    }
}
