/*
 * Plays one of two footstep clips through the shared AudioSource, one clip per step method.
 */
using UnityEngine;

public class DinoWalk : MonoBehaviour
{
    public AudioClip walk;
    public AudioClip walk2;
    public AudioSource audioS;

    void DinoStep1()
    {
        audioS.PlayOneShot(walk);
    }

    void DinoStep2()
    {
        audioS.PlayOneShot(walk2);
    }
}
