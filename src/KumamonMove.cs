using UnityEngine;

public class KumamonMove : MonoBehaviour {
	public GameObject kuma;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void KumaMove(string anim){
		// PlayMode.StopAll stops every other clip on the model first, so each tap restarts the
		// mascot animation cleanly.
		kuma.animation.Play(anim, PlayMode.StopAll);
	}
}
