/*
 * Controls one target wheel in the knife mode. It slides into place while spinning, then loops
 * through a forward spin, a short stop and a backward spin, with the spin speed set once from the
 * score. Knives tagged "Axe" that hit it are frozen and parented to it, and the eighth hit
 * destroys it. Destruction awards a point and a coin, releases and blasts the wheel's pieces, and
 * feeds KnifePlayer's Counter and Fill. Because the wheel is spawned as WheelSpawner's child,
 * destroying it lets the spawner place the next one.
 */
using UnityEngine;
using UnityEngine.UI;

public class Wheel : MonoBehaviour
{
    private bool Moving;
    private bool Rotating;
    private bool Forward;
    private bool Stop;
    private bool Backwards;
    /// <summary>
    /// Local position the wheel slides to; arrival is judged on z alone.
    /// </summary>
    public Vector3 FinalPoint;
    float rotationZ;
    /// <summary>
    /// Phase lengths in seconds: forward and backward spins draw from delayForward, and stops draw
    /// from delayStop.
    /// </summary>
    float[] delayForward;
    float[] delayStop;
    /// <summary>
    /// timer is the length of the current phase, and delay is the scaled time spent in it so far.
    /// </summary>
    float timer;
    float delay;
    private float Speed;
    int rand;
    /// <summary>
    /// Knives stuck in this wheel; the eighth one destroys it.
    /// </summary>
    int hits;
    public float BlastRadius;
    public float ExplosionFroce;
    public LayerMask explosionLayer;
    private Collider[] hitColliders;
    public Image KnivesUI;
    public Sprite[] KnivesImages;
    public GameObject DestroyedWheel;

    void Start()
    {
        Moving = true;
        Forward = true;
        Stop = false;
        Backwards = false;
        Rotating = false;
        delayForward = new float[] { 3, 4f, 5, 2, 6 };
        delayStop = new float[] { 0.5f, 0.25f };
        // Integer Random.Range excludes its upper bound, so rand is always a valid index.
        rand = Random.Range(0, delayForward.Length);
        timer = delayForward[rand];
        hits = 0;
        delay = 0;
        // Speed rises by 0.1 for each 5 points of score, from 1 below 5 up to 2 at 50 or more. For
        // example, a score of 23 gives 1.4.
        if (GameManager.GM.KnifeScore < 5)
        {
            Speed = 1;
        }
        else if (GameManager.GM.KnifeScore >= 5 && GameManager.GM.KnifeScore < 10)
        {
            Speed = 1.1f;
        }
        else if (GameManager.GM.KnifeScore >= 10 && GameManager.GM.KnifeScore < 15)
        {
            Speed = 1.2f;
        }
        else if (GameManager.GM.KnifeScore >= 15 && GameManager.GM.KnifeScore < 20)
        {
            Speed = 1.3f;
        }
        else if (GameManager.GM.KnifeScore >= 20 && GameManager.GM.KnifeScore < 25)
        {
            Speed = 1.4f;
        }
        else if (GameManager.GM.KnifeScore >= 25 && GameManager.GM.KnifeScore < 30)
        {
            Speed = 1.5f;
        }
        else if (GameManager.GM.KnifeScore >= 30 && GameManager.GM.KnifeScore < 35)
        {
            Speed = 1.6f;
        }
        else if (GameManager.GM.KnifeScore >= 35 && GameManager.GM.KnifeScore < 40)
        {
            Speed = 1.7f;
        }
        else if (GameManager.GM.KnifeScore >= 40 && GameManager.GM.KnifeScore < 45)
        {
            Speed = 1.8f;
        }
        else if (GameManager.GM.KnifeScore >= 45 && GameManager.GM.KnifeScore < 50)
        {
            Speed = 1.9f;
        }
        else if (GameManager.GM.KnifeScore >= 50)
        {
            Speed = 2;
        }

    }

    void Update()
    {
        if(MainMenuManager.instance.GameWorking)
        {
            // The Image is looked up by the name "Knives" every frame, so an object with that name
            // and component must be in the scene.
            KnivesUI = GameObject.Find("Knives").GetComponent<Image>();

            if (Moving)
            {
                // The approach is counted per frame, not per second: 0.01 units and 2 degrees each
                // frame, so the entry speed follows the frame rate.
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, FinalPoint, 0.01f);
                transform.rotation = Quaternion.Euler(0, -90, rotationZ);
                rotationZ += 2;
            }

            if (Rotating)
            {
                if (Forward)
                {
                    transform.localPosition = FinalPoint;
                    transform.rotation = Quaternion.Euler(0, -90, rotationZ);
                    // Spin per frame is 2 × Speed, scaled by timeScale; Speed 1.4 gives 2.8
                    // degrees per frame at normal time.
                    rotationZ += 2 * Speed * Time.timeScale;
                    delay += Time.deltaTime;
                    // A forward phase hands over to a stop of 0.5 or 0.25 seconds.
                    if (delay > timer)
                    {
                        Stop = true;
                        Forward = false;
                        Backwards = false;
                        rand = Random.Range(0, delayStop.Length);
                        timer = delayStop[rand];
                        delay = 0;
                    }
                }
                else if (Stop)
                {
                    transform.localPosition = FinalPoint;
                    transform.rotation = Quaternion.Euler(0, -90, rotationZ);
                    // The angle is held while delay counts toward the end of the stop.
                    delay += Time.deltaTime;
                    if (delay > timer)
                    {
                        Stop = false;
                        Forward = false;
                        Backwards = true;
                        rand = Random.Range(0, delayForward.Length);
                        timer = delayForward[rand];
                        delay = 0;
                    }
                }
                else if (Backwards)
                {
                    transform.localPosition = FinalPoint;
                    transform.rotation = Quaternion.Euler(0, -90, rotationZ);
                    rotationZ -= 2 * Speed * Time.timeScale;
                    delay += Time.deltaTime;
                    // delayForward[rand] equals timer here, since both were set when this phase
                    // began.
                    if (delay > delayForward[rand])
                    {
                        Stop = false;
                        Forward = true;
                        Backwards = false;
                        rand = Random.Range(0, delayForward.Length);
                        timer = delayForward[rand];
                        delay = 0;
                    }
                }
            }

            // MoveTowards lands exactly on its target, so this exact float comparison does come
            // true. Only z is compared, and once it matches, the Rotating branches snap the wheel
            // to FinalPoint.
            if (transform.localPosition.z == FinalPoint.z)
            {
                Moving = false;
                Rotating = true;
            }

            // Destroy takes effect at the end of the frame, so the sprite line below still runs
            // with hits at 8.
            if (hits == 8)
            {
                DestroyWheel();
            }

            // The sprite shows knives left: index 8 at zero hits down to 0 at eight, so
            // KnivesImages needs at least 9 sprites.
            KnivesUI.sprite = KnivesImages[8 - hits];
        }
    }

    private void DestroyWheel()
    {
        // Each wheel adds one to the score, to the saved coins, to this round's coin count and to
        // the on-screen coin counter.
        GameManager.GM.KnifeScore++;
        GameManager.GM.Coins++;
        MainMenuManager.instance.CoinsEarn++;
        KnifePlayer.player.coins.Coins++;
        SoundManager.instance.PlayCutSound();
        // Children visited here are unparented, retagged "Destroyed" and freed to fall; each of
        // them must carry a Rigidbody.
        foreach(Transform child in this.transform)
        {
            child.parent = null;
            child.gameObject.tag = "Destroyed";
            child.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        }
        // The broken-wheel prefab always appears at this fixed world point and rotation, wherever
        // this wheel stands.
        Instantiate(DestroyedWheel, new Vector3(6.744373f, 0.073f, -2.6f), Quaternion.Euler(0, -90, 0));
        Explosion(transform.position);
        // Counter and Fill drive KnifePlayer's feedback text and bonus bar.
        KnifePlayer.player.Counter++;
        KnifePlayer.player.Fill += 0.1f;
        // Removing this child empties WheelSpawner, which spawns the next wheel.
        Destroy(gameObject);
    }

    private void OnCollisionEnter(Collision collision)
    {
        // A hit knife is parented so it turns with the wheel and is frozen in place. It is
        // retagged "Stuck", so it no longer matches "Axe" and cannot count as a second hit.
        if (collision.gameObject.tag == "Axe")
        {
            hits++;
            collision.gameObject.transform.parent = transform;
            collision.gameObject.tag = "Stuck";
            collision.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            SoundManager.instance.PlayTableSound();
        }
    }

    private void Explosion(Vector3 explosionPoint)
    {
        // Only colliders on explosionLayer within BlastRadius of the point are affected.
        hitColliders = Physics.OverlapSphere(explosionPoint, BlastRadius, explosionLayer);
        foreach(var hitCollider in hitColliders)
        {
            if (hitCollider.GetComponent<Rigidbody>() != null)
            {
                hitCollider.GetComponent<Rigidbody>().isKinematic = false;
                // ForceMode.Impulse applies the push once as an instant change in velocity that
                // depends on mass, and the 0.25 upwards modifier lifts objects a little as they
                // fly.
                hitCollider.GetComponent<Rigidbody>().AddExplosionForce(ExplosionFroce, explosionPoint, BlastRadius,0.25f, ForceMode.Impulse);
            }
        }
    }
}
