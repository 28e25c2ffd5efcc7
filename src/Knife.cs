/*
 * Reacts to the knife object's contacts. Hitting something tagged Stuck costs a life, frees the
 * knife's rigidbody, retags it Destroyed and moves it to layer 15. Passing through a 1UP or Time
 * trigger grants a life (only at zero lives) or slow motion, shows good feedback and destroys that
 * trigger object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Knife : MonoBehaviour
{
	private FeedbackText feedback;
    // Use this for initialization
    void Start()
    {
		// Feedback is found through the object named "Emoji".
		feedback = GameObject.Find("Emoji").GetComponent<FeedbackText>();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Stuck")
        {
			MainMenuManager.instance.AdditionalChance--;
            feedback.RandomBadText();
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            // Once retagged, the floor removes the knife on contact instead of counting it again.
            gameObject.tag = "Destroyed";
            gameObject.layer = 15;
            SoundManager.instance.PlayTableSound();
        }
    }

	private void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.tag == "1UP")
        {
            if(MainMenuManager.instance.AdditionalChance == 0)
            {
                MainMenuManager.instance.AdditionalChance++;
            }
            SoundManager.instance.PlayLifeSound();
            feedback.RandomGoodText();
            collision.gameObject.GetComponent<Destructible>().DestroyThisObject();
        }
        if (collision.gameObject.tag == "Time")
        {
            GameManager.GM.SlowDown();
            SoundManager.instance.PlaySlowSound();
            feedback.RandomGoodText();
            collision.gameObject.GetComponent<Destructible>().DestroyThisObject();
        }
    }

}
