/*
 * Removes objects that reach the floor: a missed "Object" also costs a life and shows bad
 * feedback, while the other listed tags are only removed.
 */
using UnityEngine;


namespace TORBEBEX
{
    public class Floor : MonoBehaviour
    {

        public FeedbackText feedback;
        public Cutter player;

        void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.tag == "Object")
            {
                // The count can drop below zero here; the life-counting code treats a negative
                // value as the loss point.
                MainMenuManager.instance.AdditionalChance--;
                Destroy(collision.gameObject);
                feedback.RandomBadText();
            }
            if (collision.gameObject.tag =="Destroyed" || collision.gameObject.tag == "Bomb" || collision.gameObject.tag == "1UP" || collision.gameObject.tag == "GameOver" || collision.gameObject.tag == "Time")
            {
                Destroy(collision.gameObject);
            }
        }
    }
}
