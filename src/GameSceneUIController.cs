/*
 * Drives the game scene's end-of-run menus: the death menu, a rate-us prompt, a one-more offer and
 * a free diamond gift. TempDeathButton is the entry point; it shows the death menu, refreshes the
 * gift button and may swap in the rate-us menu. The gift pays out directly once at least five
 * hours have passed since the cooldown start stored in PlayerPrefs under sysString; otherwise it
 * asks AdsAdapter for a rewarded video. Flags, the claim counter and diamonds live in
 * GameController and persist through its Save. Panel swaps fire an Exit trigger and hide the old
 * panel 0.7 seconds later through Invoke.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class GameSceneUIController : MonoBehaviour {

	public static GameSceneUIController instance;
	public GameObject deathMenu, oneMoreMenu;
	public Button freeVideoButton;
	public GameObject awardPanel;
	public ParticleSystem rewardParticles;
	/// <summary>
	/// Local copy of GameController's claim counter, read in Start and written back and saved after
	/// each reward; values 1 to 7 pick the fixed payouts in RewardAfterWatchingVideoAd.
	/// </summary>
	public int freeGiftAndVideoButtonClickCounter;
	/// <summary>
	/// True when a gift can be claimed without a video, that is after the cooldown has run out;
	/// drives the button sprite and whether the button can be clicked.
	/// </summary>
	public bool freeGiftAndVideoButtonStateChecker;
	public Sprite[] freeGiftAndVideoButtonSprite;
	public Text giftedDiamondText;
	public int fontSize;
	public Image freeGiftAndVideoButtonImage;
	public DateTime currentDate;
	public DateTime oldDate;
	public double totalHr;
	public DateTime currentDateForRateUs;
	public DateTime oldDateForRateUs;
	public double totalDaysForRateUs;

	bool onlyOnce = true;

	public bool share = true;

	public Animator shareButtonAnimator;
	public Animator FreeGiftAndVideoButtonAnimator;
	public RuntimeAnimatorController buttonAnimatorController;
	public AnimatorOverrideController dancingButtonController;
	public AnimationClip dancingButtonAnimationClip;
	public Animator oneMoreMenuAnimator,deathMenuAnimator,rateUsAnimator;
	public GameObject rateUsMenu;

	void Awake ()
	{
		// Only the first instance to wake registers itself; a later one keeps running but is not
		// reachable through instance.
		if (instance == null) 
		{
			instance = this;
		}
	}

	//Save the current time
	public void SetOldTime()
	{
		//Save the old time. 
		PlayerPrefs.SetString ("sysString", System.DateTime.Now.ToBinary ().ToString ());
		print ("Saving this date to prefs: " + System.DateTime.Now);
	}


	/// <summary>
	/// Sets totalDaysForRateUs to the days since the time stored under rateUsString, which must
	/// hold the ToBinary text of a DateTime, because an empty or non-numeric string makes
	/// Convert.ToInt64 throw.
	/// </summary>
	private void CheckCurrentTimeForRateUs()
	{
		currentDateForRateUs = System.DateTime.Now;
		DateTime savedDateForRateUs = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("rateUsString")));
		print ("oldDate: " + savedDateForRateUs);

		var difference = currentDateForRateUs.Subtract(savedDateForRateUs);
		totalDaysForRateUs = difference.TotalDays;
		print ("Difference: " + totalDaysForRateUs);
	}

	//Calculates how many hours have passed 
	public void CheckCurrentTime()
	{
		currentDate = System.DateTime.Now;
		// Reads back the text SetOldTime wrote; totalHr is fractional, so 4 hours 59 minutes gives
		// about 4.98 and keeps the gift locked in Start.
		DateTime savedDate = DateTime.FromBinary (Convert.ToInt64 (PlayerPrefs.GetString ("sysString")));

		var difference = currentDate.Subtract (savedDate);
		totalHr = difference.TotalHours;

	}


	private void PlayButtonSound()
	{
		MusicAndSoundController.instance.PlaySounds (0);
	}

	void Start () {

		freeGiftAndVideoButtonClickCounter = GameController.instance.freeGiftAndVideoButtonClickCounter;
		MusicAndSoundController.instance.PlayBGMusic ();

		// Below two claims no cooldown is checked, and the state flag keeps whatever value it
		// already had.
		if (freeGiftAndVideoButtonClickCounter >= 2) 
		{
			CheckCurrentTime ();
			if (totalHr >= 5) 
			{
				freeGiftAndVideoButtonStateChecker = true;
			} else {
				freeGiftAndVideoButtonStateChecker = false;
			}
		}

		// Started by name, so renaming ChangeImage breaks this and the other string-based
		// StartCoroutine calls, and the break only shows at run time.
		StartCoroutine ("ChangeImage");
	}


	IEnumerator ChangeImage()
	{
		yield return new WaitForSeconds (1);
		// Sprite 1 marks a claimable gift and sprite 0 the video path, so the array needs at least
		// two entries.
		if (freeGiftAndVideoButtonStateChecker) {
			freeGiftAndVideoButtonImage.sprite = freeGiftAndVideoButtonSprite [1];
		} else {
			freeGiftAndVideoButtonImage.sprite = freeGiftAndVideoButtonSprite [0];
		}

	}
	void Update () {
	}

	public void TempDeathButton()
	{
		deathMenu.SetActive (true);
		ScoreSystem.instance.OnDeath ();
		SetTheStateOfFreeVideoButton ();

		if (!GameController.instance.isRated) {
			TryToSetRateUsActive ();
		}
	}


	public void SetTheStateOfFreeVideoButton()
	{
		// The button is adjusted only when no video ad is loaded; then it is clickable just while
		// a free gift is due. With an ad loaded, its current state is kept.
		if (!AdsController.instance.CheckVideoAdLoaded()) {
			if (!freeGiftAndVideoButtonStateChecker) {
				freeVideoButton.interactable = false;
			} else if (freeGiftAndVideoButtonStateChecker) {
				freeVideoButton.interactable = true;
			}
		}
	}




	public void HomeButton()
	{
		PlayButtonSound ();
		SceneManager.LoadScene ("MainMenu");
	}

	public void TryToSetRateUsActive()
	{
		// Refreshes totalDaysForRateUs first. The branches are tried in order, and at most one
		// fires per death; the one that fires clears its flag and saves, so each prompt appears
		// once. Example: call_40 false, call_20 true and a score of 22 pick the second branch.
		CheckCurrentTimeForRateUs ();
		if (GameController.instance.call_40 && totalDaysForRateUs > 2 && GameController.instance.noOfGamesPlayed >= 40) {
			GameController.instance.call_40 = false;
			GameController.instance.Save ();
			rateUsMenu.SetActive (true);
			// The rate-us menu replaces the death menu: the death menu plays its Exit animation
			// and is hidden 0.7 seconds later.
			deathMenuAnimator.SetTrigger ("Exit");
			Invoke ("SetDeathMenuDeactive", 0.7f);
		} else if (GameController.instance.call_20 && ScoreSystem.instance.scoreCount >= 20) {
			GameController.instance.call_20 = false;
			GameController.instance.Save ();
			rateUsMenu.SetActive (true);
			deathMenuAnimator.SetTrigger ("Exit");
			Invoke ("SetDeathMenuDeactive", 0.7f);
		} else if (GameController.instance.call_25 && ScoreSystem.instance.scoreCount >= 25 && totalDaysForRateUs >= 7) {
			GameController.instance.call_25 = false;
			GameController.instance.Save ();
			rateUsMenu.SetActive (true);
			deathMenuAnimator.SetTrigger ("Exit");
			Invoke ("SetDeathMenuDeactive", 0.7f);
		} else if (GameController.instance.call_100 && ScoreSystem.instance.scoreCount >= 30 && GameController.instance.noOfGamesPlayed >= 100) {
			GameController.instance.call_100 = false;
			GameController.instance.Save ();
			rateUsMenu.SetActive (true);
			deathMenuAnimator.SetTrigger ("Exit");
			Invoke ("SetDeathMenuDeactive", 0.7f);
		} else if (GameController.instance.call_200 && ScoreSystem.instance.scoreCount >= 40 && GameController.instance.noOfGamesPlayed >= 200) {
			GameController.instance.call_200 = false;
			GameController.instance.Save ();
			rateUsMenu.SetActive (true);
			deathMenuAnimator.SetTrigger ("Exit");
			Invoke ("SetDeathMenuDeactive", 0.7f);
		} else if (GameController.instance.call_2weeks && totalDaysForRateUs >= 15 && ScoreSystem.instance.scoreCount >= 40) {
			GameController.instance.call_2weeks = false;
			GameController.instance.Save ();
			rateUsMenu.SetActive (true);
			deathMenuAnimator.SetTrigger ("Exit");
			Invoke ("SetDeathMenuDeactive", 0.7f);
		}

		// Once all six flags are cleared, no prompt can fire again, so the player is marked rated
		// and TempDeathButton stops calling this.
		if (!GameController.instance.call_40 && !GameController.instance.call_20 && !GameController.instance.call_25 && !GameController.instance.call_100 && !GameController.instance.call_200 && !GameController.instance.call_2weeks) {
			GameController.instance.isRated = true;
			GameController.instance.Save ();
		}
	}

	public void RateUsMenuCloseButton()
	{
		PlayButtonSound ();
		rateUsAnimator.SetTrigger ("Exit");
		deathMenu.SetActive (true);
		Invoke ("SetRateUsMenuDeactive", 0.7f);
	}

	void SetRateUsMenuDeactive()
	{
		rateUsMenu.SetActive (false);
	}

	public void RateUsButtonFunctionality()
	{
		PlayButtonSound ();
		Application.OpenURL("market://details?id=com.renlero.arrowswings");   
		GameController.instance.isRated = true;
		GameController.instance.Save ();
		rateUsAnimator.SetTrigger ("Exit");
		deathMenu.SetActive (true);
		Invoke ("SetRateUsMenuDeactive", 0.7f);		
	}

	public void ReloadButton()
	{
		PlayButtonSound ();
		SceneManager.LoadScene ("Game");
	}

	public void FreeGiftButton()
	{

		if (oneMoreMenu.activeInHierarchy) 
		{
			OneMoreMenuCloseButton ();
		}

		
		// A due gift is paid at once and the button refreshed; otherwise the claim goes through a
		// rewarded video.
		if (freeGiftAndVideoButtonStateChecker) {
			RewardAfterWatchingVideoAd ();
			SetTheStateOfFreeVideoButton ();
		} else {
			AdsAdapter.instance.TryToDisplayVideoRewardAd ();
		}
	}


	public void RewardAfterWatchingVideoAd()
	{
		PlayButtonSound ();

		// A claim with the counter below 8 restarts the five-hour cooldown here; from 8 on, the
		// default branch restarts it instead.
		if (freeGiftAndVideoButtonStateChecker && freeGiftAndVideoButtonClickCounter < 8 ) {
			freeGiftAndVideoButtonStateChecker = false;
			SetOldTime ();
			StartCoroutine ("ChangeImage");
		}

		// Counters 1 to 7 pay 60, 50, 45, 40, 40, 35 and 30 diamonds and advance by one. Example:
		// counter 3 pays 45 and becomes 4.
		switch (freeGiftAndVideoButtonClickCounter) {
			case 1:
				freeGiftAndVideoButtonClickCounter++;
				PerformRewardAnimation (60);
				ScoreSystem.instance.AddDiamonds (60);
				break;
			case 2:
				freeGiftAndVideoButtonClickCounter++;
			PerformRewardAnimation (50);
			ScoreSystem.instance.AddDiamonds (50);
				break;
			case 3:
				freeGiftAndVideoButtonClickCounter++;
			PerformRewardAnimation (45);
			ScoreSystem.instance.AddDiamonds (45);
				break;
			case 4:
				freeGiftAndVideoButtonClickCounter++;
			PerformRewardAnimation (40);
			ScoreSystem.instance.AddDiamonds (40);
				break;
			case 5:
				freeGiftAndVideoButtonClickCounter++;
			PerformRewardAnimation (40);
			ScoreSystem.instance.AddDiamonds (40);
				break;
			case 6:
				freeGiftAndVideoButtonClickCounter++;
			PerformRewardAnimation (35);
			ScoreSystem.instance.AddDiamonds (35);
				break;
			case 7:
				freeGiftAndVideoButtonClickCounter++;
		
			PerformRewardAnimation (30);
			ScoreSystem.instance.AddDiamonds (30);
				break;

		// Any counter outside 1 to 7 is not advanced. Random.Range with int bounds excludes the
		// upper one, so a due gift pays 20 to 23 and any other claim 10 to 12.
		default:
				if (freeGiftAndVideoButtonStateChecker) {
					freeGiftAndVideoButtonStateChecker = false;
					SetOldTime ();
					StartCoroutine ("ChangeImage");
					int value = UnityEngine.Random.Range (20, 24);
					PerformRewardAnimation (value);
					ScoreSystem.instance.AddDiamonds (value);	
				} else {
					int value = UnityEngine.Random.Range (10, 13);
					PerformRewardAnimation (value);
					ScoreSystem.instance.AddDiamonds (value);
				}

			break;
	}

		GameController.instance.freeGiftAndVideoButtonClickCounter = freeGiftAndVideoButtonClickCounter;
		GameController.instance.Save ();
		
	}

	void PerformRewardAnimation (int value)
	{
		giftedDiamondText.text = "+" + value.ToString ();
		awardPanel.SetActive (true);
		rewardParticles.gameObject.SetActive (true);
		rewardParticles.Play ();
		StartCoroutine ("DeactivateParticleSystemAndAwardPanel");
	}

	public void ShareButton()
	{
		PlayButtonSound ();
		ScreenShot.instance.Share ();	
	}

	public void AchievementsButton()
	{
		PlayButtonSound ();
		GPSAdapter.instance.ShowAchievementsUI ();
	}

	public void LeaderBoardButton()
	{
		PlayButtonSound ();
		GPSAdapter.instance.ShowLeaderboardsUI ();
	}

	public void SetDiamondFont()
	{
	}

	IEnumerator DeactivateParticleSystemAndAwardPanel ()
	{
		yield return new WaitForSeconds (4);


		// After the first reward in a scene, when a video ad is loaded, the one-more offer
		// replaces the death menu; onlyOnce keeps it from returning until the scene reloads.
		if (AdsController.instance.CheckVideoAdLoaded () && onlyOnce) {
			oneMoreMenu.SetActive (true);
			deathMenuAnimator.SetTrigger ("Exit");
			Invoke ("SetDeathMenuDeactive", 0.7f);
			onlyOnce = false;
		}


		rewardParticles.gameObject.SetActive (false);
		awardPanel.SetActive (false);
	}


	public void OneMoreMenuCloseButton()
	{
		PlayButtonSound ();
		oneMoreMenuAnimator.SetTrigger ("Exit");
		deathMenu.SetActive (true);
		Invoke ("SetOneMoreMenuDeactive", 0.7f);
	}

	void SetOneMoreMenuDeactive()
	{
		oneMoreMenu.SetActive (false);
	}

	void SetDeathMenuDeactive()
	{
		deathMenu.SetActive (false);
	}
}
