/*
 * Wraps the Animator so other scripts can fire its fall, jump and run triggers by method call.
 */
using UnityEngine;

public class PlayerAnimCtrl : MonoBehaviour
{

    private Animator mAnimator;


    void Start()
    {
        mAnimator = GetComponent<Animator>();
    }

    public void ObstacleHit()
    {
        mAnimator.SetTrigger("fall");
    }

    public void Jump()
    {
        mAnimator.SetTrigger("jump");
    }

    public void Run()
    {
        mAnimator.SetTrigger("run");
    }
}
