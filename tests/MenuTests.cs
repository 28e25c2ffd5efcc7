/*
 * Drives the main menu as a player would, through the Play helpers. Each test calls Play.Start for
 * a fresh session with its own temporary save folder. It then presses buttons by object name and
 * handler method, and checks which objects are active, button state, GameManager.GM fields and
 * mixer levels. Some tests redirect Console output around a press to read what the handler writes.
 * Others call Play.Start(Play.Folder) to restart on the same save folder and check what was loaded
 * back.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void PanelsOpenAndCloseAndModeButtonsLoadTheirScenes()
    {
        Play.Start();
        // Each array holds the opening button, its handler, the panel and the back button.
        // Play.Active relies on GameObject.Find, which only finds active objects, so a closed
        // panel reads as false.
        foreach (string[] panel in new[] { new[] { "SettingsButton", "ShowSettingsUI", "SettingsUI", "SettingsBack" }, new[] { "RateButton", "RateApp", "RateUI", "RateBack" }, new[] { "ShopButton", "ShowShopUI", "ShopUI", "ShopBack" } })
        {
            Play.Press(panel[0], panel[1]);
            Assert.True(Play.Active(panel[2]));
            Play.Press(panel[3], "BackToMenu");
            Assert.False(Play.Active(panel[2]));
        }

        StringWriter output = new StringWriter();
        // The original writer is kept so console output can be restored once the Contact press has
        // been captured.
        TextWriter console = Console.Out;
        Console.SetOut(output);
        Play.Press("SettingsButton", "ShowSettingsUI");
        // Contact is pressed while the settings panel is open.
        Play.Press("ContactButton", "Contact");
        Console.SetOut(console);
        Assert.Contains("OpenURL mailto:contact@studio.example", output.ToString());

        // Each mode button loads a scene with the mode's own name. Canvas/Menu returns to the menu
        // before the next mode is tried.
        foreach (string mode in new[] { "ChopIt", "CrushIt", "KnifeIt" })
        {
            Play.Press(mode + "Button", mode);
            Assert.Equal(mode, SceneManager.GetActiveScene().name);
            Play.Press("Canvas", "Menu");
        }
    }

    [Fact]
    public void FreeCoinsOncePerDayWithCountdown()
    {
        Play.Start();
        Play.Press("FreeCoins", "ShowMoneyVideo");
        Assert.Equal(100, GameManager.GM.Coins);
        Assert.True(Play.Active("CoinsBonusUI"));
        Assert.False(Play.Get<Button>("FreeCoins").interactable);
        Assert.StartsWith("FREE COINS \n", Play.Text("FreeCoins"));
        // Session.Press is called directly because Play.Press asserts an empty reply. Here the
        // reply reports the disabled button, and the coin count stays at 100.
        Assert.Equal("FreeCoins is not interactable\n", Session.Press("FreeCoins", "ShowMoneyVideo", null));
        Assert.Equal(100, GameManager.GM.Coins);

        // A claim on the same day of an earlier month (one or two back, whichever has today's day).
        DateTime monthAgo = DateTime.Now.AddMonths(-1);
        // AddMonths clamps to the month's last day. For example, on 31 March one month back gives
        // the end of February, whose day differs, so the date used is 31 January.
        if (monthAgo.Day != DateTime.Now.Day) monthAgo = DateTime.Now.AddMonths(-2);
        GameManager.GM.Last = monthAgo;
        // The short wait lets the menu notice the older claim date. The button is re-enabled and
        // the countdown text is dropped.
        Session.Wait(0.1f);
        Assert.True(Play.Get<Button>("FreeCoins").interactable);
        Assert.Equal("FREE COINS", Play.Text("FreeCoins"));
        Play.Press("FreeCoins", "ShowMoneyVideo");
        Assert.Equal(200, GameManager.GM.Coins);
    }

    [Fact]
    public void ExtraLifeFromTheShopGivesThreeLivesForTheNextRoundOnly()
    {
        Play.Start();
        Play.Press("ShopButton", "ShowShopUI");
        // A finished lives ad sets ExtraLife, closes the shop for LifeBonusUI, and disables the
        // button while the bonus is pending.
        Play.Press("ExtraLife", "ShowLivesVideo");
        Assert.True(GameManager.GM.ExtraLife);
        Assert.True(Play.Active("LifeBonusUI"));
        Assert.False(Play.Active("ShopUI"));
        Play.Press("LifeBack", "BackToMenu");
        Play.Press("ShopButton", "ShowShopUI");
        Assert.False(Play.Get<Button>("ExtraLife").interactable);

        // Starting a ChopIt round uses up the bonus: Play.Lives reads AdditionalChance as 3, and
        // the flag is cleared.
        Play.Round("ChopIt");
        Assert.Equal(3, Play.Lives);
        Assert.False(GameManager.GM.ExtraLife);
        Session.Wait(0.1f);
        Assert.True(Play.Active("X3"));
    }

    [Fact]
    public void UnfinishedLivesAdGivesNothing()
    {
        Play.Start();
        // Set after Play.Start, which resets the result to Finished.
        Advertisement.result = ShowResult.Skipped;
        Play.Press("ShopButton", "ShowShopUI");
        Play.Press("ExtraLife", "ShowLivesVideo");
        Assert.False(GameManager.GM.ExtraLife);
        Assert.False(Play.Active("LifeBonusUI"));
    }

    [Fact]
    public void SoundMusicAndEmojiSettingsAreSavedAndAppliedAtStart()
    {
        Play.Start();
        AudioMixer mixer = SoundManager.instance.MasterMixer;
        Play.Press("SettingsButton", "ShowSettingsUI");
        Play.Press("SoundButton", "SoundVol");
        Play.Press("MusicButton", "MusicVol");
        Play.Press("EmojiButton", "EmojiFunction");
        float level;
        mixer.GetFloat("SoundsVolume", out level);
        // -80 is the level the mixer holds for muted sounds.
        Assert.Equal(-80f, level);
        Assert.Equal("EmojiOff", Play.Get<Image>("EmojiButton").sprite.name);
        Assert.Contains(SoundManager.instance.ButtonSound, SoundManager.instance.sourceSounds.oneShots);

        // Restarting on the same folder reloads the saved flags. The mixer is fetched again
        // because SoundManager.instance was replaced.
        Play.Start(Play.Folder);
        mixer = SoundManager.instance.MasterMixer;
        Assert.False(GameManager.GM.Sound || GameManager.GM.Music || GameManager.GM.Emoji);
        mixer.GetFloat("SoundsVolume", out level);
        Assert.Equal(-80f, level);
        mixer.GetFloat("MusicVolume", out level);
        Assert.Equal(-80f, level);
        Play.Press("SettingsButton", "ShowSettingsUI");
        Play.Press("MusicButton", "MusicVol");
        mixer.GetFloat("MusicVolume", out level);
        // Turning music back on restores a level of 0.
        Assert.Equal(0f, level);
        Assert.True(GameManager.GM.Music);

        Play.Press("ChopItButton", "ChopIt");
        Session.Wait(0.1f);
        Assert.Same(SoundManager.instance.Soundtrack, SoundManager.instance.sourceMusic.clip);
        Assert.True(SoundManager.instance.sourceMusic.isPlaying);
    }

    /// <summary>
    /// A 1200 by 1920 screen (aspect 0.625) gives the game scene a different background scale and
    /// top offset than the default 1080 by 1920 (0.5625). The size is set before the scene loads.
    /// </summary>
    [Fact]
    public void LayoutFollowsTheScreensAspectBand()
    {
        Play.Start();
        Assert.Equal(new Vector3(0, 0, 22), GameObject.Find("Background").transform.localPosition);
        Assert.Equal(new Vector2(0, 20), ((RectTransform)GameObject.Find("MenuUI").transform).offsetMin);

        Play.Start();
        Host.ScreenSize(1200, 1920);
        Play.Press("ChopItButton", "ChopIt");
        Assert.Equal(new Vector3(15, 20, 1), GameObject.Find("Background").transform.localScale);
        Assert.Equal(new Vector2(0, -50), ((RectTransform)MainMenuManager.instance.GameUI.transform).offsetMax);
    }

    [Fact]
    public void ParticlesPlayABurstOfTen()
    {
        Play.Start();
        GameObject burst = new GameObject("Burst", typeof(ParticleSystem), typeof(Particles));
        // Playing with green emits a burst of ten particles whose green channel reads 255.
        burst.GetComponent<Particles>().Play(Color.green);
        ParticleSystem system = burst.GetComponent<ParticleSystem>();
        Assert.Equal(10, system.particleCount);
        Assert.Equal(255, system.lastEmit.startColor.g);
    }
}
