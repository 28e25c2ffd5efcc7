using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the coins earned this round, refreshed every frame.
/// </summary>
public class CoinsEarned : MonoBehaviour
{
    public int Coins;
    private Text text;

    void Start()
    {
        text = gameObject.GetComponent<Text>();
    }

    void Update()
    {
        text.text = string.Empty + Coins;
    }
}
