/*
 * Plays the bite clip once through the assigned AudioSource when Bite runs.
 */
using UnityEngine;

public class BiteSound : MonoBehaviour
{

    public AudioClip bite;
    public AudioSource audioS;

    void Bite()
    {
       audioS.PlayOneShot(bite);
    }
    
}
