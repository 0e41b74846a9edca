/*
 * Shows and toggles the music and sound settings, with a tick for each one that is on, and opens
 * the leaderboard and achievement screens. A toggle flips the flag in GameController, saves it,
 * has MusicAndSoundController reload its settings, and then re-reads the flags into the ticks.
 */
using UnityEngine;

public class SettingsMenuController : MonoBehaviour {

	public bool musicOn;
	public bool soundOn;

	public GameObject musicTickMark;
	public GameObject soundTickMark;

	// Use this for initialization
	void Start () 
	{
		InitializeVariables ();
	}

	private void PlayButtonSound()
	{
		MusicAndSoundController.instance.PlaySounds (0);
	}

	void InitializeVariables()
	{
		// These local copies are what the toggles test, so they are re-read after every change.
		musicOn = GameController.instance.isMusicOn;
		soundOn = GameController.instance.isSoundOn;
		musicTickMark.SetActive (musicOn);
		soundTickMark.SetActive (soundOn);
	}

	public void MusicOnButton()
	{
		if (musicOn)
		{
			GameController.instance.isMusicOn = false;
			GameController.instance.Save ();
			MusicAndSoundController.instance.InitialiseVariables ();
			InitializeVariables ();
			musicTickMark.SetActive (false);
		}
		else
		{
			// The click sound plays only after the setting is turned on and reloaded; turning a
			// setting off plays none.
			GameController.instance.isMusicOn = true;
			GameController.instance.Save ();
			MusicAndSoundController.instance.InitialiseVariables ();
			PlayButtonSound ();
			InitializeVariables ();
			musicTickMark.SetActive (true);
		}
	}

	public void SoundOnButton()
	{
		if (soundOn)
		{
			GameController.instance.isSoundOn = false;
			GameController.instance.Save ();
			MusicAndSoundController.instance.InitialiseVariables ();
			InitializeVariables ();
			soundTickMark.SetActive (false);
		}
		else
		{
			GameController.instance.isSoundOn = true;
			GameController.instance.Save ();
			MusicAndSoundController.instance.InitialiseVariables ();
			PlayButtonSound ();
			InitializeVariables ();
			soundTickMark.SetActive (true);
		}
	}

	public void LeaderBoardButton()
	{
		PlayButtonSound ();
		GPSAdapter.instance.ShowLeaderboardsUI ();
	}

	public void AchievementsButton()
	{
		PlayButtonSound ();
		GPSAdapter.instance.ShowAchievementsUI ();
	}

}
