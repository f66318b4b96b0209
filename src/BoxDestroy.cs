/*
 * Removes this object as soon as it collides with anything tagged Dino.
 */
using UnityEngine;

public class BoxDestroy : MonoBehaviour
{
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Dino")
        {
            Destroy(gameObject);
        }
    }
}
