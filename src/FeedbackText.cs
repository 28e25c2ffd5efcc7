using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a random good or bad reaction sprite and plays the "Feedback" animation, but only while
/// GameManager.GM.Emoji is on.
/// </summary>
public class FeedbackText : MonoBehaviour
{
    public Sprite[] GoodFeedback;
    public Sprite[] BadFeedback;

    Image FeedbackImage;
    Animator anim;

    private void Awake()
    {
        FeedbackImage = gameObject.GetComponent<Image>();
        anim = gameObject.GetComponent<Animator>();
    }

    private void Update()
    {
    }

    public void RandomGoodText()
    {
        if(GameManager.GM.Emoji)
        {
            // The integer Random.Range excludes its upper bound, so every array index can be
            // picked. The array must not be empty.
            int RandomGood = Random.Range(0, GoodFeedback.Length);

            FeedbackImage.sprite = GoodFeedback[RandomGood];

            anim.Play("Feedback");
        }
    }

    public void RandomBadText()
    {
        if (GameManager.GM.Emoji)
        {
            int RandomBad = Random.Range(0, BadFeedback.Length);

            FeedbackImage.sprite = BadFeedback[RandomBad];

            anim.Play("Feedback");
        }
    }
}
