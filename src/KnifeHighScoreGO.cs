/*
 * Writes GameManager.GM.KnifeItHigh into the Text on this object every frame, as a bare number
 * with no label.
 */
using UnityEngine;
using UnityEngine.UI;

public class KnifeHighScoreGO : MonoBehaviour
{
    private Text text;
    
    void Start()
    {
        text = gameObject.GetComponent<Text>();
    }

    void Update()
    {
        text.text = string.Empty + GameManager.GM.KnifeItHigh;
    }
}
