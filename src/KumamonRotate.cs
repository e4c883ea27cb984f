using UnityEngine;

public class KumamonRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// シングルタッチ
		if(Input.touchCount == 1)
		{
			Touch t = Input.touches[0];

			Vector2 point = t.position;
			// Touches in the bottom 15% of the screen, where the Play and Reset buttons sit, are
			// ignored so the rotation does not fight them.
			if(point.y > Screen.height * 0.15f){
				transform.Rotate(Vector3.up * t.deltaPosition.x );
				transform.Rotate(Vector3.left * t.deltaPosition.y );
			}

		}
		else if(Input.touchCount == 2)
		{ //マルチタッチ
			// A second finger turns the model back to face the world origin.
			transform.LookAt(Vector3.zero);
		}
	}
}
