/*
 * Exercises the end-of-run screen in the Game scene. A test kills the runner, then drives the
 * death menu's Continue, Restart and ToMenu buttons. After each step it checks which of the three
 * buttons are shown and what score text appears.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class EndScreenTests : SceneTest
{
    static DeathMenu DeathMenu => Find<Score>().deathMenu;

    /// <summary>
    /// Reports the active state of the continue, no-thanks and play-again buttons in that fixed
    /// order, so the expected arrays read as that triple.
    /// </summary>
    static bool[] Offered(DeathMenu menu) =>
        new[] { menu.continueButton.gameObject.activeSelf, menu.noThanks.gameObject.activeSelf, menu.playAgain.gameObject.activeSelf };

    [Fact]
    public void HiddenAtFirstThenOneContinueByAFinishedAdResumesTheRunFromItsScore()
    {
        Scenes.Load("Game");
        Assert.False(DeathMenu.gameObject.activeSelf);
        Assert.Equal(new[] { true, true, false }, Offered(DeathMenu));

        // 75 frames give a score of 1.5, shown truncated as "1" on the death menu.
        Engine.Frame(75);
        Tagged("Player").GetComponent<Player>().Death();
        Assert.True(DeathMenu.gameObject.activeSelf);
        Assert.Equal("1", DeathMenu.scoreText.text);

        // No ad result is set in this test, so Continue runs with the result's starting value. The
        // run resumes from "1", and only play-again is offered, so a second continue is not
        // available.
        DeathMenu.Continue();
        Engine.Frame(2);
        Assert.Equal("1", Find<Score>().scoreText.text);
        Assert.Equal(new[] { false, false, true }, Offered(DeathMenu));
    }

    [Fact]
    public void ASkippedAdLeavesOnlyPlayAgainRestartReloadsAfreshToMenuLoadsTheMenu()
    {
        Scenes.Load("Game");
        Engine.Frame(75);
        Tagged("Player").GetComponent<Player>().Death();
        // With a skipped ad, Continue does not resume the run and leaves play-again as the only
        // option.
        Advertisement.result = ShowResult.Skipped;
        DeathMenu.Continue();
        Engine.Frame();
        Assert.Equal(new[] { false, false, true }, Offered(DeathMenu));

        // Restart starts the run over: the score is back at "0" and continue and no-thanks are
        // offered again.
        DeathMenu.Restart();
        Engine.Frame(2);
        Assert.Equal("0", Find<Score>().scoreText.text);
        Assert.Equal(new[] { true, true, false }, Offered(DeathMenu));

        DeathMenu.ToMenu();
        Engine.Frame();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }
}
