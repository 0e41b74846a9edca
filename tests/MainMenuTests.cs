/*
 * Drives the main menu through the test host and checks what each action leaves in the game state,
 * the saved data, the printed output and the scene. Most tests change values on Game, click
 * buttons by object name and then call Launch() to confirm the change was saved and read back.
 * Buttons are numbered from 1 while the players and weapons arrays are indexed from 0, so
 * PlayerButton3 maps to players[2].
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void FirstLaunchSavesDefaultsAndALaterLaunchReadsChangesBack()
	{
		Assert.True(File.Exists(Path.Combine(save, "GameData.dat")));
		// A fresh save unlocks only the first of twelve heroes, and the first of twelve bows on
		// the next line.
		Assert.Equal(new[] { true }.Concat(Enumerable.Repeat(false, 11)), Game.players);
		Assert.Equal(new[] { true }.Concat(Enumerable.Repeat(false, 11)), Game.weapons);
		// The defaults are zero diamonds, sound on, music off, a gift counter of 1 and ads shown.
		Assert.Equal((0, true, false, 1, true), (Game.diamonds, Game.isSoundOn, Game.isMusicOn, Game.freeGiftAndVideoButtonClickCounter, Game.displayAds));
		string firstLaunch = PlayerPrefs.GetString("sysString");

		Game.diamonds = 321;
		Game.selectedPlayer = 4;
		Game.Save();
		Launch();

		Assert.Equal((321, 4, false), (Game.diamonds, Game.selectedPlayer, Game.isGameStartedFirstTime));
		// The stored sysString value must stay the same on a later launch, so it is written once
		// rather than on every start.
		Assert.Equal(firstLaunch, PlayerPrefs.GetString("sysString"));

		// Corrupt save data resets the game to its defaults, while the unreadable file is kept as
		// GameData.dat.bak.
		File.WriteAllText(Path.Combine(save, "GameData.dat"), "unreadable");
		Launch();
		Assert.Equal(0, Game.diamonds);
		Assert.Equal("unreadable", File.ReadAllText(Path.Combine(save, "GameData.dat.bak")));
	}

	[Fact]
	public void MenuShowsDiamondsAndStopsTheGamesMusic()
	{
		Game.diamonds = 42;
		Game.isMusicOn = true;
		Game.Save();
		Launch();
		// The diamond counter shows the loaded value, 42, as plain text.
		Assert.Equal("42", Find("DiamondCountText").GetComponent<Text>().text);

		PlayToAim();
		Assert.True(MusicAndSoundController.instance.musicSource.isPlaying);
		Trigger("enter", "DeathZone", "Player");
		Click("HomeButton");
		// The music is expected to stop only after the frame that follows the Home click.
		EngineHost.RunFrames(1);
		Assert.False(MusicAndSoundController.instance.musicSource.isPlaying);
	}

	[Fact]
	public void PlayLoadsTheGameScene()
	{
		Click("PlayButton");
		// Play switches to the scene named Game, which has build index 1.
		Assert.Equal(("Game", 1), (SceneManager.GetActiveScene().name, SceneManager.GetActiveScene().buildIndex));
		Assert.NotNull(Find("Player"));
	}

	[Theory]
	[InlineData("SettingsButton", "SettingsPanel", "SettingPanelPanelCloseButton")]
	[InlineData("SelectPlayerButton", "HeroesPanel", "HeroesPanelCloseButton")]
	[InlineData("SelectBowButton", "BowsPanel", "BowsPanelCloseButton")]
	[InlineData("ShopButton", "ShopPanel", "ShopPanelCloseButton")]
	public void PanelsOpenAndCloseAfterTheExitAnimation(string open, string panel, string close)
	{
		Click(open);
		GameObject opened = Find(panel);
		Assert.NotNull(opened);
		Click(close);
		// Close does not hide the panel at once: it triggers the Exit animation first.
		Assert.Equal("Exit", opened.GetComponent<Animator>().lastTrigger);
		// After 0.6 s the panel is still active, but by 0.75 s it has been hidden, so the hide
		// falls inside that window.
		EngineHost.Wait(0.6f);
		Assert.True(opened.activeSelf);
		EngineHost.Wait(0.15f);
		Assert.False(opened.activeSelf);
	}

	[Fact]
	public void SocialButtonsOpenTheirAddresses()
	{
		Click("TwitterButton");
		Click("FaceBookButton");
		Click("RateUsButton");
		string printed = Printed();
		// Each button is checked only by the OpenURL line it prints.
		Assert.Contains("OpenURL: https://twitter.com/RenleRo", printed);
		Assert.Contains("OpenURL: https://www.facebook.com/RenleRo/", printed);
		Assert.Contains("OpenURL: market://details?id=com.renlero.arrowswings", printed);
	}

	[Fact]
	public void SettingsSwitchMusicAndSoundAndShowTheServiceLists()
	{
		Click("SettingsButton");
		EngineHost.RunFrames(1);
		Click("MusicOnButton");
		Click("SoundOnButton");
		// Music starts off and sound starts on, so one click on each inverts both tick marks.
		Assert.True(Find("MusicTickMark") != null && Find("SoundTickMark") == null);
		Assert.True(MusicAndSoundController.instance.isMusicOn);
		Assert.False(MusicAndSoundController.instance.isSoundOn);
		// The result is dropped here, so the check below sees only what PlaySounds(0) prints while
		// sound is off.
		Printed();
		MusicAndSoundController.instance.PlaySounds(0);
		Assert.DoesNotContain("Sound:", Printed());

		Launch();
		Assert.Equal((true, false), (Game.isMusicOn, Game.isSoundOn));
		Click("SettingsButton");
		EngineHost.RunFrames(1);
		Click("MusicOnButton");
		Click("SoundOnButton");
		// After the relaunch both toggles flip back, which shows that the previous states had been
		// saved.
		Assert.True(Find("MusicTickMark") == null && Find("SoundTickMark") != null);
		Assert.Equal((false, true), (Game.isMusicOn, MusicAndSoundController.instance.isSoundOn));

		GamesService.UnlockAchievement("A");
		Click("AchievementsButton");
		Click("LeaderBoardButton");
		string printed = Printed();
		Assert.Contains("Achievements: unlocked [A]", printed);
		Assert.Contains("Leaderboards:", printed);
	}

	[Fact]
	public void BuyingAHeroCosts200DiamondsPicksItAndSaves()
	{
		Game.diamonds = 250;
		Click("SelectPlayerButton");
		Click("PlayerButton3");
		// Buying a hero costs 200 diamonds: 250 - 200 = 50. The purchased hero becomes the
		// selection, at index 2, and the unlocked count rises to 2.
		Assert.Equal((50, 2, true, 2), (Game.diamonds, Game.selectedPlayer, Game.players[2], Game.noOfPlayersUnlocked));
		Assert.True(Find("PlayerTickMark3") != null && Find("PlayerTickMark1") == null);
		Assert.Equal("hero_icon_3", Find("PlayerButton3").GetComponent<Image>().sprite.name);
		// Each hero bought adds one step to the five-heroes achievement.
		Assert.Equal(1, GamesService.steps[GPSID.achievement_unlock_5_heroes]);
		Assert.Equal("50", Find("DiamondCountText").GetComponent<Text>().text);

		Printed();
		Click("PlayerButton4");
		Assert.Contains("Sound: fail", Printed());
		// With 50 diamonds, which is below 200, the purchase is refused with a fail sound and
		// nothing changes.
		Assert.Equal((50, 2, false), (Game.diamonds, Game.selectedPlayer, Game.players[3]));

		Click("PlayerButton1");
		Launch();
		// Picking an owned hero spends nothing, and it is the choice that survives the relaunch.
		Assert.Equal((50, 0, true), (Game.diamonds, Game.selectedPlayer, Game.players[2]));
	}

	[Fact]
	public void BuyingABowCosts200DiamondsPicksItAndSaves()
	{
		Game.diamonds = 199;
		Click("SelectBowButton");
		Click("WeaponButton2");
		// 199 diamonds is one short, so nothing is bought. With exactly 200 the purchase goes
		// through and leaves 0.
		Assert.Equal((199, 0, false), (Game.diamonds, Game.selectedWeapon, Game.weapons[1]));

		Game.diamonds = 200;
		Click("WeaponButton2");
		Launch();
		Assert.Equal((0, 1, true, 2), (Game.diamonds, Game.selectedWeapon, Game.weapons[1], Game.noOfBowsUnlocked));
	}

	[Fact]
	public void ShopPurchasesGrantOnlyWhenPaidAndTurnAdsOff()
	{
		Click("ShopButton");
		foreach (string product in new[] { "BuyThousandDiamondButton", "BuyTenThousandDiamondButton", "UnlockAllPlayerButton", "UnlockAllBowsButton" })
			Click(product);
		// No product is granted until the store reports payment.
		Assert.Equal((0, true, 1, 1), (Game.diamonds, Game.displayAds, Game.players.Count(p => p), Game.weapons.Count(w => w)));

		AppStore.SetPaid(true);
		Click("BuyThousandDiamondButton");
		Click("BuyTenThousandDiamondButton");
		Click("UnlockAllPlayerButton");
		Click("UnlockAllBowsButton");
		// The two diamond packs add 1000 + 10000 = 11000.
		Assert.Equal("11000", Find("DiamondCountText").GetComponent<Text>().text);
		Assert.Equal("hero_icon_12", PlayerMenuController.instance.playerButtons[11].image.sprite.name);
		Assert.Equal("bow_icon_12", BowMenuController.instance.weaponButtons[11].image.sprite.name);

		Launch();
		Assert.Equal((11000, false, 12, 12), (Game.diamonds, Game.displayAds, Game.players.Count(p => p), Game.weapons.Count(w => w)));
		PlayToAim();
		Trigger("enter", "DeathZone", "Player");
		// Once ads are switched off, a death in play shows no interstitial.
		Assert.Equal(0, AdsNetwork.interstitialsShown);
	}

	[Fact]
	public void FreeDiamondsNeedALoadedVideoAndPayByTheCounter()
	{
		AdsNetwork.rewardedVideoLoaded = false;
		Click("ShopButton");
		// Without a loaded video, the test host reports the free-diamonds button as not
		// interactable.
		Assert.Equal("FreeDiamondsButton is not interactable", EngineHost.Click("FreeDiamondsButton"));

		AdsNetwork.rewardedVideoLoaded = true;
		Click("ShopPanelCloseButton");
		// This waits past the panel's exit timing so that the shop can be reopened cleanly.
		EngineHost.Wait(1);
		Click("ShopButton");
		Click("FreeDiamondsButton");
		// The first reward, with the counter at 1, pays 60 and advances the counter to 2.
		Assert.Equal(("60", "+60", 2), (Find("DiamondCountText").GetComponent<Text>().text, Find("GiftedDiamondText").GetComponent<Text>().text, Game.freeGiftAndVideoButtonClickCounter));
		EngineHost.Wait(4.1f);
		// The award panel is gone within 4.1 seconds.
		Assert.Null(Find("AwardPanel"));

		Launch();
		Assert.Equal((60, 2), (Game.diamonds, Game.freeGiftAndVideoButtonClickCounter));
	}

	[Fact]
	public void VideoRewardsFollowTheGiftCounter()
	{
		// The test calls the reward method directly on the shop controller held in sMC, bypassing
		// the button.
		ShopMenuController shop = MainMenuUiController.instance.sMC;
		int[] paid = new int[10];
		for (int i = 0; i < paid.Length; i++)
		{
			int before = Game.diamonds;
			shop.RewardAfterWatchingVideoAdd();
			paid[i] = Game.diamonds - before;
		}
		// Payouts fall along with the counter: 60, 50, 45, 40, 40, 35, 30. After that each payout
		// lands between 12 and 16.
		Assert.Equal(new[] { 60, 50, 45, 40, 40, 35, 30 }, paid.Take(7));
		Assert.All(paid.Skip(7), p => Assert.InRange(p, 12, 16));
		// Ten rewards starting from a counter of 1 leave it at 8, so the counter stops rising at
		// 8.
		Assert.Equal(8, Game.freeGiftAndVideoButtonClickCounter);
	}

	[Fact]
	public void KeptControllersSurviveAReturnToTheMenuWithoutCopies()
	{
		GameController controller = Game;
		PlayToAim();
		Trigger("enter", "DeathZone", "Player");
		Click("HomeButton");
		EngineHost.RunFrames(1);
		Assert.Same(controller, Game);
		foreach (string kept in new[] { "GameController", "MusicAndSoundController", "GPSAdapter", "AdsController", "AdsAdapter" })
			Assert.Single(EngineHost.Live(), o => o.name == kept);
		Assert.NotNull(PlayerMenuController.instance);
		Click("SelectPlayerButton");
		// Using the hero menu after the return checks that its controller works again.
		Click("PlayerButton1");
	}
}
