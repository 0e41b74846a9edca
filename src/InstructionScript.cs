/*
 * Shows or hides the attached object once, on Awake, based on the game count stored in
 * GameController's shared instance.
 */
using UnityEngine;

public class InstructionScript : MonoBehaviour
{
    private void Awake()
    {
        
        // A count from 0 to 56 keeps the object active; a count of 57 or more hides it.
        if (GameController.instance.noOfGamesPlayed < 57) 
        {
            
            gameObject.SetActive(true);
                     

        }
        else
        {
            
            gameObject.SetActive(false);
                     
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
