using UnityEngine;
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
}
