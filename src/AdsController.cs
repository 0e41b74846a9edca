using System;
using UnityEngine;

/// <summary>
/// Asks the ads network whether a rewarded video is loaded and shows ads through it. Kept across
/// scene loads; a later copy destroys itself in Awake.
/// </summary>
public class AdsController : MonoBehaviour {

	public static AdsController instance;

	void Awake () {
		MakeSingleton ();
	}

	void MakeSingleton () {
		if (instance != null) {
			Destroy (gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad (gameObject);
		}
	}

	public bool CheckVideoAdLoaded () {
		return AdsNetwork.IsRewardedVideoLoaded ();
	}

	public void ShowRewardedVideo (Action onWatched) {
		AdsNetwork.ShowRewardedVideo (onWatched);
	}

	public void ShowInterstitial () {
		AdsNetwork.ShowInterstitial ();
	}
}
