/*
 * Exercises the CrushIt mode. Each test starts a round with one kind of object, strikes or waits,
 * and checks score, coins, the broken model, sounds and the end of the round.
 */
using UnityEngine;
using Xunit;

public class CrushItTests
{
    [Fact]
    public void ACrushedObjectBreaksIntoItsBrokenModelAndScores()
    {
        Play.Start();
        Play.Round("CrushIt", "Plank");
        // Waiting 2.1 seconds lets the plank spawn as the spawner's first child before the strike.
        Session.Wait(2.1f);
        GameObject plank = GameObject.Find("Spawner").transform.GetChild(0).gameObject;
        Play.Strike();
        Assert.Equal(1, GameManager.GM.SmashScore);
        Assert.Equal("1", Play.Text("Score"));
        Assert.Equal(1, MainMenuManager.instance.coins.Coins);
        // The struck plank is hidden rather than removed at once, and its broken model is detached
        // into the scene root. The plank itself is gone 5 seconds later.
        Assert.False(plank.GetComponent<MeshRenderer>().enabled);
        GameObject broken = GameObject.Find("Broken");
        Assert.Null(broken.transform.parent);
        Session.Wait(5);
        Assert.True(plank == null);
    }

    [Fact]
    public void BombsExplodeAndCostALifeThenEndTheRound()
    {
        Play.Start();
        Play.Round("CrushIt", "Bomb");
        Play.Lives = 1;
        // Striking a bomb with one life left drops lives to 0, plays the explosion sound and shows
        // the broken model. A further strike ends the round within a second.
        Play.Strike();
        Assert.Equal(0, Play.Lives);
        Assert.Contains(SoundManager.instance.Explosion, SoundManager.instance.sourceSounds.oneShots);
        GameObject broken = GameObject.Find("Broken");
        Assert.True(broken.activeSelf);
        Assert.Null(broken.transform.parent);
        Play.Strike();
        Session.Wait(1);
        Assert.True(Play.Active("GameOverUI"));
    }

    [Fact]
    public void AnObjectReachingTheFloorCostsALife()
    {
        Play.Start();
        Play.Round("CrushIt", "Plank");
        // No lives are set, so a plank reaching the floor takes lives to -1, and the game over
        // screen follows a second later.
        Session.Wait(5);
        Assert.Equal(-1, Play.Lives);
        Session.Wait(1);
        Assert.True(Play.Active("GameOverUI"));
    }
}
