using UnityEngine;

public class TestScript : MonoBehaviour {
	public Rigidbody2D rb;
	public Transform rotateArround;
	public float speed;

	// Use this for initialization
	void Start () {
		// centerOfMass is in the body's local space, hence the inverse transform; it is refreshed
		// each frame as the target moves.
		rb.centerOfMass = rb.transform.InverseTransformPoint(rotateArround.position);
	}
	
	// Update is called once per frame
	void Update () {
		rb.centerOfMass = rb.transform.InverseTransformPoint(rotateArround.position);
		// Rotation is in degrees, so speed is degrees per second; 90 gives a quarter turn each
		// second.
		float angle = speed * Time.deltaTime;
		rb.MoveRotation(rb.rotation + angle);
	}
}
