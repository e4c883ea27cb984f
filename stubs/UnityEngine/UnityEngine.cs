// Stand-in for the Unity engine, written for the game scripts in src/: only the members they call,
// plus what the start needs to play the engine's part. No rendering, sound or real physics.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x*f, v.y*f, v.z*f); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color blue { get { return new Color(0, 0, 1, 1); } }
		public static Color yellow { get { return new Color(1, 1, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color operator *(Color c, float f) { return new Color(c.r*f, c.g*f, c.b*f, c.a*f); }
		public static Color operator /(Color c, float f) { return c * (1/f); }
		public static Color operator +(Color c, Color d) { return new Color(c.r+d.r, c.g+d.g, c.b+d.b, c.a+d.a); }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Round(float f) { return (float)Math.Round(f); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// The start sets the time and the input of each frame.
	public static class Time {
		public static float time;
	}

	public static class Screen {
		public static int width = 800, height = 480;
	}

	public enum TouchPhase { Began, Moved }

	public struct Touch {
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool fire1Down;
		public static int touchCount { get { return touches.Length; } }
		public static bool GetButtonDown(string button) { return button == "Fire1" && fire1Down; }
	}

	public class GameObject {
		// The live objects, for Find; the start builds and clears the scene through them.
		public static List<GameObject> live = new List<GameObject>();
		public string name;
		public List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			live.Add(this);
			AddComponent<Transform>();
		}

		public static GameObject Find(string name) { return live.Find(o => o.name == name); }

		public T GetComponent<T>() where T : class {
			foreach (Component c in components) {
				if (c is T) return c as T;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public override string ToString() { return name; }
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.GetComponent<Renderer>(); } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component { }
	public class BoxCollider : Component { }

	public class Transform : Component {
		public Vector3 position;
		// The rotation, kept as euler angles in degrees.
		public Vector3 eulerAngles;

		public void Rotate(Vector3 e) {
			eulerAngles = new Vector3(eulerAngles.x+e.x, eulerAngles.y+e.y, eulerAngles.z+e.z);
		}

		// Turns about y to face the point, then about x to look up or down at it; no roll.
		public void LookAt(Vector3 p) {
			float dx = p.x-position.x, dy = p.y-position.y, dz = p.z-position.z;
			double toDeg = 180 / Math.PI;
			eulerAngles = new Vector3((float)(-Math.Atan2(dy, Math.Sqrt(dx*dx+dz*dz))*toDeg), (float)(Math.Atan2(dx, dz)*toDeg), 0);
		}
	}

	public class Material {
		public Color color;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public enum PlayMode { StopAll }

	public class Animation : Component {
		// The clip now playing.
		public string clip;
		public void Play(string animation, PlayMode mode) { clip = animation; }
	}

	public class AudioClip { }
	public class GUISkin { }

	public class TextAsset {
		public string text;
	}

	// Plays nothing: keeps the song's time from Play until Stop.
	public class AudioSource : Component {
		public AudioClip clip;
		float startTime;
		public bool isPlaying { get; private set; }
		public float time { get { return isPlaying ? Time.time-startTime : 0; } }

		public void Play() {
			isPlaying = true;
			startTime = Time.time;
		}

		public void Stop() { isPlaying = false; }
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Transform transform;
	}

	// One fixed projection along z: the screen's centre on the camera, 100 pixels to a unit.
	public class Camera : Component {
		const float pixelsPerUnit = 100;

		public static Camera main {
			get {
				foreach (GameObject o in GameObject.live) {
					if (o.GetComponent<Camera>() != null) return o.GetComponent<Camera>();
				}
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3((p.x-c.x)*pixelsPerUnit + Screen.width/2f, (p.y-c.y)*pixelsPerUnit + Screen.height/2f, p.z-c.z);
		}

		public Ray ScreenPointToRay(Vector3 s) {
			Vector3 c = transform.position;
			return new Ray(new Vector3((s.x-Screen.width/2f)/pixelsPerUnit + c.x, (s.y-Screen.height/2f)/pixelsPerUnit + c.y, c.z), new Vector3(0, 0, 1));
		}
	}

	public static class Physics {
		// The nearest object with a BoxCollider, a unit box around its position, that the ray meets.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit();
			float nearest = maxDistance;
			foreach (GameObject o in GameObject.live) {
				if (o.GetComponent<BoxCollider>() == null) continue;
				Vector3 p = o.transform.position, r = ray.origin, d = ray.direction;
				float near = 0, far = nearest;
				if (Slab(r.x, d.x, p.x, ref near, ref far) && Slab(r.y, d.y, p.y, ref near, ref far) && Slab(r.z, d.z, p.z, ref near, ref far)) {
					nearest = near;
					hit.transform = o.transform;
				}
			}
			return hit.transform != null;
		}

		// Narrows [near, far] to where the ray lies within half a unit of centre on one axis.
		static bool Slab(float origin, float direction, float centre, ref float near, ref float far) {
			if (direction == 0) return Math.Abs(origin-centre) <= 0.5f;
			float t1 = (centre-0.5f-origin)/direction, t2 = (centre+0.5f-origin)/direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	// Records the texts drawn this frame, for the start to print; it clears them each frame.
	public static class GUI {
		public static GUISkin skin;
		public static Color color;
		public static List<string> drawn = new List<string>();

		public static void Label(Rect r, string text) { drawn.Add(text); }

		// True when this frame's Fire1 click lies in the rect; GUI rects count y from the top.
		public static bool Button(Rect r, string text) {
			drawn.Add(text);
			Vector3 m = Input.mousePosition;
			float y = Screen.height - m.y;
			return Input.GetButtonDown("Fire1") && m.x >= r.x && m.x <= r.x+r.width && y >= r.y && y <= r.y+r.height;
		}
	}
}
