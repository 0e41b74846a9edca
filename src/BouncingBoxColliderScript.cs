/*
 * Counts collisions on a bouncing box. From the second one on, it stops the player as a failed
 * landing unless Movementscript marks the player safe. Leaving clears that flag, and
 * ChangeEdgeColiderSize moves the edge's first point to x = -600.
 */
using UnityEngine;

public class BouncingBoxColliderScript : MonoBehaviour {
    public int collisionCount;
    public bool isInfected;
    public EdgeCollider2D eC2D;

    void Start() {
	}
	
	void Update () {
		
	}
    private void OnCollisionEnter2D(Collision2D col) {
        collisionCount++;
        if (col.gameObject.tag == "Player" && collisionCount >= 2) {
           
            print("is safe " + Movementscript.instance.safe);
            
           
         if (  !Movementscript.instance.safe) {
               MusicAndSoundController.instance.PlaySounds(3); 
                print(Movementscript.instance.safe + "stoping player");
                Movementscript.instance.StopMovingWhenUnsuccessfulCollision();
            }
         

        }
        
    }
    private void OnCollisionExit2D(Collision2D col) {
        if(col.gameObject.tag == "Player") {
            Movementscript.instance.safe = false;
        }
    }
    public void ChangeEdgeColiderSize() {
        Vector2[] points = eC2D.points;
        points[0] = new Vector2(-600, 0);
        eC2D.points = points;
    }
}
