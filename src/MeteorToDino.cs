/*
 * Homes a meteor onto the Dino-tagged object at 8 units per second, then plays a hit sound and
 * removes itself on contact.
 */
using UnityEngine;

public class MeteorToDino : MonoBehaviour
{
    Transform Dino;
    int MinDist;
    int MoveSpeed = 8;

    void Start()
    {
        Dino = GameObject.FindWithTag("Dino").transform;
    }

    private void FixedUpdate()
    {
        // Re-aiming every tick before stepping forward keeps the path curving onto a moving
        // target.
        transform.LookAt(Dino);
        if (Vector3.Distance(transform.position, Dino.position) > MinDist)
        {
            transform.position += transform.forward * MoveSpeed * Time.fixedDeltaTime;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Dino")
        {
            FindObjectOfType<AudioManager>().Play("MeteorHit");
            Destroy(gameObject);
        }
    }
}
