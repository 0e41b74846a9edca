/*
 * Registers the building's x with PlatformInitiator on Awake and counts player trigger entries.
 * Only on the second entry, and only if altering is allowed, it sets Movementscript.moveBackward.
 */
using UnityEngine;

public class BuildingScript : MonoBehaviour {
    int collisionCount;
    BoxCollider2D myBC;
    bool canAlter = true;
    public void SetCollisionCount(int value) {
        collisionCount = value;
    }
    private void Awake() {
        myBC = GetComponent<BoxCollider2D>();
        PlatformInitiator.instance.SetBuildingPosition(transform.position.x);
    }
   
    private void OnTriggerEnter2D(Collider2D col) {
        if(col.tag == "Player") {
            collisionCount++;
            if(collisionCount == 2 && canAlter) {
                Movementscript.instance.moveBackward = true;
            }
        }
    }
    public void TurnOffBoxCollider() {
        myBC.enabled = false;
    }
    public void CanAlterPlayer(bool value) {
        canAlter = value;
    }
}
