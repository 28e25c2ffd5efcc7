using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the banner, interstitial and rewarded ads; a finished rewarded ad grants its reward.
/// Banner and interstitial show only while GameManager.GM.Ads is set.
/// </summary>
public class AdManager1 : MonoBehaviour
{
    public static AdManager1 instance;
    public string gameId;
    public bool testMode = true;

    void Awake()
    {
        // The first one stays; a duplicate GameManager from a reloaded menu destroys itself.
        if (instance == null)
        {
            instance = this;
        }
        Advertisement.Initialize(gameId, testMode);
    }

    public void LoadBanner()
    {
        if (GameManager.GM.Ads)
        {
            Advertisement.Banner.Load("banner");
            Advertisement.Banner.Show("banner");
        }
    }

    public void ShowInterstitialAd()
    {
        if (GameManager.GM.Ads && Advertisement.IsReady("video"))
        {
            Advertisement.Show("video");
        }
    }

    // second chance
    public void ShowRewardedAd()
    {
        ShowRewarded(HandleReviveResult);
    }

    // double coins
    public void ShowDoubleAd()
    {
        ShowRewarded(HandleDoubleResult);
    }

    // extra life for the next round
    public void ShowLivesAd()
    {
        ShowRewarded(HandleLivesResult);
    }

    void ShowRewarded(System.Action<ShowResult> callback)
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = callback;
            Advertisement.Show("rewardedVideo", options);
        }
    }

    void HandleReviveResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            MainMenuManager.instance.Revive();
        }
    }

    void HandleDoubleResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            MainMenuManager.instance.DoubleMoney();
        }
    }

    void HandleLivesResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            MenuManager.menu.ExtraLives();
        }
    }
}
