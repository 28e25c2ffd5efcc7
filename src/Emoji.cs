using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toggle button for the GameManager.GM.Emoji setting. Update shows sprite 0 while the setting is
/// on and sprite 1 while it is off. EmojiFunction flips the flag and saves it.
/// </summary>
public class Emoji : MonoBehaviour
{
    public Sprite[] EmojiButton;
    Image EmojiImage;

    private void Awake()
    {
        // Takes the first Image found on this object or its children, so EmojiButton needs at
        // least two sprites.
        EmojiImage = GetComponentInChildren<Image>();
    }

    private void Update()
    {
        if(GameManager.GM.Emoji)
        {
            EmojiImage.sprite = EmojiButton[0];
        }

        else if(!GameManager.GM.Emoji)
        {
            EmojiImage.sprite = EmojiButton[1];
        }
    }

    public void EmojiFunction()
    {
        if(GameManager.GM.Emoji)
        {
            GameManager.GM.Emoji = false;
        }

        else if(!GameManager.GM.Emoji)
        {
            GameManager.GM.Emoji = true;
        }

        GameManager.GM.Save();
        SoundManager.instance.PlayButtonSound();
    }
}
