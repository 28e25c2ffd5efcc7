using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the current Knife It score, refreshed every frame.
/// </summary>
public class KnifeScore : MonoBehaviour
{
    private Text text;
    
    void Start()
    {
        text = gameObject.GetComponent<Text>();
    }

    void Update()
    {
        text.text = string.Empty + GameManager.GM.KnifeScore;
    }
}
