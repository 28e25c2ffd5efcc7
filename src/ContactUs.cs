/*
 * Opens a mailto link in the default mail handler and plays the click sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ContactUs : MonoBehaviour
{
    public void Contact()
    {
        Application.OpenURL("mailto:contact@studio.example");

        SoundManager.instance.PlayButtonSound();
    }
}
