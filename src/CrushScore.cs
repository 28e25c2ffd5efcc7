using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the current smash score.
/// </summary>
public class CrushScore : MonoBehaviour {


	Text text;
	// Use this for initialization
	void Start () {
		text = gameObject.GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		text.text = string.Empty + GameManager.GM.SmashScore;
	}
}
