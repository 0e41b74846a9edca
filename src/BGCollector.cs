/*
 * Deactivates background and grass-line pieces entering its trigger so BGSpawner can reuse them,
 * and destroys anything else.
 */
using UnityEngine;

public class BGCollector : MonoBehaviour {
	
	void Start () {
	}
	
	private void OnTriggerEnter2D(Collider2D target) {
        if (target.tag == "Background" || target.tag == "GrassLine") { 
            target.gameObject.SetActive(false);
        }
        else { 
            Destroy(target.gameObject);
        }
		
	}
    void Update () {
		
	}
}
