/*
 * Checks the Menu scene: the highscore and coin labels, starting a game, ads that grant coins,
 * rating, volume and quality settings, the frame-rate cap, the shop, buying characters, the
 * selected character and icon previews. Saved values are set in PlayerPrefs before the scene
 * loads, and the tests then read what the scene shows or writes back. Marked reads the shop's
 * indicators through reflection, and Shown lists the active children of CharacterSelection.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void MenuLabelsShowSavedHighscoreAndCoinsTruncated()
    {
        PlayerPrefs.SetFloat("Highscore", 12.9f);
        PlayerPrefs.SetFloat("Coins", 30.7f);
        Scenes.Load("Menu");
        var mainMenu = Find<MainMenu>();
        // Values are truncated, not rounded: 12.9 shows as 12 and 30.7 as "30", on both the menu
        // and the shop coin labels.
        Assert.Equal(("Highscore: 12", "30", "30"), (mainMenu.highscoreText.text, mainMenu.coins.text, mainMenu.coinsShop.text));

        PlayerPrefs.SetFloat("Coins", 99.5f);
        // Refresh re-reads the saved coins: 99.5 shows as "99", not 100.
        mainMenu.Refresh();
        Assert.Equal(("99", "99"), (mainMenu.coins.text, mainMenu.coinsShop.text));
    }

    [Fact]
    public void PlayLoadsTheGameSceneAndTheScoreCounts()
    {
        Scenes.Load("Menu");
        Find<MainMenu>().ToGame();
        // Two frames let the scene load, and 50 more earn one point.
        Engine.Frame(2 + 50);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal("1", Find<Score>().scoreText.text);
    }

    [Fact]
    public void MenuAdFinishedAddsFiftyCoinsAndShowsPlus50SkippedChangesNothing()
    {
        PlayerPrefs.SetFloat("Coins", 10);
        Scenes.Load("Menu");
        var mainMenu = Find<MainMenu>();
        mainMenu.shop.SetActive(true);
        // A skipped ad leaves the coins at 10 and the menu and shop open, and it shows no +50
        // banner.
        Advertisement.result = ShowResult.Skipped;
        mainMenu.ShowAd();
        Assert.Equal((10f, true, true, false), (PlayerPrefs.GetFloat("Coins"), mainMenu.menu.activeSelf, mainMenu.shop.activeSelf, mainMenu.here50.activeSelf));

        Advertisement.result = ShowResult.Finished;
        // A finished ad adds 50 (10 → 60), hides the menu and shop, and shows the +50 banner.
        mainMenu.ShowAd();
        Assert.Equal((60f, false, false, true), (PlayerPrefs.GetFloat("Coins"), mainMenu.menu.activeSelf, mainMenu.shop.activeSelf, mainMenu.here50.activeSelf));
    }

    [Fact]
    public void NotEnoughShowsTheBalanceAFinishedAdAddsFiftyAFailedOneReturnsToTheShop()
    {
        PlayerPrefs.SetFloat("Coins", 120);
        Scenes.Load("Menu");
        var mainMenu = Find<MainMenu>();
        GameObject panel = mainMenu.shop.GetComponent<Shop>().buying.GetComponent<BuyCharacter>().notEnough;
        // The panel shows the balance only after activation and a frame, so both happen before its
        // text is read.
        panel.SetActive(true);
        Engine.Frame();
        var notEnough = panel.GetComponent<NotEnough>();
        Assert.Equal("120", notEnough.coinsText.text);

        Advertisement.result = ShowResult.Failed;
        // A failed ad leaves the 120 coins and shows the shop again without the +50 banner.
        notEnough.ShowAd();
        Assert.Equal((120f, true, false), (PlayerPrefs.GetFloat("Coins"), mainMenu.shop.activeSelf, mainMenu.here50.activeSelf));

        Advertisement.result = ShowResult.Finished;
        // A finished ad adds 50 (120 → 170). The panel text changes only after Refresh.
        notEnough.ShowAd();
        notEnough.Refresh();
        Assert.Equal((170f, true, "170"), (PlayerPrefs.GetFloat("Coins"), mainMenu.here50.activeSelf, notEnough.coinsText.text));
    }

    [Fact]
    public void RateOpensTheStoreAddressAndLogsIt()
    {
        Scenes.Load("Menu");
        var mainMenu = Find<MainMenu>();
        Assert.Contains("Go to rate", Output(mainMenu.PressedRate));
        Assert.Equal(mainMenu.ANDROID_RATE_URL, Application.openedURL);
    }

    [Fact]
    public void SettingsStartAtFullVolumeSaveTheSliderAndPickTheQualityLevel()
    {
        Scenes.Load("Menu");
        var menu = Find<Menu>();
        menu.audioMixer.GetFloat("volume", out float volume);
        // On first load the slider, the saved MVolume and the mixer's volume are all 1.
        Assert.Equal((1f, 1f, 1f), (menu.volSlider.value, PlayerPrefs.GetFloat("MVolume"), volume));

        // Setting the slider value alone is enough to save the value and pass it to the mixer.
        menu.volSlider.value = 0.25f;
        menu.audioMixer.GetFloat("volume", out volume);
        Assert.Equal((0.25f, 0.25f), (PlayerPrefs.GetFloat("MVolume"), volume));

        // SetQuality(false) picks quality level 1 and SetQuality(true) picks level 0.
        menu.SetQuality(false);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        menu.SetQuality(true);
        Assert.Equal(0, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void FrameRateIsSetTo60()
    {
        // The frame rate is cleared first so that only loading the menu can set it to 60.
        Application.targetFrameRate = -1;
        Scenes.Load("Menu");
        Assert.Equal(60, Application.targetFrameRate);
    }

    static Shop OpenShop()
    {
        GameObject panel = Find<MainMenu>().shop;
        panel.SetActive(true);
        Engine.Frame();
        return panel.GetComponent<Shop>();
    }

    /// <summary>The characters that the shop's indicators mark selected.</summary>
    static string[] Marked(Shop shop) => typeof(Shop).GetFields()
        .Where(f => f.Name.EndsWith("Selected") && f.Name.EndsWith("NotSelected") != ((GameObject)f.GetValue(shop)).activeSelf)
        .Select(f => f.Name.Replace("NotSelected", "").Replace("Selected", "")).Distinct().ToArray();

    [Fact]
    public void ShopMarksTheSavedCharacterSelectsUnlockedOnesAndSendsLockedOnesToTheBuyingPanel()
    {
        // Coins of 250.7 show as "250". Index 2 is the explorer. Explorer and ninja are unlocked,
        // so only the knight's price stays visible.
        PlayerPrefs.SetFloat("Coins", 250.7f);
        PlayerPrefs.SetInt("Index", 2);
        PlayerPrefs.SetInt("explorerUnlocked", 1);
        PlayerPrefs.SetInt("ninjaUnlocked", 1);
        Scenes.Load("Menu");
        Shop shop = OpenShop();
        Assert.Equal("250", shop.coins.text);
        Assert.Equal(new[] { "explorer" }, Marked(shop));
        Assert.Equal((false, false, true), (shop.explorerPrice.activeSelf, shop.ninjaPrice.activeSelf, shop.knightPrice.activeSelf));

        // Selecting an unlocked ninja saves index 4 and moves the mark to it.
        shop.NinjaSelected();
        Assert.Equal(4, PlayerPrefs.GetInt("Index"));
        Assert.Equal(new[] { "ninja" }, Marked(shop));

        // The knight is still locked, so selecting it keeps index 4, hides the shop and opens the
        // buying panel at the knight.
        shop.KnightSelected();
        Assert.Equal((4, false, true, true), (PlayerPrefs.GetInt("Index"), shop.gameObject.activeSelf, shop.buying.activeSelf, shop.knightBuy.activeSelf));

        // Once the knight is unlocked and the shop refreshed, selecting it saves index 3 and hides
        // its price.
        PlayerPrefs.SetInt("knightUnlocked", 1);
        shop.Refresh();
        shop.KnightSelected();
        Assert.Equal((3, false), (PlayerPrefs.GetInt("Index"), shop.knightPrice.activeSelf));
        Assert.Equal(new[] { "knight" }, Marked(shop));
    }

    [Fact]
    public void ASavedIndexOutsideTheCharactersMarksNoneInTheShopAndThrowsInTheSelection()
    {
        Scenes.Load("Menu");
        // Index 6 is saved after the scene loads, so only the opened shop and the later Refresh
        // read it. The helper reports six names and the selection throws.
        PlayerPrefs.SetInt("Index", 6);
        Assert.Equal(6, Marked(OpenShop()).Length);
        Assert.Throws<IndexOutOfRangeException>(Find<CharacterSelection>().Refresh);
    }

    [Fact]
    public void ShopSlideSetsItsTriggersAndItsEventsShowThePanels()
    {
        Scenes.Load("Menu");
        var slide = Find<ShopAnimCtrl>();
        // Enter and Exit each set their own trigger, and the set must hold exactly those two.
        slide.Enter();
        slide.Exit();
        Assert.True(slide.GetComponent<Animator>().triggers.SetEquals(new[] { "enter", "exit" }));

        slide.gameObject.SendMessage("ShopEnter");
        // The main menu is hidden first, so the MenuEnter event must be what turns it back on.
        slide.mainMenu.SetActive(false);
        slide.gameObject.SendMessage("MenuEnter");
        Assert.Equal((true, true), (slide.shopMenu.activeSelf, slide.mainMenu.activeSelf));
    }

    [Fact]
    public void EachCharacterCostsItsPriceAndTooFewCoinsPayNothing()
    {
        Scenes.Load("Menu");
        var buy = Find<MainMenu>().shop.GetComponent<Shop>().buying.GetComponent<BuyCharacter>();
        // Each entry holds a buy method, its price, the PlayerPrefs flag it sets and the preview
        // it hides. The prices run from 200 to 1000 in steps of 200.
        var characters = new (Action unlock, float price, string flag, GameObject preview)[]
        {
            (buy.ExplorerUnlock, 200, "explorerUnlocked", buy.explorer),
            (buy.SoldierUnlock, 400, "soldierUnlocked", buy.soldier),
            (buy.NinjaUnlock, 600, "ninjaUnlocked", buy.ninja),
            (buy.KnightUnlock, 800, "knightUnlocked", buy.knight),
            (buy.ChiefUnlock, 1000, "chiefUnlocked", buy.chief),
        };
        foreach (var (unlock, price, flag, preview) in characters)
        {
            // One coin short: nothing is paid and the flag stays 0. The buying panel and preview
            // close, and the not-enough panel opens.
            PlayerPrefs.SetFloat("Coins", price - 1);
            buy.buyingCharacterGO.SetActive(true);
            preview.SetActive(true);
            unlock();
            Assert.Equal((price - 1, 0, false, true, false), (PlayerPrefs.GetFloat("Coins"), PlayerPrefs.GetInt(flag), buy.buyingCharacterGO.activeSelf, buy.notEnough.activeSelf, preview.activeSelf));

            // Both panels are reset so that the next assertion sees only what the second purchase
            // does to them.
            buy.notEnough.SetActive(false);
            buy.shopGO.SetActive(false);
            // Five coins over: the price is paid, leaving 5. The flag becomes 1, the panel and
            // preview close, and the shop opens again.
            PlayerPrefs.SetFloat("Coins", price + 5);
            buy.buyingCharacterGO.SetActive(true);
            preview.SetActive(true);
            unlock();
            Assert.Equal((5f, 1, false, true, false), (PlayerPrefs.GetFloat("Coins"), PlayerPrefs.GetInt(flag), buy.buyingCharacterGO.activeSelf, buy.shopGO.activeSelf, preview.activeSelf));
        }
        buy.Refresh();
        // After the last purchase every coin label shows the remaining 5, so Distinct leaves a
        // single "5".
        Assert.Equal(new[] { "5" }, new[] { buy.coinsExplorer, buy.coinsSoldier, buy.coinsNinja, buy.coinsKnight, buy.coinsChief }.Select(t => t.text).Distinct());
    }

    static string[] Shown(CharacterSelection selection) => Enumerable.Range(0, selection.transform.childCount)
        .Select(selection.transform.GetChild).Where(t => t.gameObject.activeSelf).Select(t => t.gameObject.name).ToArray();

    [Fact]
    public void OnlyTheCharacterAtTheSavedIndexIsShown()
    {
        // Index 4 shows only the ninja. After Refresh, index 1 shows only the chief.
        PlayerPrefs.SetInt("Index", 4);
        Scenes.Load("Menu");
        var selection = Find<CharacterSelection>();
        Assert.Equal(new[] { "ninja" }, Shown(selection));

        PlayerPrefs.SetInt("Index", 1);
        selection.Refresh();
        Assert.Equal(new[] { "chief" }, Shown(selection));
    }

    [Fact]
    public void IconPreviewMakesOneNamedImagePerSprite()
    {
        Scenes.Load("Menu");
        var preview = Find<IconPreview>();
        // One child image is made per sprite, named "icon" plus its position, with that sprite and
        // in the same order.
        Assert.Equal(preview.icons.Length, preview.transform.childCount);
        for (int i = 0; i < preview.icons.Length; i++)
        {
            GameObject icon = preview.transform.GetChild(i).gameObject;
            Assert.Equal(("icon" + i, preview.icons[i]), (icon.name, icon.GetComponent<Image>().sprite));
        }
    }
}
