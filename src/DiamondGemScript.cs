/*
 * Keeps about one gem in three, since Awake deactivates it when the roll is 0 or 1. The first
 * player contact plays the burst and sound, hides the gem, adds a diamond and disables its
 * collider.
 */
using UnityEngine;

public class DiamondGemScript : MonoBehaviour {
    public ParticleSystem boom;
    public SpriteRenderer mySR;
    public BoxCollider2D myBC;
    bool playOnce = true;
    private void Awake() {
        int random = Random.Range(0, 3);
        if(random < 2) {
            gameObject.SetActive(false);
        }
      
    }
    private void OnTriggerEnter2D(Collider2D col) {
        if (col.tag  ==  "Player" && playOnce) {
            playOnce = false;
            boom.Play();
            MusicAndSoundController.instance.PlaySounds(7);
            mySR.enabled = false;
            ScoreSystem.instance.AddDiamonds(1);
            myBC.enabled = false;
        }
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
