/*
 * A left click casts a 2D ray from this object toward the mouse's world point. On a hit, a
 * motorised HingeJoint2D on ropeShooter is connected to the body that was hit. LateUpdate then
 * draws a two-point line from ropeShooter to anchorTransform.
 */
using UnityEngine;

public class RopeShooter : MonoBehaviour {
	public LineRenderer lineRenderer;
	public GameObject ropeShooter;
	private HingeJoint2D rope;

	public Transform anchorTransform;

	public float mootorSpeed = 45;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			Fire ();
		}

	}

	void LateUpdate()
	{
		// The line appears only after the first successful hit, and nothing here disables it
		// again.
		if(rope)
		{	
			lineRenderer.enabled = true;
			lineRenderer.SetVertexCount(2);
			lineRenderer.SetPosition(0, ropeShooter.transform.position);
			lineRenderer.SetPosition(1,anchorTransform.position); 
		}
	}

	void Fire()
	{
		Vector3 firePosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		Vector3 shootPosition = transform.position;
		Vector3 direction = firePosition - shootPosition;

		// Raycast takes Vector2 arguments, so the z parts of the points are dropped. The distance
		// is unlimited, so the first collider along the ray is used.
		RaycastHit2D hit = Physics2D.Raycast (shootPosition, direction, Mathf.Infinity);
		if (hit.collider!=null) {
			// The first hit adds the joint to ropeShooter; later hits move that one joint.
			if (!rope)
				rope = ropeShooter.AddComponent<HingeJoint2D> ();
			// If the hit collider has no Rigidbody2D, this is null and the joint connects to a
			// fixed point in the world.
			rope.connectedBody = hit.rigidbody;
			rope.autoConfigureConnectedAnchor = false;

			// anchorTransform's world position is converted into this object's local space for the
			// joint anchor.
			Vector3 localAnchor = transform.InverseTransformPoint (anchorTransform.position);
			rope.anchor = new Vector2 (localAnchor.x, localAnchor.y);
			rope.connectedAnchor = new Vector2(0,0);

			rope.useMotor = true;
			// JointMotor2D is a struct, so it is copied, changed and assigned back for the new
			// speed to take effect.
			JointMotor2D motor = rope.motor;
			motor.motorSpeed = mootorSpeed;
			rope.motor = motor;
		}
	}
}
