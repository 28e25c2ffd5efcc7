/*
 * Plays rounds with Play.Round, Play.Strike and raw taps, advancing time with Session.Wait. The
 * tests check the pause countdown, game over with the high score, coin doubling, restart, going
 * home, and the one-time second chance. A restart on Play.Folder confirms what game over saved.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RoundTests
{
    [Fact]
    public void PauseAndResumeAfterAThreeSecondCountdown()
    {
        Play.Start();
        Play.Round("ChopIt");
        Play.Press("PauseButton", "Pause");
        Assert.True(Play.Active("PauseUI"));
        Assert.False(MainMenuManager.instance.GameWorking);
        // Resuming shows a three-second countdown. GameWorking stays false until it ends, after
        // which GameUI returns.
        Play.Press("ResumeButton", "Unpause");
        Assert.Equal("3", Play.Text("Timer"));
        Session.Wait(1);
        Assert.Equal("2", Play.Text("Timer"));
        Assert.False(MainMenuManager.instance.GameWorking);
        Session.Wait(2);
        Assert.False(Play.Active("Timer"));
        Assert.True(Play.Active("GameUI"));
        Assert.True(MainMenuManager.instance.GameWorking);
    }

    [Fact]
    public void GameOverSavesTheHighScoreAndDoublesCoinsThenRestartsOrGoesHome()
    {
        Play.Start();
        // Only planks are spawned, so each strike scores one point. After two strikes, the third
        // untimed tap ends the round and the high score shows 2.
        Play.Round("CrushIt", "Plank");
        Play.Strike();
        Play.Strike();
        Session.Tap();
        Session.Wait(1.5f);
        Assert.True(Play.Active("GameOverUI"));
        Assert.Equal("2", Play.Text("HighScore"));

        Play.Press("DoubleCoinsButton", "ShowMoneyVideo");
        Assert.True(Play.Active("CoinsBonusUI"));
        // The two coins earned are doubled to 4. The coin text updates after a short wait.
        Assert.Equal(4, GameManager.GM.Coins);
        Session.Wait(0.1f);
        Assert.Equal("4", Play.Text("Coins"));

        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // Console is captured to find the ad line written during Restart.
        Console.SetOut(output);
        Play.Press("RestartButton", "Restart");
        Console.SetOut(console);
        Assert.Contains("Ad video", output.ToString());
        Assert.Equal("CrushIt", SceneManager.GetActiveScene().name);
        Assert.Equal(0, GameManager.GM.SmashScore);
        Assert.Equal("BEST: 2", Play.Text("Best"));
        Play.Press("Canvas", "Menu");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);

        // Reloading from the same folder shows the high score and coins were saved at game over.
        Play.Start(Play.Folder);
        Assert.Equal(2, GameManager.GM.SmashItHigh);
        Assert.Equal(4, GameManager.GM.Coins);
    }

    [Fact]
    public void TheSecondChanceComesOnceAndOnlyFromFivePoints()
    {
        Play.Start();
        Play.Round("ChopIt");
        GameManager.GM.ChopScore = 4;
        Transform cam = GameObject.Find("Main Camera").transform;
        Vector3 rest = cam.localPosition;
        Session.Tap();
        Session.Wait(0.25f);
        // A failed tap shakes the camera, which is back at rest by 1.5 seconds. At a score of 4
        // the round goes straight to game over.
        Assert.NotEqual(rest, cam.localPosition);
        Session.Wait(1.25f);
        Assert.Equal(rest, cam.localPosition);
        Assert.True(Play.Active("GameOverUI"));

        Play.Press("RestartButton", "Restart");
        Play.Round("ChopIt");
        GameManager.GM.ChopScore = 5;
        Session.Tap();
        Session.Wait(1.5f);
        // At a score of 5 the second chance is offered instead.
        Assert.True(Play.Active("SecondChanceUI"));
        Play.Press("ReviveButton", "ShowReviveAd");
        Assert.Equal("3", Play.Text("Timer"));
        Session.Wait(3);
        Assert.True(Play.Active("GameUI"));
        Assert.True(MainMenuManager.instance.GameWorking);
        // The second chance is used up, so the next failure goes straight to game over.
        Session.Tap();
        Session.Wait(1.5f);
        Assert.True(Play.Active("GameOverUI"));
    }
}
