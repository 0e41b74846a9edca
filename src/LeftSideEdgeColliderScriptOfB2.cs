/*
 * Stops the player as a failed landing on the second and each later time the player enters this
 * trigger.
 */
using UnityEngine;

public class LeftSideEdgeColliderScriptOfB2 : MonoBehaviour {
    public int collisionCounter;
    private void OnTriggerEnter2D(Collider2D col) {
        if(col.tag == "Player") {
            collisionCounter++;
            if(collisionCounter >= 2) {
                Movementscript.instance.StopMovingWhenUnsuccessfulCollision();
            }
        }
    }
}
