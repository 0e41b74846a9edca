using UnityEngine;

public class GenevineCollisionDetector : MonoBehaviour {
    public int collisioCount;
    public bool isGenivineCollision;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    private void OnTriggerEnter2D(Collider2D col) {
       if(col.tag == "PlatForm") {
            collisioCount++;
        }
        // Turns true from the second platform entry and is never reset here.
        if(collisioCount >= 2) {
            isGenivineCollision = true;
        }
    }
}
