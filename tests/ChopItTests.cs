/*
 * Exercises the ChopIt mode from the outside. Each test calls Play.Start, reaches a round either
 * by pressing menu buttons or through Play.Round, then drives it with strikes, taps and
 * Session.Wait. It then reads score, coins, lives, particles and UI state back. GameManager.GM and
 * MainMenuManager.instance are read after each step, so the tests rely on both being set once a
 * round is running.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChopItTests
{
    [Fact]
    public void FirstPlayShowsTheTutorialThenACutScoresPaysAndSprays()
    {
        Play.Start();
        Play.Press("ChopItButton", "ChopIt");
        ObjectSpawner spawner = Play.Get<ObjectSpawner>("Spawner");
        // Keeps only the object named Orange in the spawn list, so the juice count and colour
        // checked at the end come from one known object.
        spawner.Objects = spawner.Objects.Where(o => o.name == "Orange").ToArray();
        Play.Press("PlayButton", "StartGame");
        // One second after the first start the tutorial is up and the game is not yet running. The
        // tutorial button must be pressed before strikes count.
        Session.Wait(1);
        Assert.True(Play.Active("TutorialUI"));
        Assert.False(MainMenuManager.instance.GameWorking);
        Play.Press("TutorialButton", "TutorialDone");
        Assert.True(GameManager.GM.TutorialChop);

        Play.Strike();
        Assert.Equal(1, GameManager.GM.ChopScore);
        Assert.Equal(1, GameManager.GM.Coins);
        Assert.Equal(1, MainMenuManager.instance.coins.Coins);
        // A cut leaves exactly one object named "right side" in the scene.
        Assert.Single(Host.Objects, o => o.name == "right side");
        ParticleSystem juice = Play.Get<ParticleSystem>("Juice");
        // Thirty particles means the cut emitted thirty in total, because the stub's count only
        // adds up.
        Assert.Equal(30, juice.particleCount);
        Assert.Equal(128, juice.lastEmit.startColor.g);
    }

    [Fact]
    public void OneUpGivesALifeOnlyAtZero()
    {
        Play.Start();
        Play.Round("ChopIt", "1UP");
        // A strike at zero lives gives one life. The second strike, with a life already held,
        // leaves lives at 1 while the score still goes from 1 to 2.
        Play.Strike();
        Assert.Equal(1, Play.Lives);
        Assert.True(Play.Active("X1"));
        Play.Strike();
        Assert.Equal(1, Play.Lives);
        Assert.Equal(2, GameManager.GM.ChopScore);
    }

    [Fact]
    public void TimeSlowsTheGameWithTheTimeBar()
    {
        Play.Start();
        Play.Round("ChopIt", "Time");
        Play.Strike();
        Assert.Equal(0.6f, Time.timeScale);
        Assert.True(Play.Active("Timebar"));
        Assert.InRange(Play.Get<Image>("TimeFill").fillAmount, 0.9f, 1f);
        // Emptying the spawn list stops new objects during the wait, so only the slow-motion timer
        // changes the time scale.
        MainMenuManager.instance.spawner.Objects = new GameObject[0];
        // After 16 seconds the scale is still 0.6, and one second later it is back to 1 with the
        // bar hidden. The slow motion therefore ends between those two points.
        Session.Wait(16);
        Assert.Equal(0.6f, Time.timeScale);
        Session.Wait(1);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Play.Active("Timebar"));
    }

    [Fact]
    public void BadStrikesCostALifeThenEndTheRound()
    {
        Play.Start();
        Play.Round("ChopIt", "GameOver");
        Play.Lives = 1;
        GameManager.GM.Emoji = false;
        // With one life held, a tap costs that life. Because Emoji is off, no sprite is set.
        Session.Tap();
        Session.Wait(0.5f);
        Assert.Equal(0, Play.Lives);
        Assert.Null(Play.Get<Image>("Emoji").sprite);

        GameManager.GM.Emoji = true;
        // A strike at zero lives ends the round a second later without offering the second chance
        // screen.
        Play.Strike();
        Assert.Contains(Play.Get<Image>("Emoji").sprite.name, new[] { "Oops", "Ouch" });
        Assert.Equal("Feedback", Play.Get<Animator>("Emoji").playing);
        Session.Wait(1);
        Assert.True(Play.Active("GameOverUI"));
        Assert.False(Play.Active("SecondChanceUI"));
    }

    [Fact]
    public void AnObjectReachingTheFloorCostsALife()
    {
        Play.Start();
        Play.Round("ChopIt", "Plank");
        Play.Lives = 1;
        // By 2.1 seconds the plank is the spawner's first child. Three seconds later it has
        // reached the floor, taking the only life, and compares equal to null.
        Session.Wait(2.1f);
        GameObject plank = GameObject.Find("Spawner").transform.GetChild(0).gameObject;
        Session.Wait(3);
        Assert.Equal(0, Play.Lives);
        Assert.True(plank == null);
    }

    [Fact]
    public void TwentyCutsFillTheBonusBarForALifeThenTripleCoins()
    {
        // With no life held the full bar gives one; with one held it gives triple coins.
        foreach (int lives in new[] { 0, 1 })
        {
            Play.Start();
            Play.Round("ChopIt", "Plank");
            MainMenuManager.instance.spawner.Delay = 1;
            Play.Lives = lives;
            for (int cut = 1; cut <= 20; cut++)
            {
                // Twenty strikes run once starting at 0 lives and once at 1. Either way the run
                // ends holding 1 life with a yellow bar.
                Play.Strike();
                if (cut == 5) Assert.Contains(Play.Get<Image>("Emoji").sprite.name, new[] { "Great", "Cool", "Awesome" });
            }
            Assert.Equal(20, GameManager.GM.ChopScore);
            Assert.Equal(1, Play.Lives);
            Assert.Equal(Color.yellow.r, Play.Get<Image>("BonusBar").color.r);
            int coins = GameManager.GM.Coins;
            Play.Strike();
            // The next strike then adds 1 coin in the run that started at 0 lives, and 3 in the
            // run that started at 1.
            Assert.Equal(coins + (lives == 0 ? 1 : 3), GameManager.GM.Coins);
        }
    }
}
