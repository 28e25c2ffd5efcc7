using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Resume countdown: shows TimerInt and lowers it once a second of unscaled time, down to 0.
/// </summary>
public class Timer : MonoBehaviour
{
    public int TimerInt;
    float count;
    Text text;

    void Start()
    {
        text = GetComponentInChildren<Text>();
    }

    void Update()
    {
        if (TimerInt > 0)
        {
            count += Time.unscaledDeltaTime;
            if (count >= 1)
            {
                count -= 1;
                TimerInt--;
            }
        }
        text.text = string.Empty + TimerInt;
    }
}
