/*
 * Moves a sliced piece toward x 5.048, z -7 at its current height while time runs and the menu
 * reports the game running, and destroys it after five seconds; each step scales with game speed,
 * time scale and a mode factor.
 */
using UnityEngine;

public class Destroyed : MonoBehaviour {
    float timer;

    MainMenuManager MM;

    [SerializeField]
    private float speed;

    void Start() {

        MM = GameObject.Find("Canvas").GetComponent<MainMenuManager>();
    }


    void Update() {

        timer = timer + Time.deltaTime;



        if (GameManager.GM.ChopScore > 0) {

            speed = 1;

        } else if (GameManager.GM.SmashScore > 0) {
            speed = 1.4f;
        }



        if (Time.timeScale > 0 && MM.GameWorking) {

            transform.position = Vector3.MoveTowards(transform.position, new Vector3(5.048f, transform.position.y, -7), (GameManager.GM.Speed / 10f) * Time.timeScale * speed);
        }



        if (timer > 5) {
            Destroy(gameObject);
        }
    }
}
