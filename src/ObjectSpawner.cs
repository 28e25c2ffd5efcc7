using UnityEngine;

/// <summary>
/// While the round runs, places a random prefab of Objects at this position every Delay seconds,
/// as a child; ResetObjects removes the ones still there.
/// </summary>
public class ObjectSpawner : MonoBehaviour
{
    public GameObject[] Objects;
    public float Delay = 2f;
    float timer;
    int rand;

    void Update()
    {
        if (MainMenuManager.instance.GameWorking)
        {
            timer += Time.deltaTime;
            if (timer >= Delay)
            {
                timer = 0;
                rand = Random.Range(0, Objects.Length);
                Instantiate(Objects[rand], transform.position, Objects[rand].transform.rotation, this.transform);
            }
        }
    }

    public void ResetObjects()
    {
        foreach (Transform child in this.transform)
        {
            Destroy(child.gameObject);
        }
    }
}
