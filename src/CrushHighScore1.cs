using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the saved smash high score with a label.
/// </summary>
public class CrushHighScore1 : MonoBehaviour {

	Text text;
	// Use this for initialization
	void Start () {
		text = gameObject.GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		text.text = "BEST: " + GameManager.GM.SmashItHigh;
	}
}
