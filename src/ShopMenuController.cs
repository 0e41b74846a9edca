/*
 * Handles shop actions that change saved progress. The purchase handlers grant diamonds or unlock
 * every player or bow, turn off displayAds, save through GameController, refresh the matching menu
 * and then notify AdsAdapter. The free video flow starts with FreeDiamondsButton.
 * RewardAfterWatchingVideoAdd then pays a reward chosen by a click counter, shows it with a
 * four-second panel and particle burst, and stores the advanced counter back in GameController.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShopMenuController : MonoBehaviour {

	/// <summary>
	/// A local copy read in Start. Rewards advance this copy, then write it back to GameController
	/// before saving.
	/// </summary>
	public int freeGiftAndVideoButtonClickCounter;
	public Text giftedDiamondText;
	public GameObject awardPanel;
	public ParticleSystem rewardParticles;
	public int fontSize;
	public Button freeVideoButton;

	// Use this for initialization
	void Start () {
		freeGiftAndVideoButtonClickCounter = GameController.instance.freeGiftAndVideoButtonClickCounter;
	}

	void PlayButtonSound () {
		MusicAndSoundController.instance.PlaySounds(0);
	}
	public void BuyThousandDiamondButton(){
		// Set before Save, so the flag is on disk by the time AdsAdapter is told about the
		// purchase.
		GameController.instance.displayAds = false;
		GameController.instance.diamonds += 1000;
		// totalDiamondCounter rises with the balance, and BowMenuController does not lower it when
		// diamonds are spent.
		GameController.instance.totalDiamondCounter += 1000;
		GPSAdapter.instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_1");
		GPSAdapter.instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_2");
		
		GameController.instance.Save();
		MainMenuUiController.instance.SetDiamonds();	

		AdsAdapter.instance.UpdateTheStateOfDisplayAdsInCasePurchaseHappens();
	}

	public void BuyTenThousandDiamondButton(){
		GameController.instance.displayAds = false;
		GameController.instance.diamonds += 10000;
		GameController.instance.totalDiamondCounter += 10000;
		GPSAdapter.instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_3");
		GameController.instance.Save();
		MainMenuUiController.instance.SetDiamonds();	

		AdsAdapter.instance.UpdateTheStateOfDisplayAdsInCasePurchaseHappens();

	}

	public void UnlockAllPlayerButton(){
		GameController.instance.displayAds = false;
		// A new twelve-entry array replaces the old one, and the count is set to 12 to match its
		// length.
		GameController.instance.players = new bool[]{true, true, true, true, true, true, true, true, true, true, true, true};
		GameController.instance.noOfPlayersUnlocked = 12;
		GPSAdapter.instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_4");
		GPSAdapter.instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_5");
		GameController.instance.Save();
		PlayerMenuController.instance.InitiateVariables();

		AdsAdapter.instance.UpdateTheStateOfDisplayAdsInCasePurchaseHappens();
	}
		
	public void UnlockAllBowsButton(){
		GameController.instance.displayAds = false;
		// BowMenuController still holds a reference to the old array, so InitiateVariables must
		// run afterward to pick up this one.
		GameController.instance.weapons = new bool[]{true, true, true, true, true, true, true, true, true, true, true, true};
		GameController.instance.noOfBowsUnlocked = 12;
		GPSAdapter.instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_6");
		GPSAdapter.instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_7");
		GameController.instance.Save();
		BowMenuController.instance.InitiateVariables();

		AdsAdapter.instance.UpdateTheStateOfDisplayAdsInCasePurchaseHappens();
	}
	//######################################### FREE DIAMOND BUTTON FUNCTIONALITY ###################################################//
	public void SetTheStateOfFreeVideoButton(){
		// The button is clickable only while a video ad is loaded.
		if (AdsController.instance.CheckVideoAdLoaded()) {
			freeVideoButton.interactable = true;

		} else {
			freeVideoButton.interactable = false;


		}
	}
	#region  ###################### FREE DIAMONDS BUTTON: Video Ad ##################################

	public void FreeDiamondsButton(){
		AdsAdapter.instance.TryToDisplayVideoRewardAd();	
	}
	public void RewardAfterWatchingVideoAdd(){
		PlayButtonSound();
		// Counter values 1 to 7 pay 60, 50, 45, 40, 40, 35 and 30 and move on to the next step,
		// while from 8 on the counter stays put. Example: a saved counter of 3 pays 45 and becomes
		// 4.
		switch (freeGiftAndVideoButtonClickCounter){
		case 1:
			freeGiftAndVideoButtonClickCounter ++;
			PerformRewardAnimation(60);
			MainMenuUiController.instance.AddDiamonds(60);
			break;
		case 2:
			freeGiftAndVideoButtonClickCounter ++;
			PerformRewardAnimation(50);
			MainMenuUiController.instance.AddDiamonds(50);
			break;
		case 3:
			freeGiftAndVideoButtonClickCounter ++;
			PerformRewardAnimation(45);
			MainMenuUiController.instance.AddDiamonds(45);
			break;
		case 4:
			freeGiftAndVideoButtonClickCounter ++;
			PerformRewardAnimation(40);
			MainMenuUiController.instance.AddDiamonds(40);
			break;
		case 5:
			freeGiftAndVideoButtonClickCounter ++;
			PerformRewardAnimation(40);
			MainMenuUiController.instance.AddDiamonds(40);
			break;
		case 6:
			freeGiftAndVideoButtonClickCounter ++;
			PerformRewardAnimation(35);
			MainMenuUiController.instance.AddDiamonds(35);
			break;
		case 7:
			freeGiftAndVideoButtonClickCounter ++;
			PerformRewardAnimation(30);
			MainMenuUiController.instance.AddDiamonds(30);
			break;
		default:
			// The integer Random.Range leaves out its upper bound, so the reward is 12 to 16.
			int reward = Random.Range(12,17);
			PerformRewardAnimation(reward);
			MainMenuUiController.instance.AddDiamonds(reward);
			break;
		}
		GameController.instance.freeGiftAndVideoButtonClickCounter = freeGiftAndVideoButtonClickCounter;
		GameController.instance.Save();
	}
	#endregion
	public void SetDiamondFont(){

	}

	void PerformRewardAnimation(int value){
		giftedDiamondText.text = "+" + value.ToString();
		awardPanel.SetActive(true);
		rewardParticles.gameObject.SetActive(true);
		rewardParticles.Play ();
		// Started by name. Each call runs its own coroutine, so each of several overlapping
		// rewards hides the panel four seconds after it began.
		StartCoroutine ("DeactivateParticleSystemAndAwardPanel");
	}

	IEnumerator DeactivateParticleSystemAndAwardPanel(){
		yield return new WaitForSeconds(4);
		rewardParticles.gameObject.SetActive(false);
		awardPanel.SetActive(false);
	}
}
