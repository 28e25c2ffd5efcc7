/*
 * Shows the saved best knife score as "BEST: n", rewriting the Text on this object every frame
 * from GameManager.GM.KnifeItHigh.
 */
using UnityEngine;
using UnityEngine.UI;

public class KnifeHighScore : MonoBehaviour
{
    private Text text;
    
    void Start()
    {
        text = gameObject.GetComponent<Text>();
    }

    void Update()
    {
        text.text = "BEST: " + GameManager.GM.KnifeItHigh;
    }
}
