/*
 * Ends the run when the player or an arrow enters the trigger: it stops firing, hides the rope
 * line and shows the death button. Arrows also play a failure sound and wait 0.1 s.
 */
using UnityEngine;

public class DeathScript : MonoBehaviour {


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter2D(Collider2D col) {
        if(col.tag == "Player") {
            GiveSomeTime();
        }
        else if(col.tag == "Arrow") {
            MusicAndSoundController.instance.PlaySounds(3);     
            Invoke("GiveSomeTime", 0.1F);
        }
         
        
       
    }

    void GiveSomeTime() {
        RopeGenerator.instance.canFire = false;
        RopeGenerator.instance.DisableLineRendere();
        GameSceneUIController.instance.TempDeathButton();
    }
}
