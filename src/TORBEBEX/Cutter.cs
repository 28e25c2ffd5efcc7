/*
 * Knife controller for a slicing game: a tap or swipe sends the knife down, FixedUpdate drives it
 * toward FinalPos, and any contact flips it back up to initialPos. OnCollisionEnter slices tagged
 * targets with MeshCut.Cut, turns the halves into Destroyed debris, pays coins and score, and
 * feeds a bonus bar that Update animates. Lives live in MainMenuManager.instance.AdditionalChance
 * and scores in GameManager.GM; the knife reads and changes both. A table contact while moving
 * down schedules GameOver, which costs a life or ends the run unless a cut set Hit within the last
 * 0.25 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TORBEBEX {
    public class Cutter : MonoBehaviour {
        Material capMaterial;
        /// <summary>
        /// Up, Down and Stopped form the motion state: Down strikes toward FinalPos, Up returns to
        /// initialPos, and Stopped freezes the return once it arrives.
        /// </summary>
        public Vector3 initialPos, FinalPos, initialRotation, finalRotation;
        public bool Up, Down, Stopped;
        /// <summary>
        /// Seconds since Hit was set; Update clears Hit once this passes 0.25.
        /// </summary>
        public float timer;

        /// <summary>
        /// Radius and impulse used by Explosion to push bodies on explosionLayer away from a cut
        /// point.
        /// </summary>
        public float BlastRadius, ExplosionFroce;
        public LayerMask explosionLayer;
        Collider[] hitColliders;



        /// <summary>
        /// Set by each completed cut and cleared 0.25 s later; while set, GameOver applies no
        /// penalty, so a table contact right after a cut is forgiven.
        /// </summary>
        public bool Hit;

        public GameObject particles;
        public MainMenuManager menu;

        private Vector2 touchOrigin = Vector2.zero;
        /// <summary>
        /// One-time rescue: the first loss with at least five chops calls
        /// MainMenuManager.SecondChance instead of GameOver, then this is cleared.
        /// </summary>
        public bool SecondChance = true;

        Rigidbody body;

        /// <summary>
        /// Cuts since the last praise message; every fifth cut shows RandomGoodText and resets it.
        /// </summary>
        public int Counter;

        public GameObject heart, Timebar, X1, X2, X3;

        public FeedbackText feedback;

        /// <summary>
        /// Target level of the bonus bar, 0 to 1; each cut outside a bonus adds 0.05, so 20 cuts
        /// fill it.
        /// </summary>
        float Fill;
        public Image fillerImage, fillerTime;
        /// <summary>
        /// Bonus marks the draining phase of the bar; Coin makes every cut pay 3 coins instead of 1
        /// while a bonus lasts.
        /// </summary>
        bool Bonus, Coin;
        public CoinsEarned coins;

        public GameObject[] KnifeModels;

        void Start() {

            body = GetComponent<Rigidbody>();
            heart.SetActive(false);


            Fill = 0;
            fillerImage.fillAmount = 0;

            SecondChance = true;


            // Enables every model whose CutWeaponUsed flag is set; CutWeaponUsed needs at least as
            // many entries as KnifeModels.
            for (int i = 0; i < KnifeModels.Length; i++) {
                if (GameManager.GM.CutWeaponUsed[i]) {
                    KnifeModels[i].SetActive(true);
                } else {
                    KnifeModels[i].SetActive(false);
                }
            }
        }


        private void FixedUpdate() {
            // Return stroke: 0.05 units per physics step, with rotation closing half the remaining
            // gap to initialRotation each step.
            if (Up) {

                if (!Stopped) {

                    transform.position = Vector3.MoveTowards(transform.position, initialPos, 0.05f);
                    transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(initialRotation.x, initialRotation.y, initialRotation.z), 0.5f);

                }

                // Clearing Down here keeps the strike branch below from pulling against the return
                // in the same step.
                Down = false;
                // Once the knife reaches height 2.146 it is frozen and snapped exactly to
                // initialPos on every later step until a new strike clears Stopped.
                if (transform.position.y >= 2.146f) {

                    Stopped = true;
                }

                if (Stopped) {
                    transform.position = initialPos;
                }
            }



            // The strike moves 0.75 units per step and has no stopping point; it ends only when a
            // collision switches the knife to Up.
            if (Down) {
                if (!Stopped) {

                    transform.position = Vector3.MoveTowards(transform.position, FinalPos, 0.75f);
                    transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(finalRotation.x, finalRotation.y, finalRotation.z), 0.5f);
                }
            }
        }


        void Update() {



            //fill image----------------------------------------------------------------------
            if (!Bonus) {
                // The shown bar eases 1% of the gap toward Fill each frame, so it trails the real
                // progress.
                fillerImage.fillAmount = Mathf.Lerp(fillerImage.fillAmount, Fill, .01f);
                fillerImage.color = Color.green;

                Coin = false;

                if (Fill >= 1) {
                    // With no spare life, a full bar grants one and plays the life sound; with
                    // exactly one life it enables triple coins instead; with two or more neither
                    // happens, but the bonus still starts.
                    if (MainMenuManager.instance.AdditionalChance == 0) {
                        MainMenuManager.instance.AdditionalChance++;
                        SoundManager.instance.PlayLifeSound();
                        Coin = false;
                    }
                    // Only a life held before the bar filled sets Coin, and it stays true through
                    // the whole bonus.
                    else if (MainMenuManager.instance.AdditionalChance == 1) {
                        SoundManager.instance.PlayLifeSound();
                        Coin = true;
                    }

                    // Fill restarts at zero, and cuts made during the bonus do not add to it.
                    Bonus = true;
                    Fill = 0;
                }
                //bonus-------------------------------------


            } else if (Bonus) {

                // Drains 0.1% of the remaining amount per frame; from a full bar it needs about
                // 1609 frames to drop below 0.2 (roughly 27 s at 60 fps), when the bonus ends.
                fillerImage.fillAmount = Mathf.Lerp(fillerImage.fillAmount, 0, .001f);
                fillerImage.color = Color.yellow;

                if (fillerImage.fillAmount < 0.2) {
                    Bonus = false;

                }
            }


            if (GameManager.GM.Timer > 0) {
                Timebar.SetActive(true);
                // The game timer maps to the bar over ten units: a timer of 5 shows half full.
                fillerTime.fillAmount = GameManager.GM.Timer / 10f;
            } else if (GameManager.GM.Timer <= 0) {
                Timebar.SetActive(false);

            }


            // Checked every frame: once lives go negative while the game runs, the second chance
            // is used if still available with at least five chops, resetting lives to 0; otherwise
            // the run ends.
            if (MainMenuManager.instance.AdditionalChance < 0 && menu.GameWorking) {

                if (SecondChance) {

                    if (GameManager.GM.ChopScore >= 5) {
                        MainMenuManager.instance.SecondChance();
                        SecondChance = false;
                        MainMenuManager.instance.AdditionalChance = 0;
                    } else {
                        MainMenuManager.instance.GameOver();
                    }

                } else if (!SecondChance) {
                    MainMenuManager.instance.GameOver();
                }

            }



            if (Hit) {

                timer = timer + Time.deltaTime;
                if (timer > 0.25f) {
                    Hit = false;
                    timer = 0;
                }
            }

            //lives-------------------------------------
            if (MainMenuManager.instance.AdditionalChance > 0) {
                heart.SetActive(true);
            } else {
                heart.SetActive(false);

                X1.SetActive(false);
                X2.SetActive(false);
                X3.SetActive(false);
            }

            if (MainMenuManager.instance.AdditionalChance == 1) {
                X1.SetActive(true);
                X2.SetActive(false);
                X3.SetActive(false);
            }

            if (MainMenuManager.instance.AdditionalChance == 2) {
                X1.SetActive(false);
                X2.SetActive(true);
                X3.SetActive(false);
            }

            if (MainMenuManager.instance.AdditionalChance == 3) {
                X1.SetActive(false);
                X2.SetActive(false);
                X3.SetActive(true);
            }



            // Only the first touch counts, and only while it lies in the lower three quarters of
            // the screen, since touch y grows upward from the bottom edge.
            if (Input.touchCount > 0 && Input.GetTouch(0).position.y < Screen.height * 0.75f) {
                Touch touch = Input.touches[0];


                if (touch.phase == TouchPhase.Began) {
                    touchOrigin = touch.position;
                }



                if (touch.phase == TouchPhase.Ended) {

                    // Code that triggers when the player ends touching the screen.

                    Vector2 touchEnd = touch.position;

                    // Displacement from where the touch began; every threshold below is a fraction
                    // of screen height, so on a 1920-pixel-tall screen a tap must stay within 96
                    // pixels on both axes.
                    float x = touchEnd.x - touchOrigin.x;
                    float y = touchEnd.y - touchOrigin.y;

                    //tap

                    if (Mathf.Abs(y) <= 0.05f * Screen.height && Mathf.Abs(x) <= 0.05f * Screen.height) {
                        // Every gesture kind has the same effect, a downward strike, and only
                        // while time runs, lives are not negative and the game is running.
                        if (Time.timeScale > 0 && MainMenuManager.instance.AdditionalChance >= 0 && MainMenuManager.instance.GameWorking) {
                            Stopped = false;
                            Up = false;
                            Down = true;

                        } else {


                        }

                    }

                    //swipe
                    if (Mathf.Abs(y) > Mathf.Abs(x) && Mathf.Abs(y) > 0.1f * Screen.height) {
                        // A mostly vertical drag must exceed 10% of the height to count, so one
                        // between 5% and 10% is neither a tap nor a swipe and does nothing.
                        if (y >= 0.05f * Screen.height) {
                            if (Time.timeScale > 0 && MainMenuManager.instance.AdditionalChance >= 0 && MainMenuManager.instance.GameWorking) {
                                Stopped = false;
                                Up = false;
                                Down = true;

                            } else {


                            }
                        } else if (y <= -0.05f * Screen.height) {

                            if (Time.timeScale > 0 && MainMenuManager.instance.AdditionalChance >= 0 && MainMenuManager.instance.GameWorking) {
                                Stopped = false;
                                Up = false;
                                Down = true;

                            } else {


                            }

                        }

                    } else if (Mathf.Abs(x) > Mathf.Abs(y) && Mathf.Abs(x) > 0.05f * Screen.height) {
                        // A mostly horizontal drag needs only 5% of the height; this right-swipe
                        // test and the left-swipe test below are exclusive by the sign of x.
                        if (x >= 0.05f * Screen.height && Time.timeScale > 0 && MainMenuManager.instance.AdditionalChance >= 0 && MainMenuManager.instance.GameWorking) {
                            Stopped = false;
                            Up = false;
                            Down = true;

                        } else {


                        }

                        if (x <= -0.05f * Screen.height) {

                            if (Time.timeScale > 0 && MainMenuManager.instance.AdditionalChance >= 0 && MainMenuManager.instance.GameWorking) {
                                Stopped = false;
                                Up = false;
                                Down = true;

                            } else {


                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Shows only the model at index, hiding all others; index must be within KnifeModels.
        /// </summary>
        public void ChangeCutWeapon(int index) {

            KnifeModels[index].SetActive(true);

            for (int j = 0; j < KnifeModels.Length; j++) {

                if (j != index) {
                    KnifeModels[j].SetActive(false);
                }
            }
        }


        /// <summary>
        /// Each tagged branch needs both the contact tag and a forward raycast from the knife that
        /// hits the same tag, then cuts the hit object along the plane through the knife with
        /// normal transform.up, using the object's material for the cut face.
        /// </summary>
        void OnCollisionEnter(Collision collision) {




            if (collision.gameObject.tag == "Object") {
                capMaterial = collision.gameObject.GetComponent<MeshRenderer>().material;

                RaycastHit hit;
                if (Physics.Raycast(transform.position, transform.forward, out hit)) {
                    if (hit.transform.tag == "Object") {
                        SoundManager.instance.PlayCutSound();
                        GameObject[] PieceOfCake = MeshCut.Cut(hit.collider.gameObject, transform.position, transform.up, capMaterial);

                        bool juicy = collision.gameObject.GetComponent<Vegetable>().Juice;

                        // Continues only when the second returned piece has no Rigidbody yet; it
                        // is given one below.
                        if (!PieceOfCake[1].GetComponent<Rigidbody>()) {


                            // Retagging both pieces means neither matches these tag branches
                            // again, so later contacts and raycasts against them cause no further
                            // cuts or rewards.
                            PieceOfCake[0].tag = "Destroyed";
                            PieceOfCake[0].layer = 12;
                            PieceOfCake[1].tag = "Destroyed";
                            PieceOfCake[1].layer = 12;

                            // The first piece's box collider is replaced with a fresh one and its
                            // Vegetable component removed; Destroy takes effect at the end of the
                            // frame.
                            BoxCollider BC = PieceOfCake[0].GetComponent<BoxCollider>();
                            Destroy(BC);
                            Vegetable veg = PieceOfCake[0].GetComponent<Vegetable>();
                            Destroy(veg);

                            // Assumes the first piece carries a Rigidbody; releasing its
                            // constraints lets it tumble freely.
                            Rigidbody rb = PieceOfCake[0].GetComponent<Rigidbody>();
                            rb.constraints = RigidbodyConstraints.None;

                            PieceOfCake[0].AddComponent<BoxCollider>();
                            PieceOfCake[1].AddComponent<Rigidbody>();
                            PieceOfCake[1].AddComponent<BoxCollider>();

                            // Destroyed carries both halves away and removes them after five
                            // seconds.
                            PieceOfCake[0].AddComponent<Destroyed>();
                            PieceOfCake[1].AddComponent<Destroyed>();


                            // Coins go both to the saved total and to the on-screen counter: 1
                            // normally, 3 during a bonus started with one life held.
                            if (!Coin) {

                                GameManager.GM.Coins += 1;
                                coins.Coins += 1;

                            } else if (Coin) {

                                GameManager.GM.Coins += 3;
                                coins.Coins += 3;
                            }

                            GameManager.GM.ChopScore++;
                            Explosion(hit.transform.position);

                            Hit = true;

                            // Starts the return stroke so one strike cuts at most one target.
                            Down = false;
                            Up = true;
                            Stopped = false;

                            Counter++;

                            if (Counter >= 5) {
                                feedback.RandomGoodText();
                                Counter = 0;
                            }

                            if (!Bonus) {
                                Fill += 0.05f;
                            }

                            if (juicy) {
                                // Juice colour is sampled from pixel (100, 100) of the target's
                                // main texture, which must be a readable Texture2D for the cast
                                // and read to work.
                                Texture2D texture = (Texture2D)capMaterial.mainTexture;
                                Color myColor = texture.GetPixel(100, 100);


                                particles.transform.position = hit.transform.position;

                                ParticleSystem.EmitParams emitOverrides = new ParticleSystem.EmitParams();
                                emitOverrides.startColor = myColor;

                                particles.GetComponent<ParticleSystem>().Emit(emitOverrides, 30);

                                particles.transform.position = Vector3.zero;
                                particles.transform.position = hit.transform.position;
                            }
                        }

                    }
                }
            }


            // A table contact during a strike schedules GameOver 0.1 s later by name, so a cut
            // landing in that window, or one still inside its 0.25 s Hit window, cancels the
            // penalty.
            if (collision.gameObject.tag == "Table") {

                if (Down) {
                    Invoke("GameOver", 0.1f);
                }

                Down = false;
                Up = true;
                Stopped = false;
            }


            // The knife retracts before slicing, and this branch pays no coins or score; GameOver
            // runs before Hit is set, so this cut only shields a table contact that follows it.
            if (collision.gameObject.tag == "GameOver") {

                Down = false;
                Up = true;
                Stopped = false;

                capMaterial = collision.gameObject.GetComponent<MeshRenderer>().material;

                RaycastHit hit;
                if (Physics.Raycast(transform.position, transform.forward, out hit)) {
                    if (hit.transform.tag == "GameOver") {
                        SoundManager.instance.PlayCutSound();
                        GameObject[] PieceOfCake = MeshCut.Cut(hit.collider.gameObject, transform.position, transform.up, capMaterial);

                        if (!PieceOfCake[1].GetComponent<Rigidbody>()) {

                            PieceOfCake[0].tag = "Destroyed";
                            PieceOfCake[0].layer = 12;
                            PieceOfCake[1].tag = "Destroyed";
                            PieceOfCake[1].layer = 12;

                            BoxCollider BC = PieceOfCake[0].GetComponent<BoxCollider>();
                            Destroy(BC);
                            Vegetable veg = PieceOfCake[0].GetComponent<Vegetable>();
                            Destroy(veg);
                            PieceOfCake[0].AddComponent<BoxCollider>();
                            PieceOfCake[1].AddComponent<Rigidbody>();
                            PieceOfCake[1].AddComponent<BoxCollider>();

                            PieceOfCake[0].AddComponent<Destroyed>();
                            PieceOfCake[1].AddComponent<Destroyed>();

                            Explosion(hit.transform.position);

                            GameOver();

                            Hit = true;

                        }

                    }
                }
            }


            if (collision.gameObject.tag == "1UP") {
                capMaterial = collision.gameObject.GetComponent<MeshRenderer>().material;

                RaycastHit hit;
                if (Physics.Raycast(transform.position, transform.forward, out hit)) {
                    if (hit.transform.tag == "1UP") {
                        SoundManager.instance.PlayCutSound();
                        GameObject[] PieceOfCake = MeshCut.Cut(hit.collider.gameObject, transform.position, transform.up, capMaterial);

                        if (!PieceOfCake[1].GetComponent<Rigidbody>()) {


                            PieceOfCake[0].tag = "Destroyed";
                            PieceOfCake[0].layer = 12;
                            PieceOfCake[1].tag = "Destroyed";
                            PieceOfCake[1].layer = 12;

                            BoxCollider BC = PieceOfCake[0].GetComponent<BoxCollider>();
                            Destroy(BC);
                            Vegetable veg = PieceOfCake[0].GetComponent<Vegetable>();
                            Destroy(veg);

                            Rigidbody rb = PieceOfCake[0].GetComponent<Rigidbody>();
                            rb.constraints = RigidbodyConstraints.None;

                            PieceOfCake[0].AddComponent<BoxCollider>();
                            PieceOfCake[1].AddComponent<Rigidbody>();
                            PieceOfCake[1].AddComponent<BoxCollider>();

                            PieceOfCake[0].AddComponent<Destroyed>();
                            PieceOfCake[1].AddComponent<Destroyed>();




                            if (!Coin) {

                                GameManager.GM.Coins += 1;
                                coins.Coins += 1;

                            } else if (Coin) {

                                GameManager.GM.Coins += 3;
                                coins.Coins += 3;
                            }



                            GameManager.GM.ChopScore++;

                            // A life is added only when none is held; with one or more lives this
                            // target pays only coins, score and bar progress.
                            if (MainMenuManager.instance.AdditionalChance == 0) {
                                MainMenuManager.instance.AdditionalChance++;
                            }

                            Explosion(hit.transform.position);

                            Counter++;


                            if (Counter >= 5) {
                                feedback.RandomGoodText();
                                Counter = 0;
                            }

                            if (!Bonus) {
                                Fill += 0.05f;
                            }

                            Hit = true;

                            Down = false;
                            Up = true;
                            Stopped = false;


                            SoundManager.instance.PlayLifeSound();
                        }

                    }
                }
            }


            if (collision.gameObject.tag == "Time") {
                capMaterial = collision.gameObject.GetComponent<MeshRenderer>().material;

                RaycastHit hit;
                if (Physics.Raycast(transform.position, transform.forward, out hit)) {
                    if (hit.transform.tag == "Time") {
                        SoundManager.instance.PlayCutSound();
                        GameObject[] PieceOfCake = MeshCut.Cut(hit.collider.gameObject, transform.position, transform.up, capMaterial);

                        if (!PieceOfCake[1].GetComponent<Rigidbody>()) {


                            PieceOfCake[0].tag = "Destroyed";
                            PieceOfCake[0].layer = 12;
                            PieceOfCake[1].tag = "Destroyed";
                            PieceOfCake[1].layer = 12;

                            BoxCollider BC = PieceOfCake[0].GetComponent<BoxCollider>();
                            Destroy(BC);
                            Vegetable veg = PieceOfCake[0].GetComponent<Vegetable>();
                            Destroy(veg);

                            Rigidbody rb = PieceOfCake[0].GetComponent<Rigidbody>();
                            rb.constraints = RigidbodyConstraints.None;

                            PieceOfCake[0].AddComponent<BoxCollider>();
                            PieceOfCake[1].AddComponent<Rigidbody>();
                            PieceOfCake[1].AddComponent<BoxCollider>();

                            PieceOfCake[0].AddComponent<Destroyed>();
                            PieceOfCake[1].AddComponent<Destroyed>();


                            if (!Coin) {

                                GameManager.GM.Coins += 1;
                                coins.Coins += 1;

                            } else if (Coin) {

                                GameManager.GM.Coins += 3;
                                coins.Coins += 3;
                            }

                            GameManager.GM.ChopScore++;
                            Explosion(hit.transform.position);

                            if (!Bonus) {
                                Fill += 0.05f;
                            }
                            Hit = true;

                            Down = false;
                            Up = true;
                            Stopped = false;

                            Counter++;

                            if (Counter >= 5) {
                                feedback.RandomGoodText();
                                Counter = 0;
                            }
                            // Besides the normal rewards, this target calls GameManager.SlowDown
                            // and plays the slow sound.
                            GameManager.GM.SlowDown();

                            SoundManager.instance.PlaySlowSound();
                        }

                    }
                }
            }
        }


        /// <summary>
        /// Penalty for a missed strike, skipped entirely while Hit is set.
        /// </summary>
        void GameOver() {



            if (!Hit) {
                // With no spare life: the first loss with at least five chops uses the second
                // chance and resets lives to 0, any other loss ends the run.
                if (MainMenuManager.instance.AdditionalChance <= 0) {
                    SoundManager.instance.PlayTableSound();

                    if (SecondChance) {

                        if (GameManager.GM.ChopScore >= 5) {
                            MainMenuManager.instance.SecondChance();
                            SecondChance = false;
                            MainMenuManager.instance.AdditionalChance = 0;
                        } else {
                            MainMenuManager.instance.GameOver();
                        }

                    } else if (!SecondChance) {
                        MainMenuManager.instance.GameOver();
                    }

                    feedback.RandomBadText();
                } else {



                    // With spare lives one is spent instead, e.g. 2 becomes 1, and play continues.
                    MainMenuManager.instance.AdditionalChance--;

                    feedback.RandomBadText();

                    SoundManager.instance.PlayHurtSound();
                }


            } else {

            }
        }

        void OnDrawGizmosSelected() {
            Gizmos.color = Color.cyan;
            Gizmos.DrawLine(transform.position, transform.position + transform.forward * 1);
            Gizmos.DrawLine(transform.position + transform.right * 0.4f, transform.position + transform.right * 0.4f + transform.forward * 1);
            Gizmos.DrawLine(transform.position + -transform.right * 0.4f, transform.position + -transform.right * 0.4f + transform.forward * 1);

            Gizmos.DrawLine(transform.position, transform.position + transform.right * 0.4f);
            Gizmos.DrawLine(transform.position, transform.position + -transform.right * 0.4f);
        }



        /// <summary>
        /// Every collider on explosionLayer within BlastRadius that has a Rigidbody is made
        /// non-kinematic and given an impulse that fades with distance and lifts slightly (upward
        /// modifier 0.25).
        /// </summary>
        void Explosion(Vector3 explosionPoint) {
            hitColliders = Physics.OverlapSphere(explosionPoint, BlastRadius, explosionLayer);

            foreach (Collider hit in hitColliders) {

                if (hit.GetComponent<Rigidbody>() != null) {

                    hit.GetComponent<Rigidbody>().isKinematic = false;
                    hit.GetComponent<Rigidbody>().AddExplosionForce(ExplosionFroce, explosionPoint, BlastRadius, 0.25f, ForceMode.Impulse);
                }
            }
        }
    }
}
