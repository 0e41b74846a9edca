using UnityEngine;

public class SwingPositionDetector : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Runs on every physics step while touching a SwingPosition collider, not just once.
	/// </summary>
	void OnTriggerStay2D (Collider2D col) {
		if (col.tag == "SwingPosition") {
			Movementscript.instance.WhetherMoveOnPlatform(false);
		}
	}
}
