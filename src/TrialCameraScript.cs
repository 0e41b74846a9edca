using UnityEngine;

public class TrialCameraScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Keeps the visible width at 720 units: half-width is size times aspect, so at 16:9 the
		// size is 202.5.
		Camera.main.orthographicSize = 360f / Camera.main.aspect;
	}
}
