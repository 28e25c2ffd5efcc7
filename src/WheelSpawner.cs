/*
 * Keeps one wheel in play during the knife mode. Whenever it has no children while GameWorking is
 * set, it instantiates a random prefab, as its own child, from one of five pools chosen by the
 * current knife score. That child blocks further spawns until Wheel.DestroyWheel removes it.
 */
using UnityEngine;

public class WheelSpawner : MonoBehaviour
{
    public GameObject[] Wheel1Prefab;
    public GameObject[] Wheel2Prefab;
    public GameObject[] Wheel3Prefab;
    public GameObject[] Wheel4Prefab;
    public GameObject[] Wheel5Prefab;
    int rand;
    
    void Start()
    {
    }

    void Update()
    {
        if (MainMenuManager.instance.GameWorking)
        {
            // Each pool must hold at least one prefab: Random.Range(0, 0) returns 0, and indexing
            // an empty array throws.
            if (transform.childCount == 0)
            {
                // Pools change every 5 points, so a score of 12 picks from Wheel3Prefab, and 20 or
                // more stays on Wheel5Prefab while Wheel's own speed keeps rising up to 50.
                if (GameManager.GM.KnifeScore < 5)
                {
                    rand = Random.Range(0, Wheel1Prefab.Length);
                    Instantiate(Wheel1Prefab[rand], gameObject.transform.position, Wheel1Prefab[rand].transform.rotation, this.transform);
                }
                else if (GameManager.GM.KnifeScore >= 5 && GameManager.GM.KnifeScore < 10)
                {
                    rand = Random.Range(0, Wheel2Prefab.Length);
                    Instantiate(Wheel2Prefab[rand], gameObject.transform.position, Wheel2Prefab[rand].transform.rotation, this.transform);
                }
                else if (GameManager.GM.KnifeScore >= 10 && GameManager.GM.KnifeScore < 15)
                {
                    rand = Random.Range(0, Wheel3Prefab.Length);
                    Instantiate(Wheel3Prefab[rand], gameObject.transform.position, Wheel3Prefab[rand].transform.rotation, this.transform);
                }
                else if (GameManager.GM.KnifeScore >= 15 && GameManager.GM.KnifeScore < 20)
                {
                    rand = Random.Range(0, Wheel4Prefab.Length);
                    Instantiate(Wheel4Prefab[rand], gameObject.transform.position, Wheel4Prefab[rand].transform.rotation, this.transform);
                }
                else if (GameManager.GM.KnifeScore >= 20)
                {
                    rand = Random.Range(0, Wheel5Prefab.Length);
                    Instantiate(Wheel5Prefab[rand], gameObject.transform.position, Wheel5Prefab[rand].transform.rotation, this.transform);
                }
            }
        }
    }
}
