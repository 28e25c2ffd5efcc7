/*
 * Removes objects that reach the floor in CrushIt: a missed "Object" also costs a life and shows
 * bad feedback, while the other listed tags are only removed.
 */
using UnityEngine;


public class FloorCrushIt : MonoBehaviour
{

    public Crusher player;
    public FeedbackText feedback;
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Object")
        {
            // This can push lives below zero, which Crusher.Update then treats as game over or a
            // second chance.
            MainMenuManager.instance.AdditionalChance--;
            Destroy(collision.gameObject);
            feedback.RandomBadText();
        }
        if (collision.gameObject.tag == "Destroyed" || collision.gameObject.tag == "Bomb" || collision.gameObject.tag == "1UP" || collision.gameObject.tag == "GameOver" || collision.gameObject.tag == "Time")
        {
            Destroy(collision.gameObject);
        }
    }
}
