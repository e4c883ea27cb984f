/*
 * Draws Play and Reset buttons in the band from 85% to 93% of screen height. Play starts the music
 * and its notes; Reset clears the score and rewinds.
 */
using UnityEngine;

public class ScoreReaderHUD : MonoBehaviour {
	ScoreReaderScript srs;
	// Use this for initialization
	void Start () {
		srs = GetComponent<ScoreReaderScript>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI() {
		if(GUI.Button(new Rect(Screen.width *0.1f, Screen.height * 0.85f, Screen.width*0.2f, Screen.height*0.08f), "Play")) {
			srs.StartScore();
		}
		if(GUI.Button(new Rect(Screen.width *0.7f, Screen.height * 0.85f, Screen.width*0.2f, Screen.height*0.08f), "Reset")) {
			srs.ResetScore();
		}
	}
}
