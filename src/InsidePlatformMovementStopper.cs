using UnityEngine;

public class InsidePlatformMovementStopper : MonoBehaviour {
    public bool notInTrigger = true;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// Stay rather than Enter keeps the flag false on every frame the player overlaps. B2 reads it
    /// to judge a landing.
    /// </summary>
    private void OnTriggerStay2D(Collider2D col) {
        if(col.tag == "Player") {
            notInTrigger = false;
        }
    }
    private void OnTriggerExit2D(Collider2D col) {
        if (col.tag == "Player") {
            notInTrigger = true;
        }
    }
}
