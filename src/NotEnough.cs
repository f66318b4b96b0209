/*
 * Backs the not-enough-coins panel and shows the saved coin count. Its rewarded ad adds 50 coins
 * and opens the confirmation panel, or reopens the shop if the ad is skipped or fails.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class NotEnough : MonoBehaviour
{
    public Text coinsText;
    public GameObject shop;
    public GameObject here50;

    /// <summary>
    /// Static copy, reloaded from PlayerPrefs in Awake and again before each reward, so the saved
    /// total stays the source of truth.
    /// </summary>
    static float coins;

    private void Start()
    {
        coinsText.text = ((int)PlayerPrefs.GetFloat("Coins")).ToString();
    }

    private void Awake()
    {
        coins = PlayerPrefs.GetFloat("Coins");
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
                coins = PlayerPrefs.GetFloat("Coins");
                coins += 50;
                PlayerPrefs.SetFloat("Coins", coins);
                here50.SetActive(true);
                break;
            case ShowResult.Skipped:
                shop.SetActive(true);
                break;
            case ShowResult.Failed:
                shop.SetActive(true);
                break;
        }
    }

    public void Refresh()
    {
        coinsText.text = ((int)PlayerPrefs.GetFloat("Coins")).ToString();
    }
}
