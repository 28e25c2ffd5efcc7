using UnityEngine;

/// <summary>
/// Shakes the camera around its resting place for the time given to SetTimer, then puts it back.
/// </summary>
public class CameraVibration : MonoBehaviour
{
    public float Amount = 0.1f;
    float timer;
    Vector3 restPosition;

    void Start()
    {
        restPosition = transform.localPosition;
    }

    public void SetTimer(float time)
    {
        timer = time;
    }

    void Update()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
            transform.localPosition = restPosition + new Vector3(Random.Range(-Amount, Amount), Random.Range(-Amount, Amount), 0);
            if (timer <= 0)
            {
                transform.localPosition = restPosition;
            }
        }
    }
}
