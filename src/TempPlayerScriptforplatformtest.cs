/*
 * Moves a 2D rigidbody from input. FixedUpdate refreshes the grounded flag from a point overlap
 * and sets horizontal velocity, while Update applies an upward impulse only when grounded.
 */
using UnityEngine;

public class TempPlayerScriptforplatformtest : MonoBehaviour {

	public LayerMask whatIsGround;
	public Transform groundCheck;
	public bool isGrounded;
	public float jumpForce;
	public float speed;

	private Rigidbody2D rb;
	
	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetButtonDown("Jump") && isGrounded){
			rb.AddForce(Vector2.up * jumpForce, ForceMode2D.Impulse);
			isGrounded = false;
		}
	}

	void FixedUpdate(){
		isGrounded = Physics2D.OverlapPoint(groundCheck.position, whatIsGround);

		float horizontalAxix = Input.GetAxis("Horizontal");
		// Keeping the current vertical velocity leaves gravity and the jump impulse in effect.
		Vector3 velocity = new Vector3 (horizontalAxix * speed, rb.velocity.y,0);
		rb.velocity = velocity;
	}
}
