/*
 * Plays the AudioManager sound named Click, searching the scene for the manager on every call.
 */
using UnityEngine;

public class Click : MonoBehaviour
{
    public void ClickSound()
    {
        FindObjectOfType<AudioManager>().Play("Click");
    }
}
