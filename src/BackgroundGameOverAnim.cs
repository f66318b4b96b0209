/*
 * Freezes the background animation after ObstacleHit sets the flag, by disabling the Animator on
 * the next Update.
 */
using UnityEngine;

public class BackgroundGameOverAnim : MonoBehaviour
{

    Animator mAnimator;

    private bool hitObstacle;

    void Start()
    {
        mAnimator = GetComponent<Animator>();
    }

    void Update()
    {
            if (hitObstacle) { mAnimator.enabled = false; }
    }
        
    public void ObstacleHit()
    {
        hitObstacle = true;
    }

}
