/*
 * Handles an obstacle's collisions. Touching the dino only breaks the obstacle with an effect and
 * a sound. Touching the player ends the run: it shakes the camera, starts the fall animation,
 * kills the player and halts the tiles, trees and background. Awake finds those scene objects by
 * tag, and ground tiles are gathered every physics tick so TilesStop can freeze them.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObstacleDestroy : MonoBehaviour
{
    public GameObject destroyEffect;

    Player playerDeath;
    PlayerAnimCtrl playerFall;
    GameOverAnim gameOver;
    BackgroundGameOverAnim backgroundGameOver;
    /// <summary>
    /// Appended to on every FixedUpdate and never cleared, so one tile appears many times. OnDeath
    /// only sets a flag, so repeated calls leave the same state.
    /// </summary>
    List<TileMotor> tilesStops = new List<TileMotor>();

    private void Awake()
    {
        playerDeath = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        playerFall = GameObject.FindGameObjectWithTag("PlayerGFX").GetComponent<PlayerAnimCtrl>();
        gameOver = GameObject.FindGameObjectWithTag("Trees").GetComponent<GameOverAnim>();
        backgroundGameOver = GameObject.FindGameObjectWithTag("Background").GetComponent<BackgroundGameOverAnim>();
    }

    void FixedUpdate()
    {
        GameObject[] tiles = GameObject.FindGameObjectsWithTag("Ground");
        foreach (GameObject tile in tiles)
        {
            TileMotor tileMotor = tile.GetComponent<TileMotor>();
            if (tileMotor != null)
            {
                tilesStops.Add(tileMotor);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Dino")
        {
            OnTouch();
        }
        if (other.tag == "Player")
        {
            EZCameraShake.CameraShaker.Instance.ShakeOnce(4f, 4f, .1f, 1f);
            // Destroy is deferred to the end of the frame, so the calls after OnTouch still run on
            // this object.
            OnTouch();
            Fall();
            PlayerDeath();
            TilesStop();
            TreesStop();
            BackgroundStop();
        }
    }

    public void OnTouch()
    {
        GameObject effect = Instantiate(destroyEffect, transform.position, Quaternion.identity);
        Destroy(effect, 5f);
        FindObjectOfType<AudioManager>().Play("ObstacleDestroy");
        Destroy(gameObject);
    }

    public void Fall()
    {
        playerFall.ObstacleHit();
    }

    public void TreesStop()
    {
        gameOver.ObstacleHit();
    }

    public void BackgroundStop()
    {
        backgroundGameOver.ObstacleHit();
    }

    public void PlayerDeath()
    {
        playerDeath.Death();
    }

    public void TilesStop()
    {
        foreach (TileMotor tile in tilesStops)
        {
            tile.OnDeath();
        }
    }
}
