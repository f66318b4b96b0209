using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void MenuLabelsShowSavedHighscoreAndCoinsTruncated()
    {
        PlayerPrefs.SetFloat("Highscore", 12.9f);
        PlayerPrefs.SetFloat("Coins", 30.7f);
        Load("Menu");
        var mainMenu = Find<MainMenu>();
        Assert.Equal(("Highscore: 12", "30", "30"), (mainMenu.highscoreText.text, mainMenu.coins.text, mainMenu.coinsShop.text));

        PlayerPrefs.SetFloat("Coins", 99.5f);
        mainMenu.Refresh();
        Assert.Equal(("99", "99"), (mainMenu.coins.text, mainMenu.coinsShop.text));
    }

    [Fact]
    public void PlayLoadsTheGameSceneAndTheScoreCounts()
    {
        Load("Menu");
        Find<MainMenu>().ToGame();
        Engine.Frame(2 + 50);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal("1", Find<Score>().scoreText.text);
    }

    [Fact]
    public void MenuAdFinishedAddsFiftyCoinsAndShowsPlus50SkippedChangesNothing()
    {
        PlayerPrefs.SetFloat("Coins", 10);
        Load("Menu");
        var mainMenu = Find<MainMenu>();
        mainMenu.shop.SetActive(true);
        Advertisement.result = ShowResult.Skipped;
        mainMenu.ShowAd();
        Assert.Equal((10f, true, true, false), (PlayerPrefs.GetFloat("Coins"), mainMenu.menu.activeSelf, mainMenu.shop.activeSelf, mainMenu.here50.activeSelf));

        Advertisement.result = ShowResult.Finished;
        mainMenu.ShowAd();
        Assert.Equal((60f, false, false, true), (PlayerPrefs.GetFloat("Coins"), mainMenu.menu.activeSelf, mainMenu.shop.activeSelf, mainMenu.here50.activeSelf));
    }

    [Fact]
    public void NotEnoughShowsTheBalanceAFinishedAdAddsFiftyAFailedOneReturnsToTheShop()
    {
        PlayerPrefs.SetFloat("Coins", 120);
        Load("Menu");
        var mainMenu = Find<MainMenu>();
        GameObject panel = mainMenu.shop.GetComponent<Shop>().buying.GetComponent<BuyCharacter>().notEnough;
        panel.SetActive(true);
        Engine.Frame();
        var notEnough = panel.GetComponent<NotEnough>();
        Assert.Equal("120", notEnough.coinsText.text);

        Advertisement.result = ShowResult.Failed;
        notEnough.ShowAd();
        Assert.Equal((120f, true, false), (PlayerPrefs.GetFloat("Coins"), mainMenu.shop.activeSelf, mainMenu.here50.activeSelf));

        Advertisement.result = ShowResult.Finished;
        notEnough.ShowAd();
        notEnough.Refresh();
        Assert.Equal((170f, true, "170"), (PlayerPrefs.GetFloat("Coins"), mainMenu.here50.activeSelf, notEnough.coinsText.text));
    }
}
