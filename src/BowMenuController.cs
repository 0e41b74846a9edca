/*
 * Runs the bow selection menu from the shared GameController state. InitiateVariables copies the
 * selected index, diamond count and ownership flags, then shows a tick on the selected bow and
 * either its icon or the lock sprite on each button. WeaponButtonFunction finds the pressed button
 * by name, then selects an owned bow or buys a locked one for 200 diamonds. After that it reports
 * achievement progress, saves, and runs InitiateVariables again to redraw.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BowMenuController : MonoBehaviour {

	public static BowMenuController instance;
	public Sprite weaponLockSprite;
	public Sprite[] weaponIcons; 
	public GameObject[] weaponTickMark;
	public Button[] weaponButtons;
	int selectedWeapon;
	int diamonds;
	bool[] weapons;

	void PlayButtonSound () {
		MusicAndSoundController.instance.PlaySounds(0);
	}
	void PlayFailSound() {
		MusicAndSoundController.instance.PlaySounds(3);
	}
		
	// Use this for initialization
	void Awake(){
		// The first instance stays as the one ShopMenuController refreshes, and any later copy
		// destroys itself.
		if(instance != null){
			Destroy(gameObject);
		}
		else{
			instance = this;
		}
	}
	void Start(){
		InitiateVariables();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void InitiateVariables(){
		selectedWeapon = GameController.instance.selectedWeapon;
		diamonds = GameController.instance.diamonds;
		// This is the same array object GameController holds, so a change made through either
		// reference is seen by both until GameController assigns a new array.
		weapons = GameController.instance.weapons;

		//# Activate tick on the button
		// Display the state and icon of the bow button 
		weaponTickMark[selectedWeapon].SetActive(true);
		// weaponTickMark and weaponButtons, and weaponIcons for owned bows, need at least
		// weapons.Length entries, or the indexing throws.
		for (int i=0; i < weapons.Length; i++){
			if (i != selectedWeapon){
				weaponTickMark[i].SetActive(false);
			}
		}
		for (int i=0; i < weapons.Length; i++){
			if (weapons[i]) {
				weaponButtons[i].image.sprite = weaponIcons[i];
			} else {
				weaponButtons[i].image.sprite = weaponLockSprite;
				
			}
		}
	}

	public void WeaponButtonFunction(){
		for (int i=0; i < weapons.Length; i++){
			// The match is on the name of the currently selected object, so button names must be
			// unique.
			if (EventSystem.current.currentSelectedGameObject.name == weaponButtons[i].name) {
				if (weapons[i]) {
					PlayButtonSound();
					if (selectedWeapon != i) {
						GameController.instance.selectedWeapon = i;
						GameController.instance.Save ();
						InitiateVariables();
						//# Activate tick on the button
						weaponTickMark[selectedWeapon].SetActive(true);
						for (int n=0; n < weapons.Length; n++){
							if (n != selectedWeapon){
								weaponTickMark[n].SetActive(false);
							}
						}
					}
				
				}else {
					diamonds = GameController.instance.diamonds;
					// Example: 250 diamonds leaves 50 after the purchase, while 199 takes the fail
					// branch and nothing changes.
					if (diamonds >= 200){
						PlayButtonSound();
						GameController.instance.diamonds -= 200;
						GameController.instance.weapons[i] = true;
						GameController.instance.selectedWeapon = i;
						GameController.instance.noOfBowsUnlocked ++;
						GPSAdapter.instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_6", 1);
						GPSAdapter.instance.IncrementAchievement("YOUR_ACHIEVEMENT_ID_7", 1);
						GameController.instance.Save();
						InitiateVariables();
						//# Activate tick on the button
						weaponTickMark[selectedWeapon].SetActive(true);
						for (int n=0; n < weapons.Length; n++){
							if (n != selectedWeapon){
								weaponTickMark[n].SetActive(false);
							}
						}
					} else {
						print("Not Enough diamonds");
						PlayFailSound();
					}
				}
			}
		}
		MainMenuUiController.instance.SetDiamonds();
	}
}
