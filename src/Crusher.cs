/*
 * Runs the smashing tool in CrushIt mode. A tap or swipe in the lower three quarters of the screen
 * sends it down, FixedUpdate moves it, and OnCollisionEnter reads the struck object's tag to
 * score, slow time, grant a life or cost one, then sends it back up. Each frame, Update copies
 * shared state into the UI: lives from MainMenuManager.instance.AdditionalChance, slow time from
 * GameManager.GM.Timer, and a bonus meter fed by Fill. When lives drop below zero, or GameOver
 * finds none left, the player gets one second chance if the score is at least 5; otherwise the
 * game ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class Crusher : MonoBehaviour {

	Material capMaterial;

	/// <summary>
	/// Resting and striking positions; FixedUpdate moves toward initialPos while Up and toward
	/// FinalPos while Down.
	/// </summary>
	public Vector3 initialPos;
	public Vector3 FinalPos;

	public Vector3 initialRotation;
	public Vector3 finalRotation;

	/// <summary>
	/// Motion state: Down strikes, Up returns, and Stopped freezes movement once the return is
	/// finished.
	/// </summary>
	bool Up;
	bool Down;
	bool Stopped;

	/// <summary>
	/// Seconds since Hit was set; Update clears both after 0.25 s.
	/// </summary>
	public float timer;

	public float BlastRadius;
	public float ExplosionFroce;
	public LayerMask explosionLayer;
	Collider[] hitColliders;

	/// <summary>
	/// While true, GameOver does nothing, so a losing contact within 0.25 s of a scoring hit costs
	/// no life.
	/// </summary>
	public bool Hit;

	public MainMenuManager menu;

	/// <summary>
	/// True until the one-time revive is used; Start sets it back to true for each new run.
	/// </summary>
	public bool SecondChance = true;

	/// <summary>
	/// Target level of the bonus meter; each scoring hit adds 0.05 while not in Bonus, so about 20
	/// hits fill it.
	/// </summary>
	private float Fill;
	public Image fillerImage;
	public Image fillerTime;

	/// <summary>
	/// While true the meter drains in yellow and hits do not add to Fill.
	/// </summary>
	bool Bonus;

	/// <summary>
	/// When true each scoring hit pays 3 coins instead of 1; Update clears it whenever Bonus is
	/// off.
	/// </summary>
	bool Coin;

	public CoinsEarned coins;

	/// <summary>
	/// Scoring hits since the last praise; every fifth hit calls RandomGoodText and resets it.
	/// </summary>
	public int Counter;

	public GameObject heart;

	public GameObject Timebar;

	public GameObject X1, X2, X3;

	public FeedbackText feedback;

	/// <summary>
	/// Index i matches GameManager.GM.SmashWeaponUsed[i], so that array must be at least as long as
	/// this one.
	/// </summary>
	public GameObject[] CrusherModels;
    // Use this for initialization
    void Start () {
		Fill = 0;
		fillerImage.fillAmount = 0;
		SecondChance = true;
		// Shows each model whose weapon is marked as used and hides the rest.
		for(int i =0; i< CrusherModels.Length; i++)
		{
			if (GameManager.GM.SmashWeaponUsed[i])
			{
				CrusherModels[i].SetActive(true);
			}
			else
			{
				CrusherModels[i].SetActive(false);
			}
		}
	}

	void FixedUpdate()
	{
		// The return moves 0.05 units per physics step and turns halfway toward the resting
		// rotation each step, so it is much slower than the strike.
		if (Up)
		{
			if (!Stopped)
			{
				transform.position = Vector3.MoveTowards(transform.position, initialPos, 0.05f);
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(initialRotation.x, initialRotation.y, initialRotation.z), 0.5f);
			}
			Down = false;
			// Reaching height 2.146 ends the return: Stopped freezes movement and pins the tool at
			// initialPos.
			if (transform.position.y >= 2.146f)
			{
				Stopped = true;
			}
			if (Stopped)
			{
				transform.position = initialPos;
			}
		}
		else if (Down)
		{
			if(!Stopped)
			{
                // The strike moves 0.5 units per step and keeps going until a collision switches
                // it to Up.
                transform.position = Vector3.MoveTowards(transform.position, FinalPos, 0.5f);
                // A Lerp factor of 1 gives the target rotation at once.
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(finalRotation.x, finalRotation.y, finalRotation.z), 1f);
            }
			
		}
	}
	
	// Update is called once per frame
	void Update () {
		// At zero or fewer lives every marker hides; at exactly 1, 2 or 3 only the matching marker
		// shows.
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

		if(MainMenuManager.instance.AdditionalChance == 1)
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

		if (GameManager.GM.Timer > 0)
        {
			Timebar.SetActive(true);
			// Maps the 10-second slow timer onto the bar, e.g. Timer 4 gives a fill of 0.4.
			fillerTime.fillAmount = GameManager.GM.Timer / 10;
        }
		else if(GameManager.GM.Timer <= 0)
        {
			Timebar.SetActive(false);
        }

		if (!Bonus)
        {
			// Closes 1% of the gap each frame: at fill 0 with Fill 0.5, one frame gives 0.005.
			fillerImage.fillAmount = Mathf.Lerp(fillerImage.fillAmount, Fill, 0.01f);
			fillerImage.color = Color.green;
			Coin = false;
			if (Fill >= 1)
            {
				// Filling the meter grants a life at zero; at one life it switches hits to 3 coins
				// instead.
				if (MainMenuManager.instance.AdditionalChance == 0)
				{
					MainMenuManager.instance.AdditionalChance++;
					SoundManager.instance.PlayLifeSound();
					Coin = false;
				}
				else if (MainMenuManager.instance.AdditionalChance == 1)
				{
					SoundManager.instance.PlayLifeSound();
					Coin = true;
				}
				Bonus = true;
				Fill = 0;
			}
		}
		else if(Bonus)
        {
			// Drains 0.1% of the current fill each frame; Bonus ends below 0.2, and the meter then
			// eases back toward the reset Fill of 0.
			fillerImage.fillAmount = Mathf.Lerp(fillerImage.fillAmount, 0, 0.001f);
			fillerImage.color = Color.yellow;
			if(fillerImage.fillAmount < 0.2)
            {
				Bonus = false;
			}
		}

		// This check runs every frame while lives stay negative during play, using the same
		// second-chance rule as GameOver.
		if (MainMenuManager.instance.AdditionalChance < 0)
        {
			if (menu.GameWorking)
			{
				if (SecondChance)
				{
					if (GameManager.GM.SmashScore >= 5)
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
        }
		if (Hit)
        {
			timer += Time.deltaTime;
			if(timer > 0.25f)
            {
				Hit = false;
				timer = 0;
            }
        }

		// Only the first touch counts, and only below the top quarter; its start point is kept in
		// touchOrigin until the Ended phase.
		if (Input.touchCount > 0)
        {
			if(Input.GetTouch(0).position.y < Screen.height * 0.75)
            {
				Touch myTouch = Input.touches[0];
				if(myTouch.phase == TouchPhase.Began)
                {
					touchOrigin = myTouch.position;
                }
				if(myTouch.phase == TouchPhase.Ended)
                {
					Vector2 touchEnd = myTouch.position;

					float x = touchEnd.x - touchOrigin.x;
					float y = touchEnd.y - touchOrigin.y;

					// Every accepted gesture starts the same strike. With a screen height of 1000,
					// a 30 px tap strikes, as does a 120 px vertical or 60 px horizontal swipe; a
					// move of 80 px up and 10 px across matches no case and is ignored.
					if (Mathf.Abs(y) <= 0.05f * Screen.height && Mathf.Abs(x) <= 0.05f * Screen.height)
                    {
						// The strike is refused while time is paused, lives are negative or the
						// game is not running.
						if (Time.timeScale > 0 && MainMenuManager.instance.AdditionalChance >= 0 && MainMenuManager.instance.GameWorking)
						{
							Stopped = false;
							Up = false;
							Down = true;
						}
                    }
			
					if(Mathf.Abs(y) > Mathf.Abs(x) && Mathf.Abs(y) > 0.1f * Screen.height)
                    {
						if(y >= 0.05f * Screen.height)
                        {
							if (Time.timeScale > 0 && MainMenuManager.instance.AdditionalChance >= 0 && MainMenuManager.instance.GameWorking)
                            {
								Stopped = false;
								Up = false;
								Down = true;
                            }
						}
						else if(y <= -0.05f * Screen.height)
                        {
							if (Time.timeScale > 0 && MainMenuManager.instance.AdditionalChance >= 0 && MainMenuManager.instance.GameWorking)
							{
								Stopped = false;
								Up = false;
								Down = true;
							}
						}
                    }
					else if(Mathf.Abs(x) > Mathf.Abs(y) && Mathf.Abs(x) > 0.05f * Screen.height)
                    {
						
						if(x >= 0.05f * Screen.height)
						{
							if (Time.timeScale > 0 && MainMenuManager.instance.AdditionalChance >= 0 && MainMenuManager.instance.GameWorking)
							{
								Stopped = false;
								Up = false;
								Down = true;
							}
						}
						if (x <= -0.05f * Screen.height)
						{
							if (Time.timeScale > 0 && MainMenuManager.instance.AdditionalChance >= 0 && MainMenuManager.instance.GameWorking)
							{
								Stopped = false;
								Up = false;
								Down = true;
							}
						}
					}
				}
			}
        }
	}

	/// <summary>
	/// Kept between frames so the Ended phase can measure the whole gesture.
	/// </summary>
	private Vector2 touchOrigin = Vector2.zero;

	/// <summary>
	/// Shows only the model at index; an index outside CrusherModels throws.
	/// </summary>
	public void ChangeSmashWeapon(int index)
    {
		CrusherModels[index].SetActive(true);
		for(int i = 0; i < CrusherModels.Length; i++)
        {
			if(i != index)
            {
				CrusherModels[i].SetActive(false);
            }
        }
    }

	void OnCollisionEnter(Collision collision)
    {
        // Only one tag can match, so at most one branch runs. Object, Time and 1UP hits each score
        // 1, pay 1 or 3 coins and add to the meter.
        if (collision.gameObject.tag == "Object")
        {
			Hit = true;
			Down = false;
			Up = true;
			Stopped = false;
			SoundManager.instance.PlayCrashSound();
			collision.gameObject.GetComponent<Destructible>().DestroyObject();
			
			// Pushes nearby pieces away from the struck object.
			Explosion(collision.transform.position);
			if (!Coin)
			{
				GameManager.GM.Coins += 1;
				coins.Coins += 1;
			}
			else if (Coin)
            {
				GameManager.GM.Coins += 3;
				coins.Coins += 3;
			}
			GameManager.GM.SmashScore += 1;
			Counter++;
			if(Counter >= 5)
            {
				feedback.RandomGoodText();
				Counter = 0;
            }
			if (!Bonus)
			{
				Fill += 0.05f;
			}
		}
		if (collision.gameObject.tag == "Time")
        {
			Hit = true;
			Down = false;
			Up = true;
			Stopped = false;


			// Also starts slow motion; GameManager then counts the 10 s down.
			GameManager.GM.SlowDown();
			SoundManager.instance.PlayCrashSound();
			SoundManager.instance.PlaySlowSound();
			collision.gameObject.GetComponent<Destructible>().DestroyObject();

			Explosion(collision.transform.position);
			if (!Coin)
			{
				GameManager.GM.Coins += 1;
				coins.Coins += 1;
			}
			else if (Coin)
			{
				GameManager.GM.Coins += 3;
				coins.Coins += 3;
			}
			GameManager.GM.SmashScore += 1;
			Counter++;
			if (Counter >= 5)
			{
				feedback.RandomGoodText();
				Counter = 0;
			}
			if (!Bonus)
			{
				Fill += 0.05f;
			}
		}
		// GameOver runs before Hit is set, so a bomb costs a life unless a scoring hit came in the
		// last 0.25 s. Setting Hit afterwards then blocks other penalties in that window.
		if (collision.gameObject.tag == "Bomb")
        {
			Down = false;
			Up = true;
			Stopped = false;
			collision.gameObject.GetComponent<Destructible>().DestroyObject();
			
			SoundManager.instance.PlayExplosionSound();
			GameOver();
			Hit = true;
		}
		if (collision.gameObject.tag == "Table")
        {
			// The 0.1 s delay lets a scoring hit in that window set Hit and cancel the penalty.
			Invoke("GameOver", 0.1f);
			Down = false;
			Up = true;
			Stopped = false;
		}
		if (collision.gameObject.tag == "GameOver")
        {
			Down = false;
			Up = true;
			Stopped = false;
			SoundManager.instance.PlayCrashSound();
			collision.gameObject.GetComponent<Destructible>().DestroyObject();
			Explosion(collision.transform.position);
			GameOver();
			Hit = true;
		}
		if (collision.gameObject.tag == "1UP")
        {
			Hit = true;
			Down = false;
			Up = true;
			Stopped = false;
			SoundManager.instance.PlayCrashSound();
			collision.gameObject.GetComponent<Destructible>().DestroyObject();
			Explosion(collision.transform.position);
			if (!Coin)
			{
				GameManager.GM.Coins += 1;
				coins.Coins += 1;
			}
			else if (Coin)
			{
				GameManager.GM.Coins += 3;
				coins.Coins += 3;
			}
			GameManager.GM.SmashScore++;
			// Gives a life only when the player has none; the life sound plays either way.
			if (MainMenuManager.instance.AdditionalChance == 0)
			{
				MainMenuManager.instance.AdditionalChance++;
			}
			Counter++;
			if (Counter >= 5)
			{
				feedback.RandomGoodText();
				Counter = 0;
			}
			SoundManager.instance.PlayLifeSound();
			if (!Bonus)
			{
				Fill += 0.05f;
			}
		}

	}

	/// <summary>
	/// With lives left, this costs one life. At zero or fewer, the revive is offered once if the
	/// score is at least 5; otherwise menu.GameOver ends the run.
	/// </summary>
	void GameOver()
    {
		if(Hit == false)
        {
			if (MainMenuManager.instance.AdditionalChance <= 0)
			{
				SoundManager.instance.PlayTableSound();
				if (SecondChance)
				{
					if (GameManager.GM.SmashScore >= 5)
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
					menu.GameOver();
				}
				feedback.RandomBadText();
			}
			else
			{
				MainMenuManager.instance.AdditionalChance--;
				feedback.RandomBadText();
				SoundManager.instance.PlayHurtSound();
			}
		}
	}

	void Explosion(Vector3 explosionPoint)
    {
		// Only colliders on explosionLayer that have a Rigidbody are affected; each is made
		// non-kinematic and receives an impulse with upward modifier 0.1.
		hitColliders = Physics.OverlapSphere(explosionPoint, BlastRadius, explosionLayer);

		foreach(var hitCollider in hitColliders)
        {
			if (hitCollider.GetComponent<Rigidbody>() != null)
			{
				hitCollider.GetComponent<Rigidbody>().isKinematic = false;
				hitCollider.GetComponent<Rigidbody>().AddExplosionForce(ExplosionFroce, explosionPoint, BlastRadius, 0.1f, ForceMode.Impulse);
			}
		}
    }

	public void Revive()
    {
		
	}
	
}
