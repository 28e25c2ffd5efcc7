/*
 * Drives the main menu's panels: each Show method turns one overlay on over MenuUI, and BackToMenu
 * hides them all again. It also writes rewards straight into GameManager. ExtraLives sets the
 * ExtraLife flag, which MainMenuManager.StartGame turns into three lives for the next round.
 * ExtraMoney adds 100 coins and records the time it happened in GM.Last.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public static MenuManager menu;

    public GameObject MenuUI;
    public GameObject SettingsUI;
    public GameObject ShopUI; 
    public GameObject RateUI;

    public GameObject LifeBonusUI;
    public GameObject CoinsBonusUI;
    
    public System.DateTime Current;

    void Start()
    {
        // set all UI objects state and load the banner ad at launch
        menu = this;
        MenuUI.SetActive(true);
        SettingsUI.SetActive(false);
        ShopUI.SetActive(false);
        RateUI.SetActive(false);
        LifeBonusUI.SetActive(false);
        CoinsBonusUI.SetActive(false);
        // AdManager1.instance must already exist when this Start runs.
        AdManager1.instance.LoadBanner();
    }
    
    void Update()
    {
    }

    // RateUI on MenuUI
    public void RateApp()
    {
        RateUI.SetActive(true);
        SoundManager.instance.PlayButtonSound();
    }

    public void Achievements()
    {
        SoundManager.instance.PlayButtonSound();
    }

    // settings on MenuUI
    public void ShowSettingsUI()
    {
        SettingsUI.SetActive(true);
        SoundManager.instance.PlayButtonSound();
    }

    // shop on MenuUI
    public void ShowShopUI()
    {
        ShopUI.SetActive(true);
        SoundManager.instance.PlayButtonSound();
    }

    // sample coins WV CoinsBonus on MenuUI
    public void ShowCoinsUI()
    {
        CoinsBonusUI.SetActive(true);
        SoundManager.instance.PlayButtonSound();
    }

    // basic menu UI
    public void BackToMenu()
    {
        MenuUI.SetActive(true);
        SettingsUI.SetActive(false);
        ShopUI.SetActive(false);
        RateUI.SetActive(false);
        CoinsBonusUI.SetActive(false);
        LifeBonusUI.SetActive(false);
        SoundManager.instance.PlayButtonSound();
    }

    public void Leaderboard()
    {
        
    }

    // extra lives WV calls
    public void ShowLivesVideo()
    {
        AdManager1.instance.ShowLivesAd();
    }

    // extra life
    public void ExtraLives()
    {
        // Only the flag is saved here; the lives are applied and the flag is cleared when the next
        // round starts.
        GameManager.GM.ExtraLife = true;
        GameManager.GM.Save();
        LifeBonusUI.SetActive(true);
        ShopUI.SetActive(false);
    }

    // sample coins WV calls
    public void ShowMoneyVideo()
    {
        // Calls ExtraMoney directly, with no ad step in between.
        ExtraMoney();
    }

    // sample coins
    public void ExtraMoney()
    {
        // Rebuilding the value from year through second fields drops the sub-second part, so
        // GM.Last is stored to whole seconds.
        Current = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, System.DateTime.Now.Hour, System.DateTime.Now.Minute, System.DateTime.Now.Second);
        GameManager.GM.Coins += 100;
        CoinsBonusUI.SetActive(true);
        GameManager.GM.Last = Current;
        GameManager.GM.Save();
    }
}
