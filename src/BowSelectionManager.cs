using UnityEngine;

public class BowSelectionManager : MonoBehaviour
{
    public Sprite[] bows;
    int selectedWeapon;
    public SpriteRenderer bowSpriteRendere;
    // Start is called before the first frame update
    void Start()
    {
        InitiateVariables();
    }

    private void InitiateVariables() {
        // The stored index is used directly, so it must stay within the bows array.
        selectedWeapon = GameController.instance.selectedWeapon;
        bowSpriteRendere.sprite = bows[selectedWeapon];
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
