/*
 * Moves the runner vertically with a CharacterController. Gravity pulls it down each physics tick,
 * and a click in the lower half of the screen while grounded starts a jump. After Death it sinks
 * at a steady rate. Death also ends scoring and sends the dino in to catch the runner, and Eated
 * hides the player and spawns a death effect.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    private CharacterController controller;
    private float verticalVelocity;
    private Vector3 moveVector = Vector3.zero;
    /// <summary>
    /// With gravity 40, a jump of 13 peaks after 13/40 = 0.325 s, at about 13²/(2·40) ≈ 2.1 units.
    /// </summary>
    private float jumpForce = 13;
    private float gravity = 40;
    public GameObject deathEffect;

    private DinoMotor dinoCatch;
    private PlayerAnimCtrl playerAnim;

    private bool isDead;

    void Start()
    {
        gameObject.SetActive(true);
        controller = GetComponent<CharacterController>();
        dinoCatch = GameObject.FindGameObjectWithTag("Dino").GetComponent<DinoMotor>();
        playerAnim = GameObject.FindGameObjectWithTag("PlayerGFX").GetComponent<PlayerAnimCtrl>();
    }

    void FixedUpdate()
    {
        verticalVelocity -= gravity * Time.fixedDeltaTime;

        if (isDead)
        {
            // Fixed sink speed; the movement below applies it once per tick.
            verticalVelocity = -3.5f;
            moveVector.y = verticalVelocity;
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Screen y is measured from the bottom, so only taps below mid-height count.
                if (Input.mousePosition.y <= Screen.height / 2 && controller.isGrounded)
                {
                    playerAnim.Jump();
                    verticalVelocity = -0.5f;
                    verticalVelocity = jumpForce;
                }
            }
        }
        moveVector.y = verticalVelocity;
        controller.Move(moveVector * Time.fixedDeltaTime);

        if (controller.isGrounded)
        {
            playerAnim.Run();
        }
    }

    public void Death()
    {
        isDead = true;
        GetComponent<Score>().OnDeath();
        dinoCatch.Catching();
    }

    public void Eated()
    {
        gameObject.SetActive(false);
        Instantiate(deathEffect, transform.position, transform.rotation);
    }
}
