/*
 * Moves the chasing creature along local z. It crawls normally, goes twenty-five times faster
 * after Catching, and stops moving after Eating, which also starts its death animation. Entering a
 * Box trigger knocks it back.
 */
using UnityEngine;

public class DinoMotor : MonoBehaviour
{
    public float speed = 0.2f;
    public float boxHitPower = 5f;

    public bool catching;
    public bool eating;

    DinoAnimCtrl dinoStaying;

    private void Start()
    {
        dinoStaying = GameObject.FindGameObjectWithTag("DinoGFX").GetComponent<DinoAnimCtrl>();
    }

    void FixedUpdate()
    {
        if (!catching && !eating)
        {
            transform.Translate(0, 0, speed * Time.fixedDeltaTime);
        }

        if (catching && !eating)
        {
            transform.Translate(0, 0, speed * Time.fixedDeltaTime * 25);
        }

        if (eating)
            return;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Box")
        {
            // With boxHitPower 5 and a 0.02 s fixed step, this shifts it back 1 unit per box.
            transform.position += Vector3.back * 10 * boxHitPower * Time.fixedDeltaTime;
        }
    }

    public void Catching()
    {
        catching = true;
    }

    public void Eating()
    {
        eating = true;
        dinoStaying.Death();
    }
}
