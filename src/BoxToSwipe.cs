/*
 * Launches the box upward with a single impulse on start, and when a collider tagged Finger
 * touches it, replaces it with a glowing copy that is destroyed after 1.5 seconds.
 */
using UnityEngine;

public class BoxToSwipe : MonoBehaviour
{
    public GameObject boxGlowingPrefab;
    Rigidbody2D rb;
    public float startForce = 15f;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        rb.AddForce(transform.up * startForce, ForceMode2D.Impulse);
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Finger")
        {
            GameObject b = Instantiate(boxGlowingPrefab, transform.position, transform.rotation);
            Destroy(b, 1.5f);
            
            Destroy(gameObject);
        }
    }

}
