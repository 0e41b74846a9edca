/*
 * Keeps the player's progress in one singleton and writes it to GameData.dat under
 * Application.persistentDataPath. Awake loads the file. If nothing readable comes back, it fills
 * first-launch defaults, saves and reloads; otherwise it copies every value out of the loaded
 * GameData into public fields. Other scripts change those public fields directly and then call
 * Save, which copies them back into the GameData object and serializes it with BinaryFormatter.
 * Load accepts only GameData and bool[] through GameDataSerializationBinder and keeps an
 * unreadable file as a backup.
 */
using UnityEngine.Events;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class GameController : MonoBehaviour {

	public static GameController instance;

	/// <summary>
	/// Holds the last loaded or created snapshot. Save refreshes it from the public fields before
	/// writing, so the fields hold the live values, not this object.
	/// </summary>
	GameData data;

	public int currentScore;
	public bool isGameStartedFirstTime;

	public bool isMusicOn;
	public bool isSoundOn;

	public int selectedPlayer;
	public int selectedWeapon;

	public int diamonds;
	public int highScore;

	public bool[] players;
	public bool[] weapons;

	public int freeGiftAndVideoButtonClickCounter;

	public int noOfPlayersUnlocked;
	public int noOfBowsUnlocked;

	public int noOfGamesPlayed;

	//# These are for achievement

	public int totalScoreCounter;
	public int totalDiamondCounter;
	public int shootArrowCounter;
	//AdsState
	public bool displayAds;
	//# These are for rateUs Menu
	public bool isRated;
	/// <summary>
	/// These six flags are set true on first launch, and this class only copies them to and from
	/// GameData.
	/// </summary>
	public bool call_40;
	public bool call_20;
	public bool call_25;
	public bool call_100;
	public bool call_200;
	public bool call_2weeks;

	//#########################
	void Awake () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep; //#Prevent screen from being locked automatically
		// MakeSingleton runs before loading, but Destroy takes effect at the end of the frame, so
		// a duplicate still runs InitializeGameVariables on its own fields.
		MakeSingleton();
		InitializeGameVariables();
	}
	
	void MakeSingleton () {
		if(instance != null){
			Destroy(gameObject);
		}
		else{
			instance = this;
			// Keeps the first instance across scene loads, so the progress fields last while menus
			// are reloaded.
			DontDestroyOnLoad(gameObject);
		}
	}
	public void SetOldTime() {
		// ToBinary packs the DateTime's ticks and kind into a long, and reading it back needs
		// long.Parse followed by DateTime.FromBinary.
		PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
	}
	public void SetOldTimeForRateUsMenu() {
		PlayerPrefs.SetString("rateUsString", System.DateTime.Now.ToBinary().ToString());
		print ("Saving this date to prefs: " + System.DateTime.Now);
	}

	void InitializeGameVariables(){
		Load();
		// data stays null when the file is missing or fails to deserialize, and that is handled
		// the same as a first launch.
		if (data != null) {
			isGameStartedFirstTime = data.GetIsGameStartedFirstTime();
		} else {
			isGameStartedFirstTime = true;
		}
		if (isGameStartedFirstTime) {
			SetOldTime();
			SetOldTimeForRateUsMenu();
			highScore = 0;
			diamonds = 0;
			selectedPlayer = 0;
			selectedWeapon = 0;
			// Cleared before it is written, so the saved file sends the next launch into the else
			// branch.
			isGameStartedFirstTime = false;
			isMusicOn = false;
			isSoundOn = true;
			// Both arrays get twelve entries with only index 0 owned, and noOfBowsUnlocked and
			// noOfPlayersUnlocked start at 1 to match.
			players = new bool[12];
			weapons = new bool[12];
			players[0] = true;
			for (int i = 1; i < players.Length; i++) {
				players[i] = false;
			}
			weapons[0] = true;
			for (int i = 1; i < weapons.Length; i++) {
				weapons[i] = false;
			}
			// Starts the free video reward sequence in ShopMenuController at its first step.
			freeGiftAndVideoButtonClickCounter = 1;
			noOfBowsUnlocked = 1;
			noOfPlayersUnlocked = 1;

			noOfGamesPlayed = 0;
			totalScoreCounter = 0;
			totalDiamondCounter = 0;
			shootArrowCounter = 0;

			displayAds = true;
			//# These are for rateUs Menu
			isRated = false;
			call_40 = true;
			call_20 = true;
			call_25 = true;
			call_100 = true;
			call_200 = true;
			call_2weeks = true;

			// This branch always assigns data, and a later failed Load leaves it untouched, so
			// data is non-null after this method in every path.
			data = new GameData();
			data.SetDiamonds(diamonds);
			data.SetHighScore(highScore);
			data.SetIsGameStartedFirstTime(isGameStartedFirstTime);
			data.SetIsMusicOn(isMusicOn);
			data.SetIsSoundOn(isSoundOn);
			data.SetPlayers(players);
			data.SetSelectedPlayer(selectedPlayer);
			data.SetSelectedWeapon(selectedWeapon);
			data.SetWeapons(weapons);
			data.SetFreeGiftAndVideoButtonClickCounter(freeGiftAndVideoButtonClickCounter);	
			data.SetNoOfPlayersUnlocked(noOfPlayersUnlocked);
			data.SetNoOfBowsUnlocked(noOfBowsUnlocked);

			data.SetNoOfGamesPlayed (noOfGamesPlayed);
			data.SetTotalScore(totalScoreCounter);
			data.SetTotalDiamonds(totalDiamondCounter);
			data.SetTotalShootArrows(shootArrowCounter);

			//#Removeads Thing
			data.SetDissplayAdsState(displayAds);

			//# These are for rateUs Menu
			data.SetIsRated(isRated);
			data.SetCall_40(call_40);
			data.SetCall_20(call_20);
			data.SetCall_25(call_25);
			data.SetCall_100(call_100);
			data.SetCall_200(call_200);
			data.SetCall_2weeks(call_2weeks);

			// Save repeats these setters from the same fields before writing, and Load then
			// replaces data with the copy read back from disk when that read succeeds.
			Save();
			Load();

		} else {
			// Arrays come back at whatever length was saved, so menus that index them by button
			// count depend on that length.
			diamonds = data.GetDiamonds();
			highScore = data.GetHighScore();
			isGameStartedFirstTime = data.GetIsGameStartedFirstTime();
			isMusicOn = data.GetIsMusicOn();
			isSoundOn = data.GetIsSoundOn();
			players = data.GetPlayers();
			selectedPlayer = data.GetSelectedPlayer();
			selectedWeapon = data.GetSelectedWeapon();
			weapons = data.GetWeapons();
			freeGiftAndVideoButtonClickCounter = data.GetFreeGiftAndVideoButtonClickCounter();
			noOfPlayersUnlocked = data.GetNoOfPlayersUnlocked();
			noOfBowsUnlocked = data.GetNoOfBowsUnlocked();
			
			noOfGamesPlayed = data.GetNoOfGamesPlayed();
			
			totalScoreCounter = data.GetTotalScore();
			totalDiamondCounter = data.GetTotalDiamonds();
			shootArrowCounter = data.GetTotalShootArrows();
			
			//#Removeads Thing
			displayAds = data.GetDissplayAdsState();
			
			//# These are for rateUs Menu
			isRated = data.GetIsRated();
			call_40 = data.GetCall_40();
			call_20 = data.GetCall_20();
			call_25 = data.GetCall_25();
			call_100 = data.GetCall_100();
			call_200 = data.GetCall_200();
			call_2weeks = data.GetCall_2weeks();
		}
	}

	/// <summary>
	/// Apart from the first launch, this class writes only when another script calls Save after
	/// changing fields.
	/// </summary>
	public void Save(){
		BinaryFormatter bf = new BinaryFormatter();
		FileStream fileStream = null;

		try{
			// File.Create empties an existing save before anything is written, so if serialization
			// fails partway the file is left short and the next Load handles it as unreadable.
			fileStream = File.Create(Application.persistentDataPath + "/GameData.dat");
			if(data  != null){
				data.SetDiamonds(diamonds);
				data.SetHighScore(highScore);
				data.SetIsGameStartedFirstTime(isGameStartedFirstTime);
				data.SetIsMusicOn(isMusicOn);
				data.SetIsSoundOn(isSoundOn);
				data.SetPlayers(players);
				data.SetSelectedPlayer(selectedPlayer);
				data.SetSelectedWeapon(selectedWeapon);
				data.SetWeapons(weapons);
				data.SetFreeGiftAndVideoButtonClickCounter(freeGiftAndVideoButtonClickCounter);
				data.SetNoOfPlayersUnlocked(noOfPlayersUnlocked);
				data.SetNoOfBowsUnlocked(noOfBowsUnlocked);
				
				data.SetNoOfGamesPlayed (noOfGamesPlayed);
				
				data.SetTotalScore(totalScoreCounter);
				data.SetTotalDiamonds(totalDiamondCounter);
				data.SetTotalShootArrows(shootArrowCounter);

				data.SetDissplayAdsState(displayAds);

				//# These are for rateUs Menu
				data.SetIsRated(isRated);
				data.SetCall_40(call_40);
				data.SetCall_20(call_20);
				data.SetCall_25(call_25);
				data.SetCall_100(call_100);
				data.SetCall_200(call_200);
				data.SetCall_2weeks(call_2weeks);
				
				// SetPlayers and SetWeapons store the array references, so GameData shares the
				// arrays with these fields up to this point.
				bf.Serialize(fileStream, data);
				
			}
		}catch (Exception){
		}finally{
			// Runs on success and on failure. Any exception above has already been swallowed, so
			// callers cannot tell whether the write happened.
			if (fileStream != null) {
				fileStream.Close();
			}
		}
	}

	public void Load(){
		FileStream fileStream = null;
		try {
			BinaryFormatter bf = new BinaryFormatter();
			// The binder rejects every type name except GameData and bool[], which turns anything
			// else in the file into a SerializationException handled below.
			bf.Binder = new GameDataSerializationBinder();
			// A missing file throws here before fileStream is set, so the catch skips the backup
			// and data keeps its previous value.
			fileStream = File.Open(Application.persistentDataPath + "/GameData.dat", FileMode.Open);
			data = (GameData)bf.Deserialize(fileStream);
		}catch (Exception) {
			// A save that is there but unreadable is kept as GameData.dat.bak before the first
			// launch's defaults overwrite it.
			if (fileStream != null) {
				fileStream.Close();
				// Set to null so the finally block does not close the stream a second time.
				fileStream = null;
				// The third argument overwrites any earlier backup, so only the latest unreadable
				// save is kept.
				File.Copy(Application.persistentDataPath + "/GameData.dat", Application.persistentDataPath + "/GameData.dat.bak", true);
			}
        }finally {
			if (fileStream != null) {
				fileStream.Close();
			}
        }
	}

		
	// Update is called once per frame
	void Update () {
		
	}
}

sealed class GameDataSerializationBinder : SerializationBinder {
	/// <summary>
	/// The match is on the full type name only, and assemblyName is ignored.
	/// </summary>
	public override Type BindToType (string assemblyName, string typeName) {
		if (typeName == typeof(GameData).FullName) {
			return typeof(GameData);
		}
		if (typeName == typeof(bool[]).FullName) {
			return typeof(bool[]);
		}
		throw new SerializationException("Unexpected type in save data: " + typeName);
	}
}

/// <summary>
/// BinaryFormatter writes every instance field by name, private ones included. If a field is added
/// that an older file lacks, deserialization throws, and Load handles that like an unreadable save.
/// </summary>
[Serializable]
class GameData {

	int currentScore;
	bool isGameStartedFirstTime;

	bool isMusicOn;
	bool isSoundOn;

	int selectedPlayer;
	int selectedWeapon;

	int diamonds;
	int highScore;

	bool[] players;
	bool[] weapons;

	int freeGiftAndVideoButtonClickCounter;

	int noOfPlayersUnlocked;
	int noOfBowsUnlocked;

	int noOfGamesPlayed;

	//# These are for achievement
	int totalScoreCounter;
	int totalDiamondCounter;
	int shootArrowCounter;

	bool displayAds;

	//# These are for rateUs Menu
	bool isRated;
	bool call_40;
	bool call_20;
	bool call_25;
	bool call_100;
	bool call_200;
	bool call_2weeks;


	//# Setter and Getter for each variable
	//###################
	public void SetIsGameStartedFirstTime (bool value) {
		isGameStartedFirstTime = value;
	}

	public bool GetIsGameStartedFirstTime () {
		return isGameStartedFirstTime;
	}
	//###################
	//###################
	public void SetIsMusicOn (bool value) {
		isMusicOn = value;
	}
	
	public bool GetIsMusicOn () {
		return isMusicOn;
	}
	//###################
	//###################
	public void SetIsSoundOn (bool value) {
		isSoundOn = value;
	}
	
	public bool GetIsSoundOn () {
		return isSoundOn;
	}
	//###################
	//###################
	public void SetSelectedPlayer (int value) {
		selectedPlayer = value;
	}
	
	public int GetSelectedPlayer () {
		return selectedPlayer;
	}
	//###################
	//###################
	public void SetSelectedWeapon (int value) {
		selectedWeapon = value;
	}
	
	public int GetSelectedWeapon () {
		return selectedWeapon;
	}
	//###################
	//###################
	public void SetDiamonds (int value) {
		diamonds = value;
	}
	
	public int GetDiamonds () {
		return diamonds;
	}
	//###################
	//###################
	public void SetHighScore (int value) {
		highScore = value;
	}
	
	public int GetHighScore () {
		return highScore;
	}
	//###################
	//###################
	public void SetPlayers (bool[] value) {
		// Stores the reference, not a copy.
		players = value;
	}
	
	public bool[] GetPlayers () {
		return players;
	}
	//###################
	//###################
	public void SetWeapons (bool[] value) {
		weapons = value;
	}
	
	public bool[] GetWeapons () {
		return weapons;
	}
	//###################
	//###################
	public void SetFreeGiftAndVideoButtonClickCounter (int value) {
		freeGiftAndVideoButtonClickCounter = value;
	}
	
	public int GetFreeGiftAndVideoButtonClickCounter () {
		return freeGiftAndVideoButtonClickCounter;
	}
	//###################
	//###################
	public void SetNoOfPlayersUnlocked (int value) {
		noOfPlayersUnlocked = value;
	}
	
	public int GetNoOfPlayersUnlocked () {
		return noOfPlayersUnlocked;
	}
	//###################
	//###################
	public void SetNoOfBowsUnlocked (int value) {
		noOfBowsUnlocked = value;
	}
	
	public int GetNoOfBowsUnlocked () {
		return noOfBowsUnlocked;
	}
	//###################
	//###################
	public void SetNoOfGamesPlayed (int value) {
		noOfGamesPlayed = value;
	}
	
	public int GetNoOfGamesPlayed () {
		return noOfGamesPlayed;
	}
	//###################
	//###################
	public void SetTotalScore (int value) {
		totalScoreCounter = value;
	}
	
	public int GetTotalScore () {
		return totalScoreCounter;
	}
	//###################
	//###################
	public void SetTotalDiamonds (int value) {
		totalDiamondCounter = value;
	}
	
	public int GetTotalDiamonds () {
		return totalDiamondCounter;
	}
	//###################
	//###################
	public void SetTotalShootArrows (int value) {
		shootArrowCounter = value;
	}
	
	public int GetTotalShootArrows () {
		return shootArrowCounter;
	}
	//###################
	//###################
	public void SetDissplayAdsState (bool value) {
		displayAds = value;
	}
	
	public bool GetDissplayAdsState () {
		return displayAds;
	}
	//###################
	//###################
	public void SetIsRated (bool value) {
		isRated = value;
	}
	
	public bool GetIsRated () {
		return isRated;
	}
	//###################
	//###################
	public void SetCall_40 (bool value) {
		call_40 = value;
	}
	
	public bool GetCall_40 () {
		return call_40;
	}
	//###################
	//###################
	public void SetCall_20 (bool value) {
		call_20 = value;
	}
	
	public bool GetCall_20 () {
		return call_20;
	}
	//###################
	//###################
	public void SetCall_25 (bool value) {
		call_25 = value;
	}
	
	public bool GetCall_25 () {
		return call_25;
	}
	//###################
	//###################
	public void SetCall_100 (bool value) {
		call_100 = value;
	}
	
	public bool GetCall_100 () {
		return call_100;
	}
	//###################
	//###################
	public void SetCall_200 (bool value) {
		call_200 = value;
	}
	
	public bool GetCall_200 () {
		return call_200;
	}
	//###################
	//###################
	public void SetCall_2weeks (bool value) {
		call_2weeks = value;
	}
	
	public bool GetCall_2weeks () {
		return call_2weeks;
	}
	//###################
}
