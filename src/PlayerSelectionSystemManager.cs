/*
 * Reskins the player by swapping each child sprite for the same-named sprite from the selected
 * character's sheet under Resources/Characters.
 */
using UnityEngine;
using System;

public class PlayerSelectionSystemManager : MonoBehaviour {

    string[] PLAYER_NAMES = new string[]{ "Character_1" , "Character_2" , "Character_3" , "Character_4" , "Character_5" ,
                                  "Character_6" , "Character_7" , "Character_8", "Character_9", "Character_10" , "Character_11" ,"Character_12"};

    public string spriteSheetName;
    int selectedPlayer;

	// Use this for initialization
	void Start ()
    {
        InitiateVariables();
		
	}

    void InitiateVariables()
    {
        selectedPlayer = GameController.instance.selectedPlayer;
        // selectedPlayer must be 0 to 11 to index the twelve names.
        spriteSheetName = PLAYER_NAMES[selectedPlayer];
        ChangePlayerSprites();
    }

    void ChangePlayerSprites()
    {

        Sprite[] spriteArr = Resources.LoadAll<Sprite>("Characters/" + spriteSheetName);
        
       

        var spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
        foreach (var item in spriteRenderers)
        {
            
            string spriteName = item.sprite.name;
            // Matching is by sprite name; a renderer with no match in the sheet keeps its current
            // sprite.
            var newSprite = Array.Find(spriteArr, sprite => sprite.name == spriteName );

            if(newSprite)
            {
                item.sprite = newSprite;
            }
            
        }
    }
}
