/*
 * Slides a ground tile along local negative z at twice speed, 10 units per second by default,
 * until OnDeath freezes it.
 */
using UnityEngine;

public class TileMotor : MonoBehaviour
{
    public float speed = 5f;

    public bool isDead;

    private void FixedUpdate()
    {
        if (isDead)
        {
            return;
        }
        transform.Translate(0, 0, -speed * Time.fixedDeltaTime * 2);
    }

    public void OnDeath()
    {
        isDead = true;
    }
}
