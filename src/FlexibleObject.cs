using UnityEngine;

/// <summary>
/// Picks one of eight preset local positions and scales from the main camera's width-to-height
/// aspect once, in Start. The thresholds rise from 0.47 to 0.75 and the first one the aspect does
/// not exceed wins. For example, 1080x1920 gives 0.5625, which passes 0.47 and 0.50 and lands on
/// index 2. An aspect above 0.75 matches nothing, so the object keeps its scene values.
/// </summary>
public class FlexibleObject : MonoBehaviour
{
    [SerializeField]
    Vector3[] position;

    [SerializeField]
    Vector3[] scale;

    RectTransform rect;
    // Start is called before the first frame update
    void Start()
    {
        rect = gameObject.GetComponent<RectTransform>();


        // The else-if order matters: each band is bounded only by the previous test, so reordering
        // the checks would change which preset wins.
        if (Camera.main.aspect <= 0.47)
        {
            transform.localPosition = position[0];
            transform.localScale = scale[0];
            print("X");
        }

        else if (Camera.main.aspect <= 0.50)
        {
            transform.localPosition = position[1];
            transform.localScale = scale[1];
            print("18:9");
        }

        else if (Camera.main.aspect <= 0.57)
        {
            transform.localPosition = position[2];
            transform.localScale = scale[2];
            print("16:9");
        }

        else if (Camera.main.aspect <= 0.59)
        {
            transform.localPosition = position[3];
            transform.localScale = scale[3];
            print("17:10");
        }

        else if (Camera.main.aspect <= 0.60)
        {
            transform.localPosition = position[4];
            transform.localScale = scale[4];
            print("5:3");
        }

        else if (Camera.main.aspect <= 0.63)
        {
            transform.localPosition = position[5];
            transform.localScale = scale[5];
            print("16:10");
        }

        else if (Camera.main.aspect <= 0.67)
        {
            transform.localPosition = position[6];
            transform.localScale = scale[6];
            print("3:2");
        }

        else if (Camera.main.aspect <= 0.75)
        {
            transform.localPosition = position[7];
            transform.localScale = scale[7];
            print("4:3");
        }
    }
}
