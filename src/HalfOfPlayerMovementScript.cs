/*
 * Copies Movementscript's backward and on-platform flags each frame, and on a collision spawns
 * dust when either is set. Touching a platform hands that platform's B2 and edge collider to
 * Movementscript and starts the pseudo-arrow rotating.
 */
using UnityEngine;

public class HalfOfPlayerMovementScript : MonoBehaviour {
    public Rigidbody2D rb;
    public GameObject dustParticleSystem;
    public bool makeDust;
    bool playerMovingOnPlatform;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        makeDust = Movementscript.instance.moveBackward;
        playerMovingOnPlatform = Movementscript.instance.isMovingOnPlatform;
	}

    private void OnCollisionEnter2D(Collision2D col) {
        if (makeDust || playerMovingOnPlatform)
        {
            makeDust = false;
            foreach (ContactPoint2D p in col.contacts)
            {
                Vector2 point = p.point;
                // Only contacts lower than the other object's y plus 3 get dust; makeDust is
                // re-copied from Movementscript next frame anyway.
                if (point.y < col.gameObject.transform.position.y + 3.0f)
                {
                    Instantiate(dustParticleSystem, new Vector3(point.x, point.y, 0), Quaternion.identity);
                }
            }
        }
        if(col.gameObject.tag == "PlatForm") {
            Movementscript.instance.b2 = col.gameObject.GetComponent<B2>();
            Movementscript.instance.b2EdgeCollider = col.gameObject.GetComponent<EdgeCollider2D>();
            Movementscript.instance.psedoArrowScript.isRotating = true;
        }

    }
    public void SetGravity(float f) {
        rb.gravityScale = f;
    }

   
}
