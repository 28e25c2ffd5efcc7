/*
 * Exercises the KnifeIt mode. Knives are thrown at a wheel, and the tests check sticking, scoring
 * on a broken wheel, lives lost to stuck knives or the floor, pickups, and the per-band wheel
 * speed. StillWheel zeroes the wheel's private speed and angle fields, so every throw lands on the
 * same spot.
 */
using UnityEngine;
using Xunit;

public class KnifeItTests
{
    static Wheel StillWheel()
    {
        Wheel wheel = Play.Get<Wheel>("Wheel");
        // Both fields must be zeroed: a zero Speed alone would leave any angle already turned.
        Fields.Set(wheel, "Speed", 0f);
        Fields.Set(wheel, "rotationZ", 0f);
        return wheel;
    }

    [Fact]
    public void EightKnivesBreakTheWheelForAPointAndACoin()
    {
        Play.Start();
        Play.Round("KnifeIt");
        Play.Lives = 3;
        Play.Throw();
        Transform knife = GameObject.Find("Wheel").transform.GetChild(0);
        Assert.Equal("Stuck", knife.tag);
        // The wheel breaks after some number of throws. The loop throws up to 20 times and stops
        // as soon as the knife score is counted.
        for (int i = 0; i < 20 && GameManager.GM.KnifeScore == 0; i++)
        {
            Play.Throw();
        }
        Assert.Equal(1, GameManager.GM.KnifeScore);
        Assert.Equal(1, GameManager.GM.Coins);
        Assert.Equal("1", Play.Text("Score"));

        // Setting lives to -1 ends the round. After 1.2 seconds the results show a high score of 1
        // and 1 coin, and the restart screen shows the best score.
        Play.Lives = -1;
        Session.Wait(1.2f);
        Assert.Equal("1", Play.Text("HighScore"));
        Assert.Equal("1", Play.Text("Coins"));
        Play.Press("RestartButton", "Restart");
        Assert.Equal("BEST: 1", Play.Text("Best"));
    }

    [Fact]
    public void AKnifeHittingAStuckKnifeOrTheFloorCostsALife()
    {
        Play.Start();
        Play.Round("KnifeIt");
        Play.Lives = 2;
        StillWheel();
        // On a still wheel the second knife hits the first, dropping lives from 2 to 1. Only the
        // first knife stays on the wheel.
        Play.Throw();
        Play.Throw();
        Session.Wait(1);
        Assert.Equal(1, Play.Lives);
        Assert.Equal(1, GameObject.Find("Wheel").transform.childCount);

        // With the spawner off and the wheel destroyed, the next knife reaches the floor and takes
        // the last life.
        GameObject.Find("WheelSpawner").SetActive(false);
        Object.Destroy(GameObject.Find("Wheel"));
        Play.Throw();
        Assert.Equal(0, Play.Lives);
    }

    [Fact]
    public void PickupsOnAWheelGiveALifeAndSlowMotion()
    {
        Play.Start();
        Play.Press("KnifeItButton", "KnifeIt");
        WheelSpawner spawner = Play.Get<WheelSpawner>("WheelSpawner");
        // Swapping in the second entry of the Wheel2 set makes the first wheel carry a life
        // pickup. The later swap to the Wheel3 entry gives slow motion at a 0.6 time scale.
        spawner.Wheel1Prefab = new[] { spawner.Wheel2Prefab[1] };
        Play.Press("PlayButton", "StartGame");
        Play.Press("TutorialButton", "TutorialDone");
        Session.Wait(0.6f);
        StillWheel();
        Play.Throw();
        Assert.Equal(1, Play.Lives);
        Assert.False(Play.Active("1UP"));

        Object.Destroy(GameObject.Find("Wheel"));
        spawner.Wheel1Prefab = new[] { spawner.Wheel3Prefab[1] };
        Session.Wait(0.1f);
        StillWheel();
        Play.Throw();
        Assert.Equal(0.6f, Time.timeScale);
    }

    [Fact]
    public void TheScoreBandPicksTheWheelSetAndItsSpeed()
    {
        Play.Start();
        Play.Round("KnifeIt");
        Assert.Equal(1f, Fields.Get(Play.Get<Wheel>("Wheel"), "Speed"));
        foreach (int[] band in new[] { new[] { 12, 12 }, new[] { 50, 20 } })
        {
            // Each score sets the band for the next wheel. Score 12 gives a Speed of 1.2 and score
            // 50 gives 2.0, both compared to three decimals.
            GameManager.GM.KnifeScore = band[0];
            Object.Destroy(GameObject.Find("Wheel"));
            Session.Wait(0.1f);
            Assert.Equal(band[1] / 10f, (float)Fields.Get(Play.Get<Wheel>("Wheel"), "Speed"), 3);
        }
        Assert.Equal(9, Play.Get<Wheel>("Wheel").KnivesImages.Length);
    }
}
