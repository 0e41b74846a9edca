/*
 * Awake picks one index from 0 to 2 and gives every background and left-side renderer the sprite
 * at that index, so all of them match. Each sprite array needs at least three entries.
 */
using UnityEngine;

public class BackgroundChangeScript : MonoBehaviour {
    public SpriteRenderer[] backgroundSpriteRenderer;
    public SpriteRenderer[] leftSideSpriteRenderer;
    public Sprite[] backgroundSprites;
    public Sprite[] leftSideSprites;
	

	public void Awake () {
        int random = Random.Range(0, 3);
        foreach (SpriteRenderer s in backgroundSpriteRenderer) {
            s.sprite = backgroundSprites[random];
        }
        foreach(SpriteRenderer s in leftSideSpriteRenderer) {
            s.sprite = leftSideSprites[random];
        }
	}
	
	void Update () {
		
	}
}
