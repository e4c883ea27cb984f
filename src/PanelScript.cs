/*
 * Drives one tappable panel of the rhythm grid. Flash starts a countdown to a beat: the panel
 * tints toward blue until the beat, then fades red for half the flash time. Tap scores how far the
 * tap lands from the beat into the shared ScoreReaderScript's points and combo, and shows a
 * judgment label while the panel fades yellow. If the red fade ends with no scoring tap, Update
 * resets the combo.
 */
using UnityEngine;

public class PanelScript : MonoBehaviour {

	public int posX;
	public int posY;
	public float transparency = 0.5f;
	public PanelsScript ps;
	public GUISkin guiSkin;
	/// <summary>
	/// flashUntil holds the beat time; flashUntil2 ends the tap window, or the yellow fade after a
	/// tap.
	/// </summary>
	private float flashUntil;
	private float flashUntil2;
	private float flashDuration = 2.0f;
	private float flashTime;
	private bool tapped;
	private bool tapWaiting;
	private string tapString = string.Empty;
	private Color guiColor = Color.black;
	public ScoreReaderScript reader;

	public int perfectPoint = 100;
	public int greatPoint = 70;
	public int goodPoint = 40;
	public int badPoint = 10;
	
	public int comboPoint = 10;

	public string tapAnimation = "idle";
	public string buttonText = "idle";

	private KumamonMove kumaMove;

	void Start() {
		kumaMove = GameObject.Find ("KumamonMove").GetComponent <KumamonMove>();
	}

	// Update is called once per frame
	void Update () {
		if (tapped && flashUntil2 > Time.time) {
			float remainSpan = flashUntil2 - Time.time;
			// A tap sets flashUntil2 one second ahead, so with flashDuration 2 the yellow fades
			// from full to zero over that second.
			float percent = remainSpan / (flashDuration * 0.5f);
			Color color = Color.yellow * percent;
			color.a = transparency;

			renderer.material.color = color;
		} else if (flashUntil > Time.time) {
			float remainSpan = flashUntil - Time.time;
			float percent = remainSpan / flashTime;
			// Blue grows quadratically over the note's flash time: halfway to the beat, intensity
			// is 0.25.
			Color color = Color.blue * (1-percent) * (1-percent);
			color.a = transparency;

			renderer.material.color = color;
		} else if (flashUntil2 > Time.time) {
			float remainSpan = flashUntil2 - Time.time;
			float percent = remainSpan / (flashUntil2 - flashUntil);
			Color color = Color.red * percent;
			color.a = transparency;

			renderer.material.color = color;
		} else {
			// tapWaiting still being set means the window closed without a scoring tap.
			if (tapWaiting) {
				reader.combo = 0;
				tapWaiting = false;
			}
			Color color = Color.white;
			color.a = transparency;
			renderer.material.color = color;
			tapped = false;
		}
	}

	void OnGUI() {
		GUI.skin = guiSkin;
		GUI.color = guiColor;
		Vector3 guiPos = Camera.main.WorldToScreenPoint(transform.position);
		// The y value is flipped because WorldToScreenPoint counts from the bottom of the screen,
		// while GUI rects count from the top.
		GUI.Label(new Rect(guiPos.x, Screen.height-guiPos.y, 0, 0), buttonText);
		if (tapped && flashUntil2 > Time.time) {
			GUI.Label(new Rect(guiPos.x, Screen.height-guiPos.y, 0, 0), tapString);

		}

	}

	public void Flash(float duration) {
		tapped = false;
		tapWaiting = true;
		flashTime = duration;
		flashUntil = Time.time + duration;
		flashUntil2 = flashUntil + duration * 0.5f;
	}

	public void Tap() {
		kumaMove.KumaMove (tapAnimation);
		if (!tapped) {
			// The window opens flashDuration seconds before the beat and closes at flashUntil2.
			if (Time.time > flashUntil - flashDuration && Time.time < flashUntil2) {
				tapped = true;
				flashUntil2 = Time.time + 1;
				// For example, a tap 0.03 s off the beat gives 97 (Perfect), and a tap 0.12 s off
				// gives 88 (Great).
				int accuracy = (int)(100 - Mathf.Abs(flashUntil - Time.time)*100);
				if (accuracy > 95) {
					tapString = "Perfect!";
					guiColor = (Color.red+Color.white)/2;
					reader.gamePoint += perfectPoint;
				}
				else if (accuracy > 85) {
					tapString = "Great!";
					guiColor = Color.green;
					reader.gamePoint += greatPoint;
				}
				else if (accuracy > 75) {
					tapString = "Good!";
					guiColor = Color.blue;
					reader.gamePoint += goodPoint;
				}
				else {
					tapString = "Bad!";
					guiColor = Color.red;
					reader.gamePoint += badPoint;
				}
				tapWaiting = false;

				reader.combo++;
				// The combo bonus grows with each hit: the third hit in a row adds 3 × 10 = 30.
				reader.gamePoint += reader.combo * comboPoint;
			}
		}
	}
}
