/*
 * Runs the end-of-run panel. The panel starts hidden, and ToggleEndMenu shows it with the final
 * score. It offers either a rewarded-ad continue or a restart. A static flag survives scene
 * reloads, so each run gets one continue: Continue clears the flag before the ad, and the reload
 * that follows a finished ad shows only Play Again. Restart sets the flag back and reloads.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DeathMenu : MonoBehaviour
{
    public Text scoreText;
    public Text yourscoreText;
    public Button continueButton;
    public Button noThanks;
    public Button playAgain;

    Score score;

    /// <summary>
    /// Static so its value persists across LoadScene; true means the continue offer is still unused
    /// in this run.
    /// </summary>
    static bool canContinue = true;

    void Start()
    {
        gameObject.SetActive(false);
        yourscoreText.gameObject.SetActive(false);

        score = FindObjectOfType<Score>();

        if (canContinue == true)
        {
            continueButton.gameObject.SetActive(true);
            noThanks.gameObject.SetActive(true);
        }
        else if(canContinue == false)
        {
            playAgain.gameObject.SetActive(true);
        }
    }

    public void ToggleEndMenu(float score)
    {
        gameObject.SetActive(true);
        // Truncates rather than rounds, so 12.9 shows as 12.
        scoreText.text = ((int)score).ToString();
        yourscoreText.gameObject.SetActive(true);
    }

    public void Restart()
    {
        canContinue = true;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

    }

    public void Continue()
    {
        canContinue = false;
        ShowAd();
    }

    public void ToMenu()
    {
        SceneManager.LoadScene("Menu");
    }

    public void ShowAd()
    {
        Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = HandleAdResult });
    }

    private void HandleAdResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // Stores the score in Score's static carry-over before the reload, so the new
                // scene resumes from it.
                score.Continue();
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;
            case ShowResult.Skipped:
                playAgain.gameObject.SetActive(true);
                continueButton.gameObject.SetActive(false);
                noThanks.gameObject.SetActive(false);
                break;
            case ShowResult.Failed:
                playAgain.gameObject.SetActive(true);
                continueButton.gameObject.SetActive(false);
                noThanks.gameObject.SetActive(false);
                break;
        }
    }
}
