/*
 * Moves the arrow forward from a coroutine started on each enable. When it touches a collider
 * tagged "Building", it stops, plays a hit sound and records where it hit. It then picks an
 * oscillation limit from the sign of that point's y, unparents Movementscript's object, calls Move
 * and deactivates itself. ResetPosition copies the pose of psedoArrow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArrowMovement_2 : MonoBehaviour {
	public B1 b1;

	public Transform psedoArrow;
	public float speed=3.2f;
	public bool isMoving = true;

	public Vector3 arrowHitPosition;
	public int positiveHitOscilationLimits;
	public int negativeHitOscilationLimit;

	public Transform Target, Projectile;

	Transform myTransform;

	public float firingAngle = 45.0f, gravity = 9.8f;

	void Awake(){
		myTransform = transform;
	}

	// Use this for initialization
	void OnEnable () {
		// isMoving is reset here, so the coroutine restarts on every enable, including after a hit
		// has deactivated the arrow.
		isMoving = true;
		if(isMoving)
			StartCoroutine ("MoveArrow");
	}

	void Update()
	{
	}


	public IEnumerator MoveArrow() {
			
		while (isMoving) {			
			// Translate works in local space by default, so the arrow travels along its own right
			// axis; at speed 3.2 and 60 fps that is about 0.053 units per frame.
			transform.Translate (Vector2.right * speed * Time.deltaTime);
			yield return 0;		
		 }
	
	}


	void OnTriggerEnter2D(Collider2D col){
		
		if (col.tag == "Building") {
			MusicAndSoundController.instance.PlaySounds (soundName.arrowHit);
			// Clearing the flag ends MoveArrow's loop on its next pass.
			isMoving = false;
			arrowHitPosition = this.transform.position;

			// A hit at exactly y = 0 takes the negative limit.
			if (arrowHitPosition.y > 0)
				Movementscript.instance.SetOsilationLimit (positiveHitOscilationLimits);
			else
				Movementscript.instance.SetOsilationLimit (negativeHitOscilationLimit);

			Movementscript.instance.gameObject.transform.parent = null;
			Movementscript.instance.Move ();
			// Deactivating the object also stops its coroutines.
			gameObject.SetActive (false);
		}
	}

	public void ResetPosition(){

		transform.position = psedoArrow.position;
		transform.rotation = psedoArrow.rotation;
	}

	public Vector3 GetArrowPosition(){

		return arrowHitPosition;
	}
	public void KillArrow(){

	}
}
