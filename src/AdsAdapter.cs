using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Decides which ads show. A watched video pays where it was asked for: the free gift in the Game
/// scene, the shop's free diamonds in MainMenu. Interstitials stop once a purchase turns ads off.
/// Kept across scene loads; a later copy destroys itself in Awake.
/// </summary>
public class AdsAdapter : MonoBehaviour {

	public static AdsAdapter instance;

	bool displayAds;

	void Awake () {
		MakeSingleton ();
	}

	void Start () {
		UpdateTheStateOfDisplayAdsInCasePurchaseHappens ();
	}

	void MakeSingleton () {
		if (instance != null) {
			Destroy (gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad (gameObject);
		}
	}

	public void UpdateTheStateOfDisplayAdsInCasePurchaseHappens () {
		displayAds = GameController.instance.displayAds;
	}

	public void TryToDisplayInterstitial () {
		if (displayAds) {
			AdsController.instance.ShowInterstitial ();
		}
	}

	public void TryToDisplayVideoRewardAd () {
		if (AdsController.instance.CheckVideoAdLoaded ()) {
			AdsController.instance.ShowRewardedVideo (RewardAfterWatchingVideoAd);
		}
	}

	void RewardAfterWatchingVideoAd () {
		if (SceneManager.GetActiveScene ().name == "Game") {
			GameSceneUIController.instance.RewardAfterWatchingVideoAd ();
		} else {
			MainMenuUiController.instance.sMC.RewardAfterWatchingVideoAdd ();
		}
	}
}
