/*
 * Ends the run when the player enters this trigger by notifying the player, the dino, the trees,
 * the background, the player graphics, the meteor spawner and every ground tile gathered so far.
 * The single components are found once by tag at Start. Ground tiles are rescanned every physics
 * step and appended without duplicates, so tiles that appear later are still stopped.
 */
using System.Collections.Generic;
using UnityEngine;

public class DinoEat : MonoBehaviour
{

    Player playerDeath;
    DinoMotor dinoEat;
    PlayerAnimCtrl playerFall;
    GameOverAnim gameOver;
    BackgroundGameOverAnim backgroundGameOver;
    MeteorSpawnerOff spawnerOff;
    private List<TileMotor> tilesStops = new List<TileMotor>();

    private void Start()
    {
        playerDeath = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        playerFall = GameObject.FindGameObjectWithTag("PlayerGFX").GetComponent<PlayerAnimCtrl>();
        gameOver = GameObject.FindGameObjectWithTag("Trees").GetComponent<GameOverAnim>();
        spawnerOff = GameObject.FindGameObjectWithTag("Spawner").GetComponent<MeteorSpawnerOff>();
        backgroundGameOver = GameObject.FindGameObjectWithTag("Background").GetComponent<BackgroundGameOverAnim>();
        dinoEat = GameObject.FindGameObjectWithTag("Dino").GetComponent<DinoMotor>();
    }
    private void FixedUpdate()
    {
        foreach (var groundObj in GameObject.FindGameObjectsWithTag("Ground"))
        {
            var groundMotor = groundObj.GetComponent<TileMotor>();

            // Contains keeps each motor in the list once, so each tile gets OnDeath only once;
            // entries are never removed.
            if (groundMotor != null && !tilesStops.Contains(groundMotor))
                tilesStops.Add(groundMotor);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only a collider tagged Player starts the sequence; any other collider is ignored.
        if (other.tag == "Player")
        {
            PlayerDeath();
            TilesStop();
            DinoEating();
            TreesStop();
            BackgroundStop();
            Fall();
            SpawnerOff();
        }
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

    public void Fall()
    {
        playerFall.ObstacleHit();
    }

    public void DinoEating()
    {
        dinoEat.Eating();
    }

    public void SpawnerOff()
    {
        spawnerOff.Dead();
    }

    /// <summary>
    /// Only tiles collected by FixedUpdate before the hit receive OnDeath.
    /// </summary>
    public void TilesStop()
    {
        foreach (TileMotor tiles in tilesStops)
            tiles.OnDeath();
    }
}
