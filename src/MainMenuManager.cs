/*
 * Runs one round of a game scene (KnifeIt, ChopIt or CrushIt) as a set of UI states over the
 * shared flags GameWorking and AdditionalChance and the global Time.timeScale. The scene loads
 * frozen. StartGame either shows the tutorial, whose button leads back into StartGame, or
 * schedules SG, which unfreezes time and sets GameWorking so that gameplay scripts start acting.
 * Pause, GameOver and SecondChance clear GameWorking, and the last two switch UI after a
 * one-second Invoke. Unpause and Revive hand play back only after a three-second countdown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start rather than Awake, so it is not yet set while other objects run their
    /// Awake.
    /// </summary>
    public static MainMenuManager instance;
    public GameObject GameUI;
    public GameObject PauseUI;
    public GameObject SecondChanceUI;
    public GameObject GameOverUI;
    public GameObject CustomizeButton;
    public GameObject PlayButton;
    public GameObject WeaponSelection;
    public GameObject Timer;   
    public GameObject Fade;
    public GameObject CoinsBonusUI;
    public GameObject TutorialUI;
    [SerializeField] CameraVibration cam;
    public ObjectSpawner spawner;
    /// <summary>
    /// Master gate for KnifePlayer, Wheel and WheelSpawner, whose Update does nothing while it is
    /// false.
    /// </summary>
    public bool GameWorking;
    /// <summary>
    /// Spare lives: 0 normally, or 3 with an ExtraLife reward. A value below 0 ends the round
    /// through KnifePlayer.
    /// </summary>
    public int AdditionalChance;
    public CoinsEarned coins;
    /// <summary>
    /// Coins from this round; StartGame resets it and Wheel.DestroyWheel raises it.
    /// </summary>
    public int CoinsEarn;

    private void Awake()
    {
        // The scene opens idle with time stopped: physics, scaled-time Invokes and time-scaled
        // motion stay still until timeScale is set to 1.
        GameWorking = false;
        Time.timeScale = 0; 
        
    }

    void Start()
    {
        instance = this;

        // set all UI objects state on launch
        Fade.SetActive(true);
        CustomizeButton.SetActive(true);
        GameUI.SetActive(false);
        PlayButton.SetActive(true);  
        PauseUI.SetActive(false);
        SecondChanceUI.SetActive(false);
        GameOverUI.SetActive(false);
        WeaponSelection.SetActive(false);
        Timer.SetActive(false);
        CoinsBonusUI.SetActive(false);
        TutorialUI.SetActive(false);
        SoundManager.instance.PlaySoundtrack();
        
    }

    public void StartGame()
    {
        // Reloads first so that the tutorial flags and ExtraLife read below come from saved data.
        GameManager.GM.Load();

        // The three scene branches are the same apart from which tutorial flag they check; a scene
        // with none of these names does nothing here.
        if (SceneManager.GetActiveScene()==SceneManager.GetSceneByName("KnifeIt"))
        {
            if (GameManager.GM.TutorialKnife == false)
            {
                // show tutorial if it's first play
                TutorialUI.SetActive(true);
            }
            else
            {
                // normal launch of the stage on subsequent plays
                Invoke("SG", 0.5f);
                TutorialUI.SetActive(false);
                Fade.SetActive(false);
                CoinsEarn = 0;
                // ExtraLife is a one-round reward: it grants 3 lives and is cleared and saved at
                // once, so the round after starts with 0.
                if (GameManager.GM.ExtraLife)
                {
                    AdditionalChance = 3;
                    GameManager.GM.ExtraLife = false;
                    GameManager.GM.Save();
                }
                else
                {
                    AdditionalChance = 0;
                }
                GameManager.GM.Load();
            }
            
        }
        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("ChopIt"))
        {
            if (GameManager.GM.TutorialChop == false)
            {
                // show tutorial if it's first play
                TutorialUI.SetActive(true);
            }
            else
            {
                // normal launch of the stage on subsequent plays
                Invoke("SG", 0.5f);
                TutorialUI.SetActive(false);
                Fade.SetActive(false);
                CoinsEarn = 0;
                if (GameManager.GM.ExtraLife)
                {
                    AdditionalChance = 3;
                    GameManager.GM.ExtraLife = false;
                    GameManager.GM.Save();
                }
                else
                {
                    AdditionalChance = 0;
                }
                GameManager.GM.Load();
            }

        }
        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("CrushIt"))
        {
            if (GameManager.GM.TutorialSmash == false)
            {
                // show tutorial if it's first play
                TutorialUI.SetActive(true);
            }
            else
            {
                // normal launch of the stage on subsequent plays
                Invoke("SG", 0.5f);
                TutorialUI.SetActive(false);
                Fade.SetActive(false);
                CoinsEarn = 0;
                if (GameManager.GM.ExtraLife)
                {
                    AdditionalChance = 3;
                    GameManager.GM.ExtraLife = false;
                    GameManager.GM.Save();
                }
                else
                {
                    AdditionalChance = 0;
                }
                GameManager.GM.Load();
            }

        }

    }

    // TutorialUI's button: marks this mode's tutorial done, saves and starts the round
    public void TutorialDone()
    {
        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("KnifeIt"))
        {
            GameManager.GM.TutorialKnife = true;
        }
        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("ChopIt"))
        {
            GameManager.GM.TutorialChop = true;
        }
        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("CrushIt"))
        {
            GameManager.GM.TutorialSmash = true;
        }
        GameManager.GM.Save();
        // The flag is now true, so this call takes the normal launch path instead of showing the
        // tutorial again.
        StartGame();
    }

    private void SG()
    {
        // load in-game UI
        GameUI.SetActive(true);
        CustomizeButton.SetActive(false);
        Fade.SetActive(false);
        PlayButton.SetActive(false);
        PauseUI.SetActive(false);
        SecondChanceUI.SetActive(false);
        GameOverUI.SetActive(false);
        WeaponSelection.SetActive(false);
        Timer.SetActive(false);
        // Unfreezing time and setting GameWorking here is what starts throws, wheel motion and
        // spawning.
        Time.timeScale = 1;
        GameWorking = true;
    }
    
    public void Pause()
    {
        // Stopping time halts physics and scaled Invokes, and clearing GameWorking also stops
        // input and spawning.
        Time.timeScale = 0;
        GameUI.SetActive(false);
        PauseUI.SetActive(true);
        GameWorking = false;
    }

    public void WeaponSelectionScreen()
    {
        WeaponSelection.SetActive(true);
    }

    public void WeaponSelectionScreenOff()
    {
        WeaponSelection.SetActive(false);
    }

    public void Unpause()
    {
        // Time runs again at once so that this Invoke can elapse, while GameWorking stays false
        // until UP. TimerInt is reset to 3 for the countdown display, and GM.Timer is cleared so
        // the time bar stays hidden afterwards.
        Invoke("UP", 3f);
        Timer.SetActive(true);
        PauseUI.SetActive(false);
        Timer.GetComponent<Timer>().TimerInt = 3;
        GameManager.GM.Timer = 0;
        Time.timeScale = 1;
    }

    private void UP()
    {
        Timer.SetActive(false);
        Time.timeScale = 1;
        GameUI.SetActive(true);
        GameWorking = true;
    }

    // Reload proper scene, reset values from GM and start game
    public void Restart()
    {
        Time.timeScale = 1;
        // LoadScene takes effect at the end of the frame, so the lines below still run now and
        // reset the shared GameManager values before the reloaded scene starts.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex, LoadSceneMode.Single);
        GameManager.GM.ChopScore = 0;
        GameManager.GM.SmashScore = 0;
        GameManager.GM.KnifeScore = 0;
        GameManager.GM.Timer = 0;
        GameManager.GM.Load();
        Time.timeScale = 1;
        SoundManager.instance.PlaySoundtrack();
        GameWorking = true;
        // This line needs an object named exactly "GameManager" carrying AdManager1; otherwise it
        // throws.
        GameObject.Find("GameManager").GetComponent<AdManager1>().ShowInterstitialAd();
    }

    // back to menu and reset values
    public void Menu()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("Menu");
        GameManager.GM.ChopScore = 0;
        GameManager.GM.SmashScore = 0;
        GameManager.GM.KnifeScore = 0;
        SoundManager.instance.PlaySoundtrack();
        GameWorking = false;
    }

    // game over sequence
    public void GameOver()
    {
        if (GameManager.GM.Vibration)
        {
            Handheld.Vibrate();
        }

        // The shake only runs while a round is running, so a repeated call does not shake the
        // camera again.
        if (GameWorking)
        {
            cam.SetTimer(0.5f);  // cam shake on GO
            GameWorking = false;
        }

        SoundManager.instance.GameOver();
        // GO follows after one second of scaled time, letting the shake and sound play before the
        // freeze.
        Invoke("GO", 1f);
        GameManager.GM.Timer = 0;
        GameManager.GM.Slow = false;
        
    }

    // display game over UI
    public void GO()
    {
        // GameManager state is saved at the end of every round.
        Time.timeScale = 0;
        GameUI.SetActive(false);
        GameOverUI.SetActive(true);
        SecondChanceUI.SetActive(false);
        GameManager.GM.Save();

        // stop planks in Chop it and Smash it
        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("ChopIt") || SceneManager.GetActiveScene() == SceneManager.GetSceneByName("CrushIt"))
        {
            spawner.ResetObjects();
        }
    }

    public void CustomizeWeapon()
    {
        // open shop to customize weapon
        WeaponSelection.SetActive(true);
    }

    // extra life WV calls
    public void ShowReviveAd()
    {
        AdManager1.instance.ShowRewardedAd();
    }

    // display life count, enable life counter
    public void Revive()
    {
        // As in Unpause, time runs again during the countdown (SC set it to 0), so RV is called
        // after 3 s; play stays off until RV sets GameWorking.
        Invoke("RV", 3f);
        Timer.GetComponent<Timer>().TimerInt = 3;
        Timer.SetActive(true);
        SecondChanceUI.SetActive(false);
        // Lives are not changed here; KnifePlayer already set AdditionalChance to 0 when it
        // offered the second chance.
        GameManager.GM.Timer = 0;
        GameManager.GM.Slow = false;
        Time.timeScale = 1;

    }

    private void RV()
    {
        SoundManager.instance.PlaySoundtrack();
        Timer.SetActive(false);
        GameUI.SetActive(true);
        GameWorking = true;
    }

    // second chance sequence
    public void SecondChance()
    {
        if (GameManager.GM.Vibration)
        {
            Handheld.Vibrate();
        }

        if (GameWorking)
        {
            cam.SetTimer(0.5f);
            GameWorking = false;
        }

        SoundManager.instance.GameOver();
        // SC follows after one second, the same as GO; the once-per-round limit is kept by
        // KnifePlayer's SecondChance flag.
        Invoke("SC", 1f);  
    }

    private void SC()
    {
        // Destroy DestructibleObjects planks on SC
        if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("ChopIt") || SceneManager.GetActiveScene() == SceneManager.GetSceneByName("CrushIt"))
        {
            spawner.ResetObjects();
        }

        // Time is frozen behind SecondChanceUI, and state is saved while the offer is shown.
        Time.timeScale = 0;
        GameUI.SetActive(false);
        SecondChanceUI.SetActive(true);
        GameManager.GM.Save();
    }

    public void ShowMoneyVideo()
    {
        AdManager1.instance.ShowDoubleAd();
    }

    public void DoubleMoney()
    {
        // Wheel.DestroyWheel has already added each round coin to GM.Coins, so adding coins.Coins
        // again doubles the total. For example, with 7 coins earned, GM.Coins gains 7 more and the
        // display shows 14.
        GameManager.GM.Coins += coins.Coins;
        coins.Coins *= 2;
        GameManager.GM.Save();
        CoinsBonusUI.SetActive(true);
    }

    public void Continue()
    {
        CoinsBonusUI.SetActive(false);
    }
}
