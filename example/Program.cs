// Does the Unity player's part for the game scripts: builds the scene that the editor would hold,
// runs the frames and hands them the clicks and touches read from standard input.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

public class Player {
	public ScoreReaderScript reader;
	public PanelScript[] panels = new PanelScript[4];
	public GameObject kuma;
	int frame;
	// Fingers down in the frame before; a finger beyond them begins its touch.
	int fingers;

	public Player(string score, float preFlashTime) {
		GameObject.live.Clear();
		new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -5);
		kuma = new GameObject("Kumamon");
		kuma.transform.position = new Vector3(0, 2, 2);
		kuma.AddComponent<Animation>();
		kuma.AddComponent<KumamonRotate>();
		new GameObject("KumamonMove").AddComponent<KumamonMove>().kuma = kuma;

		GameObject scoreReader = new GameObject("ScoreReader");
		reader = scoreReader.AddComponent<ScoreReaderScript>();
		scoreReader.AddComponent<ScoreReaderHUD>();
		reader.source = scoreReader.AddComponent<AudioSource>();
		reader.puzdata = new TextAsset { text = score };
		reader.music = new AudioClip();
		reader.preFlashTime = preFlashTime;

		reader.ps = new GameObject("Panels").AddComponent<PanelsScript>();
		reader.ps.reader = reader;
		reader.ps.panels = panels;
		// Panel i: column i/2, row i%2, so that a note's x*2+y names it.
		string[] clips = { "wave", "jump", "bow", "spin" };
		for (int i=0; i<4; i++) {
			GameObject panel = new GameObject("Panel" + i);
			panel.transform.position = new Vector3(i/2 * 1.2f - 0.6f, i%2 * 1.2f - 0.6f, 0);
			panel.AddComponent<Renderer>();
			panel.AddComponent<BoxCollider>();
			panels[i] = panel.AddComponent<PanelScript>();
			panels[i].posX = i/2;
			panels[i].posY = i%2;
			panels[i].tapAnimation = clips[i];
			panels[i].buttonText = clips[i];
		}
	}

	// Runs the frames before the given second, then the one at it with this input:
	// "click" X Y, or "touch" X Y DX DY for each finger; screen pixels from the bottom left.
	public void Frame(float seconds, string input, params float[] n) {
		while (frame < Math.Ceiling(seconds*60 - 0.001)) {
			Step();
		}
		if (input == "click") {
			Input.mousePosition = new Vector3(n[0], n[1], 0);
			Input.fire1Down = true;
		}
		if (input == "touch") {
			Input.touches = new Touch[n.Length/4];
			for (int i=0; i<Input.touches.Length; i++) {
				Input.touches[i] = new Touch { position = new Vector2(n[i*4], n[i*4+1]), deltaPosition = new Vector2(n[i*4+2], n[i*4+3]), phase = i < fingers ? TouchPhase.Moved : TouchPhase.Began };
			}
		}
		Step();
	}

	// One frame of 1/60 s: Start of every behaviour on the first, then Update and OnGUI of each.
	void Step() {
		Time.time = frame/60f;
		GUI.drawn.Clear();
		if (frame++ == 0) {
			Call("Start");
		}
		Call("Update");
		Call("OnGUI");
		Input.fire1Down = false;
		fingers = Input.touches.Length;
		Input.touches = new Touch[0];
	}

	void Call(string method) {
		foreach (GameObject o in GameObject.live) {
			foreach (Component c in o.components) {
				MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (c is MonoBehaviour && m != null) m.Invoke(c, null);
			}
		}
	}

	public string Show() {
		string s = string.Format("{0:F2}s: ", (frame-1)/60f) + string.Join(" | ", GUI.drawn) + "; panels";
		foreach (PanelScript p in panels) {
			Color c = p.renderer.material.color;
			s += string.Format(" ({0:F2},{1:F2},{2:F2})", c.r, c.g, c.b);
		}
		Vector3 e = kuma.transform.eulerAngles;
		return s + string.Format("; model {0} ({1:F0},{2:F0},{3:F0})", kuma.animation.clip, e.x, e.y, e.z);
	}

	// Args: the score file. Stdin, one line each: SECONDS click X Y | touch X Y DX DY... | show
	public static void Main(string[] args) {
		Player player = new Player(File.ReadAllText(args[0]), 0.5f);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length < 2) continue;
			player.Frame(float.Parse(w[0]), w[1], Array.ConvertAll(w[2..], float.Parse));
			if (w[1] == "show") Console.WriteLine(player.Show());
		}
	}
}
