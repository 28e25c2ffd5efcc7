/*
 * Resets one RectTransform's offsets from the main camera's aspect once, at start. Each Vector4
 * holds offsetMin in x and y and offsetMax in z and w. Eight bands run up to 0.47, 0.50, 0.57,
 * 0.59, 0.60, 0.63, 0.67 and 0.75, checked in order, and the first that holds is applied. For
 * example, aspect 0.6 fails up to 0.59 and takes index 4. Wider screens keep their editor offsets.
 */
using UnityEngine;

public class FlexibleUI : MonoBehaviour
{
    [SerializeField]
    Vector4[] position;

    RectTransform rect;
    // Start is called before the first frame update
    void Start()
    {
        // Turns full-screen off on every Start, before the layout is chosen.
        Screen.fullScreen = false;
        rect = gameObject.GetComponent<RectTransform>();

        

        if (Camera.main.aspect <= 0.47)
        {
            rect.offsetMin = new Vector2(position[0].x, position[0].y);
            rect.offsetMax = new Vector2(position[0].z, position[0].w);
            print("X");
        }

        else if (Camera.main.aspect <= 0.50)
        {
            rect.offsetMin = new Vector2(position[1].x, position[1].y);
            rect.offsetMax = new Vector2(position[1].z, position[1].w);
            print("18:9");
        }

        else if (Camera.main.aspect <= 0.57)
        {
            rect.offsetMin = new Vector2(position[2].x, position[2].y);
            rect.offsetMax = new Vector2(position[2].z, position[2].w);
            print("16:9");
        }

        else if (Camera.main.aspect <= 0.59)
        {
            rect.offsetMin = new Vector2(position[3].x, position[3].y);
            rect.offsetMax = new Vector2(position[3].z, position[3].w);
            print("17:10");
        }

        else if (Camera.main.aspect <= 0.60)
        {
            rect.offsetMin = new Vector2(position[4].x, position[4].y);
            rect.offsetMax = new Vector2(position[4].z, position[4].w);
            print("5:3");
        }

        else if (Camera.main.aspect <= 0.63)
        {
            rect.offsetMin = new Vector2(position[5].x, position[5].y);
            rect.offsetMax = new Vector2(position[5].z, position[5].w);
            print("16:10");
        }

        else if (Camera.main.aspect <= 0.67)
        {
            rect.offsetMin = new Vector2(position[6].x, position[6].y);
            rect.offsetMax = new Vector2(position[6].z, position[6].w);
            print("3:2");

        }

        else if (Camera.main.aspect <= 0.75)
        {
            rect.offsetMin = new Vector2(position[7].x, position[7].y);
            rect.offsetMax = new Vector2(position[7].z, position[7].w);
            print("4:3");
        }
    }
}
