using UnityEngine;

public class PanelsScript : MonoBehaviour {
	public PanelScript panelPrefab;
	public PanelScript[] panels;
	public ScoreReaderScript reader;

	// Use this for initialization
	void Start () {
		// Panels get the reader here so their score and combo writes go to one shared object.
		for (int i=0; i<panels.Length; i++) {
			panels[i].reader = reader;
		}
	}
	
	// Update is called once per frame
	void Update () {
		RaycastHit hit = new RaycastHit();

		if (Input.GetButtonDown("Fire1")) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// Rays reach only 10 units, so panels must sit within that distance of the main
			// camera.
			if (Physics.Raycast (ray, out hit, 10)) {
				PanelScript ps = hit.transform.gameObject.GetComponent<PanelScript>();
				if (ps!=null) {
					Debug.Log("hit : "+ps.posX+","+ps.posY+" : "+ Time.time);
					ps.Tap();
				}

			}
		}
		// A touch taps once, in the frame it begins; a resting finger does not tap again.
		foreach (Touch t in Input.touches) {
			if (t.phase != TouchPhase.Began)
				continue;
			
			Ray ray = Camera.main.ScreenPointToRay(t.position);
			if (Physics.Raycast (ray, out hit, 10)) {
				PanelScript ps = hit.transform.gameObject.GetComponent<PanelScript>();
				if (ps!=null) {
					Debug.Log("touch : "+hit.transform.gameObject+" : "+Time.time);
					ps.Tap();
				}
			}
		}
	}
}
