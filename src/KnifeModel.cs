using UnityEngine;

public class KnifeModel : MonoBehaviour
{
    public GameObject[] Knives;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Shows only the knife models marked equipped. Knives must be at least as long as
        // KnifeWeaponUsed.
        for (int i = 0; i < GameManager.GM.KnifeWeaponUsed.Length; i++)
        {
            if(GameManager.GM.KnifeWeaponUsed[i])
            {
                Knives[i].SetActive(true);
            }

            else
            {
                Knives[i].SetActive(false);
            }
        }
    }
}
