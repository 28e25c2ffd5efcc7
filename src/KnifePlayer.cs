/*
 * Turns taps and swipes on the lower three quarters of the screen into knife throws, and keeps the
 * round's HUD in step with shared state every frame. A throw spawns the selected knife model as a
 * child of this object, so another throw can happen only once that child is gone.
 * Wheel.DestroyWheel raises Counter and Fill, which drive the feedback text and the green bonus
 * bar here. Lives are held in MainMenuManager.instance.AdditionalChance; when they drop below
 * zero, this code asks MainMenuManager for a second chance or a game over. Nothing in Update runs
 * unless MainMenuManager reports GameWorking.
 */
using UnityEngine;
using UnityEngine.UI;

public class KnifePlayer : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start; Wheel reaches Counter, Fill and coins through this static reference.
    /// </summary>
    public static KnifePlayer player;
    public GameObject Knife;
    /// <summary>
    /// Screen point where the current touch began; it is compared with the end point to tell a tap
    /// from a swipe.
    /// </summary>
    private Vector2 touchOrigin = Vector2.zero;
    /// <summary>
    /// Wheels destroyed since the last feedback message; it goes back to 0 on reaching 5.
    /// </summary>
    public int Counter;
    public GameObject heart;
    public GameObject Timebar;
    public GameObject X1, X2, X3;
    public FeedbackText feedback;
    /// <summary>
    /// Target for the bonus bar, raised by 0.1 for each destroyed wheel; the bar eases toward it,
    /// and at 1 a reward is given and Fill returns to 0.
    /// </summary>
    public float Fill;
    public Image fillerImage, fillerTime;
    /// <summary>
    /// True while the yellow bar drains after a reward; changes to Fill are not shown on the bar
    /// during that time.
    /// </summary>
    private bool Bonus;
    /// <summary>
    /// The second-chance offer can be used once per player instance; it is cleared once offered.
    /// </summary>
    public bool SecondChance = true;
    bool Coin;
    public CoinsEarned coins;
    public GameObject[] KnifeModels;

    void Start()
    {
        player = this;

        heart.SetActive(false);
        Fill = 0;
        fillerImage.fillAmount = 0;
        SecondChance = true;

        // The last index whose KnifeWeaponUsed flag is true wins. If no flag is set, Knife keeps
        // its Inspector value. KnifeWeaponUsed needs at least as many entries as KnifeModels.
        for (int i = 0; i < KnifeModels.Length; i++)
        {
            if (GameManager.GM.KnifeWeaponUsed[i])
            {
                Knife = KnifeModels[i];
            }
        }
    }

    void Update()
    {
        if (MainMenuManager.instance.GameWorking)
        {
            if (Input.touchCount > 0)
            {
                // Screen y counts up from the bottom, so touches in the top quarter are ignored.
                // This test applies to every phase, so a gesture that ends in the top quarter is
                // never read at its end and throws nothing. Only the first touch is used.
                if (Input.GetTouch(0).position.y < Screen.height * 0.75)
                {
                    Touch myTouch = Input.touches[0];

                    if (myTouch.phase == TouchPhase.Began)
                    {
                        touchOrigin = myTouch.position;
                    }

                    if (myTouch.phase == TouchPhase.Ended)
                    {
                        Vector2 touchEnd = myTouch.position;

                        // These are pixel offsets from start to end; their signs give the swipe
                        // direction.
                        float x = touchEnd.x - touchOrigin.x;
                        float y = touchEnd.y - touchOrigin.y;

                        // A tap keeps both offsets within 5% of the screen height, and the
                        // horizontal offset is measured against height too. For example, on a
                        // 1920-pixel-high screen, up to 96 pixels of drift still counts as a tap.
                        if (Mathf.Abs(y) <= 0.05f * Screen.height && Mathf.Abs(x) <= 0.05f * Screen.height)
                        {
                            if (Time.timeScale > 0)
                            {
                                // The childCount test lets only one knife exist at a time, and the
                                // timeScale test blocks throws while the game is paused or frozen.
                                if (this.transform.childCount == 0)
                                {
                                    GameObject knifeInstance = Instantiate(Knife, transform.position, Knife.transform.rotation, this.transform);
                                    knifeInstance.GetComponentInChildren<Rigidbody>().constraints = RigidbodyConstraints.None;
                                    // Physics.gravity is global, so this sets gravity for every
                                    // rigidbody in the scene, not just the knife.
                                    Physics.gravity = new Vector3(0, -50.0F, 0);
                                }
                            }
                        }
                        // A vertical swipe needs dy to dominate and to exceed 10% of the height,
                        // so exactly one of the inner 5% sign tests passes. A gesture with dy =
                        // 0.08h and dx = 0.02h is neither a tap nor a swipe, so it throws nothing.
                        // Every direction spawns the same knife in the same way.
                        if (Mathf.Abs(y) > Mathf.Abs(x) && Mathf.Abs(y) > 0.1f * Screen.height)
                        {
                            if (y >= 0.05f * Screen.height)
                            {
                                if (this.transform.childCount==0 && Time.timeScale > 0)
                                {
                                    GameObject knifeInstanceUp = Instantiate(Knife, transform.position, Knife.transform.rotation, this.transform);
                                    knifeInstanceUp.GetComponentInChildren<Rigidbody>().constraints = RigidbodyConstraints.None;
                                    Physics.gravity = new Vector3(0, -50.0F, 0);
                                }
                            }
                            else if (y <= -0.05f * Screen.height)
                            {
                                if (this.transform.childCount == 0 && Time.timeScale > 0)
                                {
                                    GameObject knifeInstanceDown = Instantiate(Knife, transform.position, Knife.transform.rotation, this.transform);
                                    knifeInstanceDown.GetComponentInChildren<Rigidbody>().constraints = RigidbodyConstraints.None;
                                    Physics.gravity = new Vector3(0, -50.0F, 0);
                                }
                            }
                        }
                        else if (Mathf.Abs(x) > Mathf.Abs(y) && Mathf.Abs(x) > 0.05f * Screen.height)
                        {
                            // A horizontal swipe only needs dx above 5% of the height, so exactly
                            // one of these two sign tests passes.
                            if (x >= 0.05f * Screen.height)
                            {
                                if (this.transform.childCount == 0 && Time.timeScale > 0)
                                {
                                    GameObject knifeInstanceRight = Instantiate(Knife, transform.position, Knife.transform.rotation, this.transform);
                                    knifeInstanceRight.GetComponentInChildren<Rigidbody>().constraints = RigidbodyConstraints.None;
                                    Physics.gravity = new Vector3(0, -50.0F, 0);
                                }
                            }
                            if (x <= -0.05f * Screen.height)
                            {
                                if (this.transform.childCount == 0 && Time.timeScale > 0)
                                {
                                    GameObject knifeInstanceLeft = Instantiate(Knife, transform.position, Knife.transform.rotation, this.transform);
                                    knifeInstanceLeft.GetComponentInChildren<Rigidbody>().constraints = RigidbodyConstraints.None;
                                    Physics.gravity = new Vector3(0, -50.0F, 0);
                                }
                            }
                        }
                    }
                }
            }

            if (!Bonus)
            {
                // Lerp by 0.01 moves the bar 1% of the remaining gap each frame, so it trails
                // Fill: after a 0.1 rise, it covers about 63% of that gap in 100 frames.
                fillerImage.fillAmount = Mathf.Lerp(fillerImage.fillAmount, Fill, 0.01f);
                fillerImage.color = Color.green;
                Coin = false;
                // Fill reaches 1 after about ten wheels. The reward depends on lives: at 0, one
                // life is added; at 1, only the sound plays and Coin is set; at 2 or more, the bar
                // just enters the bonus phase.
                if (Fill >= 1)
                {
                    if (MainMenuManager.instance.AdditionalChance == 0)
                    {
                        MainMenuManager.instance.AdditionalChance++;
                        SoundManager.instance.PlayLifeSound();
                        Coin = false;
                    }
                    // A life just granted from 0 does not also set Coin.
                    else if (MainMenuManager.instance.AdditionalChance == 1)
                    {
                        SoundManager.instance.PlayLifeSound();
                        Coin = true;
                    }
                    Bonus = true;
                    Fill = 0;
                }
            }
            else if (Bonus)
            {
                // Each frame keeps 99.9% of the bar, so from 0.5 it takes about 916 frames to fall
                // below 0.2 and end the bonus phase. Progress earned meanwhile builds up in Fill
                // and shows once the green phase resumes.
                fillerImage.fillAmount = Mathf.Lerp(fillerImage.fillAmount, 0, 0.001f);
                fillerImage.color = Color.yellow;
                if (fillerImage.fillAmount < 0.2)
                {
                    Bonus = false;
                }
            }

            if (GameManager.GM.Timer > 0)
            {
                Timebar.SetActive(true);
                // GameManager.GM.Timer is drawn against a full scale of 10; at zero or below, the
                // bar is hidden.
                fillerTime.fillAmount = GameManager.GM.Timer / 10;
            }
            else if (GameManager.GM.Timer <= 0)
            {
                Timebar.SetActive(false);
            }

            // Below zero means a life was lost with none spare. Both MainMenuManager calls clear
            // GameWorking, so this whole block stops running after one call.
            if (MainMenuManager.instance.AdditionalChance < 0 && MainMenuManager.instance.GameWorking)
            {
                if (SecondChance)
                {
                    // The offer needs a score of at least 5 and the unused flag. Lives go back to
                    // 0 so that this check does not fire again once play resumes after a revive.
                    if (GameManager.GM.KnifeScore >= 5)
                    {
                        MainMenuManager.instance.SecondChance();
                        SecondChance = false;
                        MainMenuManager.instance.AdditionalChance = 0;
                    }
                    else
                    {
                        MainMenuManager.instance.GameOver();
                    }
                }
                else if (!SecondChance)
                {
                    MainMenuManager.instance.GameOver();
                }
            }

            // Counts 1 to 3 show one matching X icon with the heart. Above 3, the heart shows and
            // the X icons keep their last state.
            if (MainMenuManager.instance.AdditionalChance > 0)
            {
                heart.SetActive(true);
            }
            else
            {
                heart.SetActive(false);
                X1.SetActive(false);
                X2.SetActive(false);
                X3.SetActive(false);
            }
            if (MainMenuManager.instance.AdditionalChance == 1)
            {
                X1.SetActive(true);
                X2.SetActive(false);
                X3.SetActive(false);
            }
            if (MainMenuManager.instance.AdditionalChance == 2)
            {
                X1.SetActive(false);
                X2.SetActive(true);
                X3.SetActive(false);
            }
            if (MainMenuManager.instance.AdditionalChance == 3)
            {
                X1.SetActive(false);
                X2.SetActive(false);
                X3.SetActive(true);
            }

            // Counter rises once per destroyed wheel, so praise appears every fifth wheel.
            if (Counter>=5)
            {
                feedback.RandomGoodText();
                Counter = 0;
            }
        }
    }

    /// <summary>
    /// Picks KnifeModels[index] for later throws; a knife already thrown keeps its model. An index
    /// outside the array, including a negative one, matches nothing and leaves Knife unchanged.
    /// </summary>
    public void ChangeKnifeWeapon(int index)
    {
        for (int i = 0; i < KnifeModels.Length; i++)
        {
            if (i == index)
            {
                Knife = KnifeModels[i];
            }
        }
    }
}
