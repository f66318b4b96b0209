/*
 * Asks the application to target 60 frames per second when this object awakes.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{
    void Awake()
    {
        Application.targetFrameRate = 60;
    }

}
