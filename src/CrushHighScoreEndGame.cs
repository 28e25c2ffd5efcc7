using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the smash high score as a bare number.
/// </summary>
public class CrushHighScoreEndGame : MonoBehaviour {

	Text text;
	// Use this for initialization
	void Start () {
		text = gameObject.GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		text.text = string.Empty + GameManager.GM.SmashItHigh;
	}
}
