/*
 * For each mode, buying the second weapon with 150 coins leaves 50, equips it and marks it used. A
 * restart on the same folder shows it still equipped, and re-equipping weapon 0 costs nothing.
 * Equipped reports which model is active so both cases can be compared.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    [Theory]
    [InlineData("ChopIt")]
    [InlineData("CrushIt")]
    [InlineData("KnifeIt")]
    public void ABuyCostsItsPriceEquipsAndIsSaved(string mode)
    {
        Play.Start();
        GameManager.GM.Coins = 150;
        // Saved so the 150-coin balance is on disk before the mode scene is entered.
        GameManager.GM.Save();
        Play.Press(mode + "Button", mode);
        Play.Press("CustomizeButton", "CustomizeWeapon");
        Assert.False(Play.Active("PreviousButton"));
        Play.Press("NextButton", "NextWeapon");
        // Only the current page's buy button is active, so Buy0 is gone on page 1.
        Assert.False(Play.Active("Buy0"));
        Assert.Equal("UNLOCK", Play.Text("Buy1"));
        Play.Press("Buy1", "BuyUseWeapon");
        Assert.Equal(50, GameManager.GM.Coins);
        Assert.Equal("EQUIP", Play.Text("Buy1"));
        Assert.True(Play.Active("Equipped1"));
        Play.Press("NextButton", "NextWeapon");
        // With 50 coins left, the next weapon's buy button is disabled.
        Assert.False(Play.Get<Button>("Buy2").interactable);

        Play.Start(Play.Folder);
        Assert.Equal(50, GameManager.GM.Coins);
        Play.Press(mode + "Button", mode);
        Session.Wait(0.1f);
        // Picks the used array that belongs to the mode.
        Func<bool[]> used = () => mode == "ChopIt" ? GameManager.GM.CutWeaponUsed : mode == "CrushIt" ? GameManager.GM.SmashWeaponUsed : GameManager.GM.KnifeWeaponUsed;
        Assert.True(used()[1]);
        Assert.Equal(mode == "KnifeIt" ? "KnifeModel1" : "Crusher1", Equipped(mode));
        Play.Press("CustomizeButton", "CustomizeWeapon");
        Play.Press("Buy0", "BuyUseWeapon");
        Assert.True(used()[0] && !used()[1]);
        Assert.Equal(50, GameManager.GM.Coins);
        Assert.Equal(mode == "KnifeIt" ? "KnifeModel0" : "Crusher0", Equipped(mode));
    }

    static string Equipped(string mode)
    {
        if (mode == "KnifeIt")
        {
            // For KnifeIt, the player's knife must be named after the first used index. The active
            // model is read from the display after a wait.
            Assert.Equal("Knife" + Array.IndexOf(GameManager.GM.KnifeWeaponUsed, true), KnifePlayer.player.Knife.name);
            Session.Wait(0.1f);
            return Array.Find(GameObject.Find("KnifeDisplay").GetComponent<KnifeModel>().Knives, k => k.activeSelf).name;
        }
        Transform player = GameObject.Find("Player").transform;
        foreach (Transform model in player)
        {
            // Chop and crush models are renamed from Knife to Crusher so both modes compare
            // against the same names. Null means no model is active.
            if (model.gameObject.activeSelf) return model.name.Replace("Knife", "Crusher");
        }
        return null;
    }
}
