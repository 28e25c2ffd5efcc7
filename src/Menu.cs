/*
 * Relays menu and pause button presses to the scene's MainMenuManager.instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public void BackToMenu()
    {
        MainMenuManager.instance.Menu();
    }

    public void Pause()
    {
        MainMenuManager.instance.Pause();
    }

}
