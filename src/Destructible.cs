/*
 * Moves a spawned object toward one fixed point while the ChopIt or CrushIt scene is active and
 * the game is running. DestroyObject hides its mesh and collider, shows its first child and
 * removes it 5 s later. DestroyThisObject instead spawns the Destroyed prefab and removes the
 * object at once.
 */
using UnityEngine;

public class Destructible : MonoBehaviour
{

	MainMenuManager MM;
	public GameObject Destroyed;
	// Use this for initialization
	void Start () {
		// Update relies on MM, found through the object named "Canvas".
		MM = GameObject.Find("Canvas").GetComponent<MainMenuManager>();		
	}
	
	// Update is called once per frame
	void Update () {
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "ChopIt" || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "CrushIt")
		{
			if (Time.timeScale > 0 && MM.GameWorking)
			{
				// The step is per frame, not per second: Speed 10 at timeScale 1 gives 10 / 10 ×
				// 1.4 = 1.4 units per frame, and 0.84 at timeScale 0.6.
				transform.position = Vector3.MoveTowards(transform.position, new Vector3(5.048f, 1.015f, -7f), GameManager.GM.Speed / 10 * 1.4f * Time.timeScale);
			}
		}
	}

    public void DestroyObject() {
		if (transform.gameObject.tag == "Bomb")
        {
			// Unparented so the bomb's child survives the delayed Destroy.
			transform.GetChild(0).gameObject.SetActive(true);
			transform.GetChild(0).gameObject.transform.parent = null;
		}
		transform.GetComponent<MeshRenderer>().enabled = false;
		// A bomb's broken model has already left, so it may have no child now.
		if (transform.childCount > 0)
        {
			transform.GetChild(0).gameObject.SetActive(true);
		}
		if(transform.gameObject.tag == "Object")
        {
			// Unparented for the same reason, so the broken pieces stay after the 5-second
			// removal.
			transform.GetChild(0).gameObject.transform.parent = null;
        }
		transform.GetComponent<BoxCollider>().enabled = false;
		Invoke("DelayedDestroy", 5);
	}

	void DelayedDestroy()
    {
        Destroy(gameObject);
    }

	public void DestroyThisObject()
    {
		Instantiate(Destroyed, transform.position, transform.rotation);
		Destroy(gameObject);
    }
}
