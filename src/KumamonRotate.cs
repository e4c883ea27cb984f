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
			// Touches in the bottom 80 pixels are ignored so the rotation does not fight the Play
			// and Reset buttons.
			if(point.y > 80.0f){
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
