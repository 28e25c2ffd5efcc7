/*
 * Button handlers that each load one scene by name, play the button sound and set Time.timeScale
 * back to 1. timeScale is global and outlives scene loads, so a 0 left by a pause or a game over
 * would otherwise carry into the next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class LevelManager : MonoBehaviour
{
    // Load appropriate game scene ands resume timescale
    public void ChopIt()
    {
        SceneManager.LoadScene("ChopIt");
        SoundManager.instance.PlayButtonSound();
         Time.timeScale = 1f;
    }

    public void CrushIt()
    {
        SceneManager.LoadScene("CrushIt");
        SoundManager.instance.PlayButtonSound();
         Time.timeScale = 1f;
    }
    public void KnifeIt()
    {
        SceneManager.LoadScene("KnifeIt");
        SoundManager.instance.PlayButtonSound();
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Test and Test2 open the two ad scenes in the same way as the game modes.
    /// </summary>
    public void Test()
    {
         SceneManager.LoadScene("AdViewScene");
        SoundManager.instance.PlayButtonSound();
        Time.timeScale = 1f;
    }

    public void Test2()
    {
         SceneManager.LoadScene("InterstitialAdScene");
        SoundManager.instance.PlayButtonSound();
        Time.timeScale = 1f;
    }
}
