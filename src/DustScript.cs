/*
 * Stops the dust particles and destroys its own object 0.9 seconds after it starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DustScript : MonoBehaviour {
    public ParticleSystem dust;
    private void Start() {
        StartCoroutine(DeathToDust());
    }
    
    IEnumerator DeathToDust() {
        
        yield return new WaitForSeconds(0.9f);
        dust.Stop();
        DestroyImmediate(gameObject);
    }
}
