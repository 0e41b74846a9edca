/*
 * Runs the hero selection panel: each hero button shows its icon when unlocked or a lock sprite
 * otherwise, and a tick marks the selected hero. Clicking an unlocked hero selects it; clicking a
 * locked one buys and selects it for 200 diamonds. Each change is written to GameController and
 * saved, after which InitiateVariables rebuilds the panel and the main menu's diamond text is
 * refreshed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class PlayerMenuController : MonoBehaviour {

	public static PlayerMenuController instance;

	public Sprite playerLockSprite;

	public Sprite[] playerIcons;
	public GameObject[] playerTickMark;

	public Button[] playerButtons;

	int selectedPlayer;

	int diamonds;

	bool[] players;	

	void Awake ()
	{
		// Unlike the other menus, a second instance destroys itself, so instance stays on the
		// first.
		if (instance != null) 
		{
			Destroy (gameObject);
		} else 
		{
			instance = this;
		}

	}
	// Use this for initialization
	void Start () 
	{
		InitiateVariables ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	private void PlayButtonSound()
	{
		MusicAndSoundController.instance.PlaySounds (0);
	}

	private void PlayFailSound()
	{
		MusicAndSoundController.instance.PlaySounds (3);
	}

	public void InitiateVariables ()
	{
		selectedPlayer = GameController.instance.selectedPlayer;
		diamonds = GameController.instance.diamonds;
		print (diamonds);
		players = GameController.instance.players;
		// playerTickMark, playerButtons and playerIcons are indexed by hero, so each needs at
		// least players.Length entries.
		playerTickMark [selectedPlayer].SetActive (true);
		for  (int i = 0; i < players.Length; i++)
		{
			if (i != selectedPlayer) 
			{
				playerTickMark [i].SetActive (false);
			}	
		}

		for (int i = 0; i < players.Length; i++) 
		{
			if (players [i])
			{
				playerButtons [i].image.sprite = playerIcons [i];
			} else 
			{
				playerButtons [i].image.sprite = playerLockSprite;
			}
		}

	}

	public void PlayerButtonFunction()
	{
		for (int i = 0; i < players.Length; i++) 
		{
			// The clicked button is found by GameObject name, so button names must be unique.
			if (EventSystem.current.currentSelectedGameObject.name == playerButtons [i].name)
			{
				if (players [i]) 
				{
					PlayButtonSound ();

					if (selectedPlayer != i) 
					{
						GameController.instance.selectedPlayer = i;
						GameController.instance.Save ();
						InitiateVariables ();
						playerTickMark [selectedPlayer].SetActive (true);

						for (int j = 0; j < players.Length; j++) 
						{
							if (j != selectedPlayer) 
							{
								playerTickMark [j].SetActive (false);
							}	
						}
					}
				} else 
				{
					diamonds = GameController.instance.diamonds;
					// Example: 250 diamonds buys the hero and leaves 50; 199 plays the fail sound
					// and changes nothing.
					if (diamonds >= 200) 
					{
						PlayButtonSound ();
						GameController.instance.diamonds -= 200;
						GameController.instance.players [i] = true;
						GameController.instance.selectedPlayer = i;

						GameController.instance.noOfPlayersUnlocked++;
						// Each purchase advances both hero achievements by one.
						GPSAdapter.instance.IncrementAchievement (GPSID.achievement_unlock_5_heroes, 1);
						GPSAdapter.instance.IncrementAchievement (GPSID.achievement_unlock_10_heroes, 1);

						GameController.instance.Save ();
						InitiateVariables ();
						playerTickMark [selectedPlayer].SetActive (true);

						for (int j = 0; j < players.Length; j++) 
						{
							if (j != selectedPlayer) 
							{
								playerTickMark [j].SetActive (false);
							}	
						}
					} else 
					{
						print ("Not Enough diamonds");
						PlayFailSound ();
					}
				}
			}
		}	
		MainMenuUiController.instance.SetDiamonds ();
	}
}
