using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the extra-life button unpressable while GameManager.GM.ExtraLife is set and pressable
/// otherwise, checking every frame.
/// </summary>
public class LifeButtonCheck : MonoBehaviour
{
    Button life;
    
    void Start()
    {
        life = GetComponent<Button>();
    }
    
    void Update()
    {
        if (GameManager.GM.ExtraLife)
        {
                life.interactable = false;
        }

        else if (!GameManager.GM.ExtraLife)
        {
                life.interactable = true;
        }
    }
}
