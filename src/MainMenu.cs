/*
 * Fills the main menu's highscore and coin labels from PlayerPrefs. It also loads the Game scene,
 * opens the store rating page and grants 50 coins for a finished rewarded ad. Start, OnEnable and
 * Refresh all redraw the labels, so they pick up values saved elsewhere; OnEnable leaves the shop
 * label alone.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public Text highscoreText;
    public Text coins;
    public Text coinsShop;

    public string ANDROID_RATE_URL = "market://details?id=com.WelvaRio.MeteorSwiper";

    public GameObject here50;
    public GameObject menu;
    public GameObject shop;

    /// <summary>
    /// Static copy of the saved coin total. The ad handler re-reads PlayerPrefs before adding, so a
    /// stale copy is not written back.
    /// </summary>
    static float playerCoins;

    private void Awake()
    {
        playerCoins = PlayerPrefs.GetFloat("Coins");
    }

    void Start()
    {
        // The value is stored as a float, and the int cast drops the fraction, so 41.7 shows as
        // 41.
        highscoreText.text = "Highscore: " + ((int)PlayerPrefs.GetFloat("Highscore")).ToString();
        coins.text = ((int)PlayerPrefs.GetFloat("Coins")).ToString();
        coinsShop.text = ((int)PlayerPrefs.GetFloat("Coins")).ToString();
    }

    public void ToGame()
    {
        SceneManager.LoadScene("Game");
    }

    void OnEnable()
    {
        highscoreText.text = "Highscore: " + ((int)PlayerPrefs.GetFloat("Highscore")).ToString();
        coins.text = ((int)PlayerPrefs.GetFloat("Coins")).ToString();
    }

    public void PressedRate()
    {
        Application.OpenURL(ANDROID_RATE_URL);
        Debug.Log("Go to rate");
    }

    public void Refresh()
    {
        highscoreText.text = "Highscore: " + ((int)PlayerPrefs.GetFloat("Highscore")).ToString();
        coins.text = ((int)PlayerPrefs.GetFloat("Coins")).ToString();
        coinsShop.text = ((int)PlayerPrefs.GetFloat("Coins")).ToString();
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
                playerCoins = PlayerPrefs.GetFloat("Coins");
                playerCoins += 50;
                PlayerPrefs.SetFloat("Coins", playerCoins);
                // Swaps the menu and shop panels out for the 50-coin confirmation panel.
                menu.SetActive(false);
                here50.SetActive(true);
                shop.SetActive(false);
                break;
            case ShowResult.Skipped:
                Debug.Log("Video skipped");
                break;
            case ShowResult.Failed:
                Debug.Log("Video failed");
                break;
        }
    }
}
