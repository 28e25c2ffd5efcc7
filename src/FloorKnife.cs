/*
 * Removes objects that reach the floor in knife mode: a missed "Axe" also costs a life, shows bad
 * feedback and plays the table sound, while the other listed tags are only removed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FloorKnife : MonoBehaviour
{

    public FeedbackText feedback;
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Axe")
        {
            MainMenuManager.instance.AdditionalChance--;
            feedback.RandomBadText();
            Destroy(collision.gameObject);
            SoundManager.instance.PlayTableSound();
        }
        if (collision.gameObject.tag == "Destroyed" || collision.gameObject.tag == "Bomb" || collision.gameObject.tag == "1UP" || collision.gameObject.tag == "GameOver" || collision.gameObject.tag == "Time")
        {
            Destroy(collision.gameObject);
        }
    }
}
