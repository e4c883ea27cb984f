/*
 * Loads a note chart from a text asset, then plays it against the music. Start parses each line
 * into a Note. While the AudioSource plays, Update flashes the panels of the next note once the
 * music time passes its playTime. PanelScript adds to combo and gamePoint, which OnGUI shows;
 * StartScore and ResetScore control playback.
 */
using UnityEngine;
using System.Collections;

public class ScoreReaderScript : MonoBehaviour {
	public TextAsset puzdata;
	public string title;
	public Note[] notes;
	public AudioClip music;
	public PanelsScript ps;
	public AudioSource source;
	public GUISkin guiSkin;
	public float preFlashTime = 0.5f;
	PanelScript[] panels;
	int notePointer = 0;
	bool playing = false;
	public int combo = 0;
	public int gamePoint = 0;

	void Start () {
		System.IO.StringReader sr = new System.IO.StringReader(puzdata.text);

		if (sr == null){
			Debug.Log("puzzles.txt not found or not readable");
		}else{
			int startPointer = 1;
			float currentTime = 0;
			bool first = true;
			System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
			string line;
			// Lines starting with ';' are skipped, and the first other line is the title. Each
			// later line holds a time gap followed by row,column pairs.
			while ((line = sr.ReadLine()) != null){
				Debug.Log("-->" + line);
				if (line.StartsWith(";"))
					continue;

				if (first)
				{
					title = line;
					first = false;
					continue;
				}

				try
				{
					string[] words = line.Split(new char[]{','});
					Note note = new Note ();

					if (preFlashTime <= 0) {
						note.flashTime = float.Parse (words [0].Trim ());
						note.playTime = currentTime - note.flashTime; 
						currentTime += note.flashTime;
					}else{
						note.flashTime = preFlashTime;
						// Flashes begin flashTime before the beat. With preFlashTime 0.5 and the
						// lines "1.0,0,1" then "0.5,1,0", the playTimes are -0.5 and 0.5, so each
						// line's gap sets the time to the next note.
						note.playTime = currentTime - note.flashTime; 
						currentTime += float.Parse (words [0].Trim ());
					}
					// A trailing unpaired word is ignored.
					int chordNum = (words.Length - 1) / 2;
					note.playPanels = new Vector2[chordNum];
					for (int i=0; i<chordNum; ++i) {
						note.playPanels [i].y = int.Parse (words [i * 2 + startPointer].Trim ());
						note.playPanels [i].x = int.Parse (words [i * 2 +1 + startPointer].Trim ());
					}
					arrayList.Add (note);
				}
				catch (System.Exception e) {
					// A malformed line is logged and dropped.
					Debug.Log(e);
					Debug.Log(line);
				}
			}
			notes = new Note[arrayList.Count];
			for (int i=0; i<arrayList.Count; ++i) {
				notes [i] = (Note)arrayList [i];
			}
		}
		source.clip = music;
	}

	void Update () {
		if (panels == null) {
			panels = ps.panels;	
		}
		if (!source.isPlaying) {
			return;
		}
		if (notePointer >= notes.Length) {
			return;
		}
		Note n = notes [notePointer];
		// Only one note advances per frame.
		if (n.playTime < source.time) {
			foreach (Vector2 v in n.playPanels) {
				// The panel index is x*2+y, so x=1, y=0 selects panels[2].
				panels [(int)Mathf.Round (v.x * 2 + v.y)].Flash(n.flashTime);
			}
			notePointer++;
		}
	}

	public void StartScore(){
		if (playing)
			return;

		source.Play();
		playing = true;
	}

	public void ResetScore(){
		notePointer = 0;
		source.Stop();
		gamePoint = 0;
		combo  = 0;
		playing = false;
	}
	void OnGUI() {
		if (guiSkin != null) {
			GUI.skin = guiSkin;
		}
		GUI.Label (new Rect (Screen.width*0.1f, 10, 100, 30), "" + gamePoint + " Point");
		// The combo label appears only from the second hit in a row.
		if (combo >= 2) {
			GUI.Label (new Rect (Screen.width*0.1f, 45, 100, 30), "" + combo + " Combo!");
		}
	}
}
