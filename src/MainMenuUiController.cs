/*
 * Runs the main menu: it shows the saved diamond total, opens the settings, heroes, bows and shop
 * panels, and links out to social pages and the store. Each close button fires the panel's Exit
 * trigger and hides the panel 0.7 seconds later through Invoke by method name. Diamonds are read
 * from GameController in Start and again through SetDiamonds, which PlayerMenuController calls
 * after each click. AddDiamonds changes the shown count, GameController's balance and its lifetime
 * total together, and advances the three diamond achievements.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuUiController : MonoBehaviour {

	public GameObject bowsPanel;
	public GameObject heroesPanel;
	public GameObject settingsPanel;
	public GameObject shopPanel;
	public GameObject oneMorePanel;
	public Text diamondCountText;
	public int diamondCount;
	public int fontSize;
	public ShopMenuController sMC;
	public static MainMenuUiController instance;
	public Animator bowsPanelAnimator;
	public Animator heroesPanelAnimator;
	public Animator settingsPanelAnimator;
	public Animator shopPanelAnimator;
	public AnimationClip entryAnimationClip;
	public Animator oneMoreMenuAnimator;

	void Awake ()
	{
		if (instance == null) 
		{
			instance = this;
		}
	}

	void Start ()
	{
		diamondCount = GameController.instance.diamonds;
		diamondCountText.text = diamondCount.ToString ();
		// The main menu silences the background music that the game scene starts.
		MusicAndSoundController.instance.StopBGMusic ();
	}

	public void SetDiamonds()
	{
		diamondCount = GameController.instance.diamonds;
		diamondCountText.text = diamondCount.ToString ();
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}

	public void PlayButton()
	{
		SceneManager.LoadScene ("Game");
	}

	private void PlayButtonSound()
	{
		MusicAndSoundController.instance.PlaySounds (0);
	}

	public void TwitterButton()
	{
		PlayButtonSound ();
		Application.OpenURL ("https://twitter.com/RenleRo");
	}

	public void FaceBookButton()
	{
		PlayButtonSound ();
		Application.OpenURL ("https://www.facebook.com/RenleRo/");
	}

	public void SettingsButton()
	{
		PlayButtonSound ();
		settingsPanel.SetActive (true);
	}

	public void SelectPlayerButton()
	{
		PlayButtonSound ();
		heroesPanel.SetActive (true);
	}

	public void SelectBowButton()
	{
		PlayButtonSound ();
		bowsPanel.SetActive (true);
	}

	public void RateUsButton()
	{
		PlayButtonSound ();
		Application.OpenURL("market://details?id=com.renlero.arrowswings");  
	}

	public void ShopButton()
	{
		PlayButtonSound ();

		// The shop's video button state is refreshed before the panel appears.
		sMC.SetTheStateOfFreeVideoButton ();
		shopPanel.SetActive (true);
	}

	public void BowsPanelCloseButton()
	{
		PlayButtonSound ();
		bowsPanelAnimator.SetTrigger ("Exit");
		// Invoke looks the method up by name, so renaming SetBowsPanelInactive or its siblings
		// breaks closing, and the break only shows at run time.
		Invoke ("SetBowsPanelInactive", 0.7f);
	}

	void SetBowsPanelInactive()
	{
		bowsPanel.SetActive (false);
	}

	void SetHeroesPanelInactive()
	{
		heroesPanel.SetActive (false);
	}

	void SetSettingsPanelInactive()
	{
		settingsPanel.SetActive (false);
	}

	void SetShopPanelDeActive()
	{
		shopPanel.SetActive (false);
	}

	public void HeroesPanelCloseButton()
	{
		PlayButtonSound ();
		heroesPanelAnimator.SetTrigger ("Exit");
		Invoke ("SetHeroesPanelInactive", 0.7f);
	}

	public void SettingPanelPanelCloseButton()
	{
		PlayButtonSound ();
		settingsPanelAnimator.SetTrigger ("Exit");
		Invoke ("SetSettingsPanelInactive", 0.7f);
	}

	public void ShopPanelCloseButton()
	{
		PlayButtonSound ();
		shopPanelAnimator.SetTrigger ("Exit");
		Invoke ("SetShopPanelDeActive", 0.7f);
	}


	public void AddDiamonds(int value)
	{
		// Example: 120 shown plus 50 gives 170, and each of the three diamond achievements
		// advances by 50.
		diamondCount += value;
		diamondCountText.text = diamondCount.ToString ();
		GameController.instance.diamonds += value;

		GameController.instance.totalDiamondCounter += value;
		GPSAdapter.instance.IncrementAchievement (GPSID.achievement_collect_5_diamonds, value);
		GPSAdapter.instance.IncrementAchievement (GPSID.achievement_collect_100_diamonds, value);
		GPSAdapter.instance.IncrementAchievement (GPSID.achievement_collect_10000_diamonds, value);
	}

	public void SetDiamondFont()
	{
		// Integer division by the smaller screen side: 1080 by 1920 with fontSize 20 gives 54,
		// while a fontSize of 0 throws DivideByZeroException.
		diamondCountText.fontSize = Mathf.Min (Screen.width,Screen.height) / fontSize;
	}
}
