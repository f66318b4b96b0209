/*
 * Plays footstep clips with PlayOneShot, so a new step layers over one still playing.
 */
using UnityEngine;

public class PlayerSounds : MonoBehaviour
{
    public AudioClip footStep;
    public AudioClip footStep2;
    public AudioSource audioS;

    void Footstep1()
    {
        audioS.PlayOneShot(footStep);
    }

    void Footstep2()
    {
        audioS.PlayOneShot(footStep2);
    }
}
