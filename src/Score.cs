/*
 * Counts the run's score and the player's coins at one per second of physics time and shows the
 * score. On death it saves the coins and any new highscore and opens the death menu. A static
 * savedScore lets Continue carry the score into the reloaded scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    private float score;
    static float coins;
    static float savedScore;
    private bool isDead;
    public GameObject pause;
    public GameObject menu;
    public Text scoreText;
    public DeathMenu deathMenu;

    private void Awake()
    {
        coins = PlayerPrefs.GetFloat("Coins");
    }

    private void Start()
    {
        score = savedScore;
        menu.SetActive(false);
        // Cleared here so a later normal restart starts from zero.
        savedScore = 0;
    }

    void FixedUpdate()
    {
        if (isDead == true)
        {
            return;
        }

        score += Time.fixedDeltaTime;
        coins += Time.fixedDeltaTime;
        scoreText.text = ((int)score).ToString();
    }

    public void OnDeath()
    {
        isDead = true;
        PlayerPrefs.SetFloat("Coins", coins);
        if (PlayerPrefs.GetFloat("Highscore") < score)
        {
            PlayerPrefs.SetFloat("Highscore", score);
        }

        deathMenu.ToggleEndMenu(score);
        scoreText.gameObject.SetActive(false);
        pause.SetActive(false);
        menu.SetActive(true);

    }

    public void Continue()
    {
        savedScore = score;
    }
}
