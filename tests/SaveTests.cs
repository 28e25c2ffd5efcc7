/*
 * Checks the playerInfo.dat save in the folder given to Play.Start. The tests cover reloading
 * progress, repairing unlock arrays of the wrong length, and refusing a file of another type.
 * Write serializes any object with BinaryFormatter, so tests can place a crafted file before
 * starting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void ProgressIsSavedAndLoadedAtTheNextStart()
    {
        Play.Start();
        GameManager first = GameManager.GM;
        Play.Press("FreeCoins", "ShowMoneyVideo");
        Play.Round("CrushIt");
        Play.Press("Canvas", "Menu");
        // After a round and a return to the menu, the same GameManager is kept and there is only
        // one GameManager and one SoundManager.
        Assert.Same(first, GameManager.GM);
        Assert.Single(Host.Objects, o => o.name == "GameManager");
        Assert.Single(Host.Objects, o => o.name == "SoundManager");

        Play.Start(Play.Folder);
        Assert.Equal(100, GameManager.GM.Coins);
        // Playing CrushIt marks only its tutorial as done.
        Assert.True(GameManager.GM.TutorialSmash);
        Assert.False(GameManager.GM.TutorialChop);
        Assert.Equal(DateTime.Today, GameManager.GM.Last.Date);
    }

    [Fact]
    public void UnlockArraysOfTheWrongLengthAreReset()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        Type type = typeof(GameManager).Assembly.GetType("PlayerData");
        // PlayerData is found by name, and true allows a non-public constructor.
        object data = Activator.CreateInstance(type, true);
        type.GetField("Coins").SetValue(data, 42);
        // This array has three entries where seven are expected. It comes back as seven with only
        // the first unlocked, while the correctly sized CutWeaponUsed keeps its value.
        type.GetField("CutWeaponUnlock").SetValue(data, new[] { true, true, true });
        type.GetField("CutWeaponUsed").SetValue(data, new[] { false, true, false, false, false, false, false });
        type.GetField("SmashWeaponUnlock").SetValue(data, new bool[8]);
        // Nine entries become eight, with the first weapon used.
        type.GetField("SmashWeaponUsed").SetValue(data, new bool[9]);
        type.GetField("KnifeWeaponUnlock").SetValue(data, new bool[5]);
        type.GetField("KnifeWeaponUsed").SetValue(data, new bool[5]);
        Write(folder, data);

        Play.Start(folder);
        Assert.Equal(42, GameManager.GM.Coins);
        Assert.Equal(new[] { true, false, false, false, false, false, false }, GameManager.GM.CutWeaponUnlock);
        Assert.True(GameManager.GM.CutWeaponUsed[1]);
        Assert.Equal(8, GameManager.GM.SmashWeaponUsed.Length);
        Assert.True(GameManager.GM.SmashWeaponUsed[0]);
    }

    [Fact]
    public void ASaveFileHoldingAnotherTypeIsRefused()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        Write(folder, new List<int> { 500 });
        // The start reports no errors and leaves coins at 0.
        Play.Start(folder);
        Assert.Empty(Host.Errors);
        Assert.Equal(0, GameManager.GM.Coins);
        // The file was saved over, so a round starts (StartGame loads it again).
        Play.Round("ChopIt");
        Assert.True(MainMenuManager.instance.GameWorking);
    }

    static void Write(string folder, object data)
    {
        using (FileStream file = File.Create(Path.Combine(folder, "playerInfo.dat")))
        {
            new BinaryFormatter().Serialize(file, data);
        }
    }
}
