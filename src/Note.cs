/*
 * One timed chord: which panels flash, when, and for how long.
 */
using UnityEngine;

[System.Serializable]
public class Note{
	public float playTime;
	public Vector2[] playPanels;
	public float flashTime = 1.0f;
}
