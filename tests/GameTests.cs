/*
 * Plays the whole game from the main menu through GameTest's host controls, checking the level
 * layout, aiming and shooting, the swing, landings and failures, score tiers, gems, scenery reuse,
 * the death menu, the rate-us prompt and the free gift. Each test begins in a freshly launched
 * menu; Launch restarts the program on the same save folder, so a value read after it shows what
 * was stored. Events between named objects are raised by hand through Trigger, Collide and
 * EngineHost.Raise, and the ad, store and games services are read back through their static
 * counters.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests : GameTest
{
	static string TextOf(string name) { return Find(name).GetComponent<Text>().text; }
	/// <summary>
	/// Copies made by Instantiate carry the "(Clone)" suffix, which is how level pieces are told
	/// apart from the scene's own first platform and building.
	/// </summary>
	static GameObject[] Clones(string name) { return EngineHost.Live().Where(o => o.name == name + "(Clone)").ToArray(); }

	void StartGame()
	{
		Click("PlayButton");
		EngineHost.RunFrames(1);
	}

	[Fact]
	public void GameStartCountsTheGameAndFollowsThePicks()
	{
		// The picks are indexes: weapon 3 must choose rope colour 3 and the sprite bow_4, player 5
		// the sheet Character_6.
		Game.selectedWeapon = 3;
		Game.selectedPlayer = 5;
		Game.diamonds = 7;
		Game.isMusicOn = true;
		MusicAndSoundController.instance.InitialiseVariables();
		StartGame();

		Assert.Equal(1, Game.noOfGamesPlayed);
		Assert.Equal(1, GamesService.steps["CgkI1NXFitgREAIQBQ"]);
		Assert.Equal(RopeGenerator.instance.availableRopeColor[3], RopeGenerator.instance.chosenColor);
		Assert.Equal("bow_4", Find("Bow").GetComponent<SpriteRenderer>().sprite.name);
		Sprite[] sheet = Resources.LoadAll<Sprite>("Characters/Character_6");
		Assert.Equal(3, sheet.Length);
		Assert.All(new[] { "Head", "Torso", "Legs" }, n => Assert.Contains(Find(n).GetComponent<SpriteRenderer>().sprite, sheet));
		// Drops the first 11 characters of the background sprite's name; the left side must carry
		// the same remainder after left_side_, so both come from one scenery set.
		string set = Find("Background").GetComponent<SpriteRenderer>().sprite.name.Substring(11);
		Assert.Equal("left_side_" + set, Find("LeftSide").GetComponent<SpriteRenderer>().sprite.name);
		Assert.NotNull(Find("InstructionsPanel"));
		Assert.Equal(("0", "7"), (TextOf("ScoreText"), TextOf("DiamondText")));
		Assert.True(MusicAndSoundController.instance.musicSource.isPlaying);

		// The first game shows the instructions panel; a restart, here as game 58, must not.
		Game.noOfGamesPlayed = 57;
		Click("RestartButton");
		EngineHost.RunFrames(1);
		Assert.Null(Find("InstructionsPanel"));
		Assert.Equal(58, Game.noOfGamesPlayed);
	}

	[Fact]
	public void LevelLaysPairsAheadAtTheStartAndOneMoreAfterEachLanding()
	{
		StartGame();
		EngineHost.RunFrames(2);
		Assert.Equal((2, 2), (Clones("Building").Length, Clones("Platform").Length));
		float platform = Find("Platform").transform.position.x;
		for (int i = 0; i < 2; i++)
		{
			float building = Clones("Building")[i].transform.position.x;
			Vector3 next = Clones("Platform")[i].transform.position;
			// Each building lies 150 to 305 past the platform before it, except that the first may
			// reach 555; e.g. with a platform at 0 the building falls between 150 and 555.
			Assert.InRange(building, platform + 150, Math.Max(555, platform + 305));
			// The next platform mirrors the last one about the building, so a building at 200
			// after a platform at 0 puts the next at 400.
			Assert.Equal(2 * building - platform, next.x, 2);
			// The next platform's height is either level at 0 or in one of two bands, -250 to -20
			// or 20 to 140.
			Assert.True(next.y == 0 || (next.y >= -250 && next.y <= -20) || (next.y >= 20 && next.y <= 140));
			platform = next.x;
		}

		Land();
		EngineHost.RunFrames(2);
		Assert.Equal((3, 3), (Clones("Building").Length, Clones("Platform").Length));
		Assert.InRange(Clones("Building")[2].transform.position.x, platform + 150, platform + 305);
	}

	[Fact]
	public void HeroWalksToTheSwingPointAimsOnceThePlatformIsLevelAndShootsByItself()
	{
		StartGame();
		B2 first = Find("Platform").GetComponent<B2>();
		// With wowCollision off the hero still walks to the swing point but must not aim.
		first.wowCollision = false;
		Assert.True(Movementscript.instance.isMovingOnPlatform);
		EngineHost.Wait(5);
		Assert.Equal(first.GetSwingPosition().x, Movementscript.instance.transform.position.x);
		Assert.False(RopeGenerator.instance.canFire);

		first.wowCollision = true;
		WaitFor(() => RopeGenerator.instance.canFire);
		Animator aim = Movementscript.instance.playerAnimator;
		// The aim animation speed matches GetAimSpeed's 1.2 below the first score tier.
		Assert.Equal(("Aim", 1.2f), (aim.lastTrigger, aim.speed));
		Assert.True(LineRendererScript.instance.dottedLine.enabled);

		// With no tap after aiming, the arrow must fire by itself, print the miss message and
		// disable the building's collider.
		EngineHost.Wait(1.26f);
		Assert.Contains("miss arrow was called", Printed());
		Assert.NotNull(Find("Arrow"));
		Assert.False(Clones("Building")[0].GetComponent<BoxCollider2D>().enabled);
	}

	[Fact]
	public void TapFiresTheArrowWithTheRopeInTheBowsColour()
	{
		PlayToAim();
		Printed();
		EngineHost.Tap(new Vector3(960, 540, 0));
		Transform arrow = Find("Arrow").transform;
		Assert.Contains("Sound: shot", Printed());
		LineRenderer rope = RopeGenerator.instance.lineRenderer;
		Assert.True(rope.enabled);
		Assert.Equal(RopeGenerator.instance.availableRopeColor[0], rope.material.color);
		// Rope point 1 must sit on the arrow, and the rope takes colour 0, the default weapon's.
		Assert.Equal(arrow.position, rope.GetPosition(1));
		Assert.Equal(1, GamesService.steps["CgkI1NXFitgREAIQFA"]);
		Assert.False(RopeGenerator.instance.canFire);

		float x = arrow.position.x;
		EngineHost.RunFrames(1);
		Assert.True(arrow.position.x > x);
		EngineHost.Wait(2);
		Assert.DoesNotContain("miss arrow", Printed());
	}

	[Fact]
	public void HitSwingsTheHeroAroundTheArrowUpToTheLimitOfTheHitsHeight()
	{
		PlayToAim();
		EngineHost.Tap(new Vector3(960, 540, 0));
		Transform arrow = Find("Arrow").transform;
		arrow.position = new Vector3(arrow.position.x, -1, 0);
		Trigger("enter", "Arrow", "Building(Clone)");
		// An arrow lowered to y -1 must give a limit of -20, while the normal hit below gives 60.
		Assert.Equal(-20, Movementscript.instance.osilationLimit);

		Launch();
		ShootAndHit();
		Movementscript hero = Movementscript.instance;
		Vector3 anchor = hero.arrowPosition.position;
		Assert.Null(Find("Arrow"));
		Assert.Equal((60f, true), (hero.osilationLimit, hero.moveForward));
		float radius = Vector3.Distance(hero.transform.position, anchor);
		Vector3 start = hero.transform.position;
		EngineHost.RunFrames(20);
		// While swinging, the hero must keep its distance to the arrow's anchor, as a pendulum
		// would, while moving right.
		Assert.Equal(radius, Vector3.Distance(hero.transform.position, anchor), 2);
		Assert.True(hero.transform.position.x > start.x);
		Assert.False(hero.moveBackward);

		// Leaving the old platform turns the next platform's edge collider solid; the hero then
		// turns back only at or above y 60, with the fixed joint on.
		Trigger("exit", "Platform(Clone)", "Player");
		Assert.False(NextPlatform.GetComponent<EdgeCollider2D>().isTrigger);
		WaitFor(() => hero.moveBackward);
		Assert.True(hero.transform.position.y >= 60);
		Assert.True(hero.Fj.enabled);
		Assert.False(hero.moveForward);
	}

	[Fact]
	public void LandingScoresAndTheCameraAndPlatformFollow()
	{
		Land();
		B2 platform = NextPlatform;
		Assert.Equal("1", TextOf("ScoreText"));
		Assert.Contains("Sound: landing", Printed());
		// After a landing the hero is parented to the platform and rides it.
		Assert.Same(platform.transform, Movementscript.instance.transform.parent);
		Assert.True(Movementscript.instance.isMovingOnPlatform);
		Assert.NotNull(Find("AlternativePlayer"));
		EngineHost.Wait(0.4f);
		Assert.Null(Find("AlternativePlayer"));

		Collide("stay", "Player", "Platform(Clone)");
		float target = platform.transform.position.x + CameraMovement.instance.offset;
		// The camera must settle at the platform's x plus its offset, and the platform must come
		// level at y 0, before aiming resumes.
		WaitFor(() => Camera.main.transform.position.x == target && platform.transform.position.y == 0);
		WaitFor(() => RopeGenerator.instance.canFire);
	}

	[Theory]
	[InlineData("trigger stay InsideStopper#2", "collide enter Platform(Clone)", "collide enter Platform(Clone)")]
	[InlineData("collide enter BouncingBox#2", "collide exit BouncingBox#2", "collide enter BouncingBox#2")]
	[InlineData("trigger enter LeftEdge#2", "trigger enter LeftEdge#2")]
	public void UnsafeTouchesFailTheLanding(params string[] events)
	{
		ShootAndHit();
		Trigger("exit", "Platform(Clone)", "Player");
		// Each row is "kind phase object", raised against the Player; kind "trigger" selects a
		// trigger event, anything else a collision.
		foreach (string[] e in events.Select(e => e.Split(' ')))
			Assert.StartsWith(e[0], EngineHost.Raise(e[0] == "trigger", e[1], e[2], "Player"));
		// Only the three-event rows must play the fail sound; the LeftEdge row fails silently, yet
		// all three leave the hero unsafe, falling and unscored.
		Assert.Equal(events.Length == 3, Printed().Contains("Sound: fail"));
		Movementscript hero = Movementscript.instance;
		Assert.Equal((false, 250f, 150f), (hero.safe, hero.PlayerBodyScript.rb.gravityScale, hero.playerBodyRigidbody.velocity.x));
		Assert.Equal(0, ScoreSystem.instance.scoreCount);
	}

	[Fact]
	public void ScoreUnlocksItsAchievementsAndRaisesTheAimSpeedAtEachThreshold()
	{
		StartGame();
		ScoreSystem score = ScoreSystem.instance;
		int[] lows = { 5, 10, 15, 20, 30, 40, 50, 60, 70 };
		for (int i = 0; i < 9; i++)
			Assert.InRange(score.randomScore[i], lows[i], lows[i] + (i < 3 ? 4 : 9));
		Assert.Equal(81, score.randomScore[9]);

		score.scoreCount = score.randomScore[0] - 1;
		EngineHost.RunFrames(1);
		Assert.Equal(1.2f, score.GetAimSpeed());
		// Aim speed steps from 1.2 to 1.6 at tier 0, 1.7 at tier 1, 2 at tier 4 and 2.3 at tier 9.
		foreach ((int tier, float speed) in new[] { (0, 1.6f), (1, 1.7f), (4, 2f), (9, 2.3f) })
		{
			score.scoreCount = score.randomScore[tier];
			EngineHost.RunFrames(1);
			Assert.Equal(speed, score.GetAimSpeed());
		}

		score.scoreCount = 0;
		for (int i = 0; i < 100; i++)
			score.AddToScoreAndDisplay();
		// A hundred points must unlock exactly these six achievements, compared in ordinal order
		// since the set's order is not fixed.
		Assert.Equal(new[] { "CgkI1NXFitgREAIQCg", "CgkI1NXFitgREAIQCw", "CgkI1NXFitgREAIQDA", "CgkI1NXFitgREAIQDQ", "CgkI1NXFitgREAIQDg", "CgkI1NXFitgREAIQDw" }, GamesService.unlocked.OrderBy(i => i, StringComparer.Ordinal));
	}

	[Fact]
	public void AboutOneGemInThreeShowsAndTouchingOneAddsADiamond()
	{
		StartGame();
		GameObject prefab = PlatformInitiator.instance.b2SizeVariationPrefab[0];
		int shown = 0;
		for (int i = 0; i < 300; i++)
		{
			// Copies go far off at x 10000 and z 1; child 4 is the gem, and only the first copy
			// showing one is kept, so DiamondGem names a single object.
			GameObject copy = UnityEngine.Object.Instantiate(prefab, new Vector3(10000, 0, 1), Quaternion.identity);
			bool gem = copy.transform.GetChild(4).gameObject.activeSelf;
			shown += gem ? 1 : 0;
			if (!gem || shown > 1)
				UnityEngine.Object.DestroyImmediate(copy);
		}
		// 300 copies at about one in three would show 100 gems; 60 to 140 allows for chance.
		Assert.InRange(shown, 60, 140);

		Printed();
		Trigger("enter", "DiamondGem", "Player");
		Assert.Contains("Sound: diamond", Printed());
		Assert.Equal((1, "1"), (Game.diamonds, TextOf("DiamondText")));
		// A second touch must fail because the first disabled the gem's collider.
		Assert.Equal("DiamondGem has no enabled collider", EngineHost.Raise(true, "enter", "DiamondGem", "Player"));
		// The diamond count must survive a relaunch, so the game stores it.
		Launch();
		Assert.Equal(1, Game.diamonds);
	}

	[Fact]
	public void SceneryTilesAreReusedToTheRightAndPassedObjectsDestroyed()
	{
		StartGame();
		GameObject passed = Find("Background");
		Trigger("enter", "BGCollector", "Background");
		Assert.False(passed.activeSelf);
		Trigger("enter", "BGSpawner", "Background#2");
		Assert.True(passed.activeSelf);
		// The spawner must move the reused tile right and reactivate it; the expected x is 1275
		// plus 720.
		Assert.Equal(1275f + 720f, passed.transform.position.x);

		Trigger("enter", "BGCollector", "Building");
		EngineHost.RunFrames(1);
		Assert.Null(Find("Building"));
	}

	[Fact]
	public void DustRisesOnTouchingDownWhileMovingAndGoesAfterAMoment()
	{
		StartGame();
		Collide("enter", "PlayerBody", "Platform");
		Assert.Single(Clones("Dust"));
		// The dust must last between 0.85 and 0.95 seconds.
		EngineHost.Wait(0.85f);
		Assert.Single(Clones("Dust"));
		EngineHost.Wait(0.1f);
		Assert.Empty(Clones("Dust"));

		WaitFor(() => RopeGenerator.instance.canFire);
		// Once the hero stands aiming, touching down raises no dust.
		Collide("enter", "PlayerBody", "Platform");
		Assert.Empty(Clones("Dust"));
	}

	[Fact]
	public void DeathOpensTheMenuSavesANewBestAndShowsAnAd()
	{
		Land();
		Trigger("enter", "DeathZone", "Player");
		Assert.False(RopeGenerator.instance.canFire);
		Assert.False(RopeGenerator.instance.lineRenderer.enabled);
		Assert.NotNull(Find("DeathMenu"));
		Assert.Equal(("1", "1"), (TextOf("DeathScoreText"), TextOf("BestScoreText")));
		// The new best of 1 goes to the leaderboard, and one interstitial ad shows.
		Assert.Equal(1, GamesService.bestScores["CgkI1NXFitgREAIQGA"]);
		Assert.Equal(1, GamesService.steps["CgkI1NXFitgREAIQEA"]);
		Assert.Equal(1, AdsNetwork.interstitialsShown);
		Assert.StartsWith("I Scored 1 points in Arrow Swings!", ScreenShot.instance.ShareMessage);
		Assert.Null(Find("RateUsMenu"));

		Launch();
		Assert.Equal((1, 1), (Game.highScore, Game.totalScoreCounter));
		PlayToAim();
		ScoreSystem.instance.scoreCount = 1;
		GamesService.bestScores.Clear();
		EngineHost.Tap(new Vector3(960, 540, 0));
		// A score of 1 equal to the stored best must neither open the menu at once nor be
		// submitted again.
		Trigger("enter", "DeathZone", "Arrow");
		Assert.Null(Find("DeathMenu"));
		EngineHost.Wait(0.2f);
		Assert.Equal("1", TextOf("BestScoreText"));
		Assert.Empty(GamesService.bestScores);
	}

	[Fact]
	public void RateUsPromptCountsDaysSinceTheFirstLaunchAndOpensOnce()
	{
		Game.noOfGamesPlayed = 40;
		// The first-launch stamp is stored as DateTime.ToBinary text; an hour ago is too recent
		// for the prompt at 40 games.
		PlayerPrefs.SetString("rateUsString", DateTime.Now.AddHours(-1).ToBinary().ToString());
		PlayToAim();
		Trigger("enter", "DeathZone", "Player");
		Assert.Null(Find("RateUsMenu"));

		PlayerPrefs.SetString("rateUsString", DateTime.Now.AddDays(-3).ToBinary().ToString());
		Click("ReloadButton");
		Trigger("enter", "DeathZone", "Player");
		Assert.NotNull(Find("RateUsMenu"));
		// Opening the prompt clears call_40, and after a relaunch it stays cleared, so the prompt
		// opens once.
		Assert.False(Game.call_40);
		EngineHost.Wait(0.75f);
		Assert.Null(Find("DeathMenu"));
		Click("RateUsMenuCloseButton");
		Assert.NotNull(Find("DeathMenu"));

		Click("ReloadButton");
		Trigger("enter", "DeathZone", "Player");
		Assert.Null(Find("RateUsMenu"));
		Launch();
		Assert.False(Game.call_40);
	}

	[Fact]
	public void DeathMenuButtons()
	{
		PlayToAim();
		Trigger("enter", "DeathZone", "Player");
		Printed();
		Click("ShareButton");
		Click("AchievementsButton");
		Click("LeaderBoardButton");
		EngineHost.Wait(1.1f);
		string printed = Printed();
		// The share sheet must point at a screenshot written into the save folder within 1.1
		// seconds.
		Assert.Contains("Share sheet: Share Via | type image/png | EXTRA_STREAM file://" + save + "/screenshot.png | EXTRA_TEXT I Scored 0 points", printed);
		Assert.True(File.Exists(Path.Combine(save, "screenshot.png")));
		Assert.Contains("Achievements: unlocked", printed);
		Assert.Contains("Leaderboards:", printed);

		// With file URIs refused, sharing must log one error, cleared here so Dispose's
		// empty-error check still holds.
		AndroidJavaObject.rejectFileUris = true;
		Click("ShareButton");
		EngineHost.Wait(1.1f);
		Assert.Single(EngineHost.errors);
		EngineHost.errors.Clear();
		AndroidJavaObject.rejectFileUris = false;
		Click("ShareButton");
		EngineHost.Wait(1.1f);
		Assert.Contains("Share sheet:", Printed());

		ScoreSystem.instance.scoreCount = 20;
		GameSceneUIController.instance.TryToSetRateUsActive();
		Click("RateUsButton");
		Assert.Contains("OpenURL: market://details?id=com.renlero.arrowswings", Printed());
		// Rating must mark the game rated, so a later death at score 20 shows no prompt.
		Assert.True(Game.isRated);

		Click("ReloadButton");
		EngineHost.RunFrames(1);
		// Reload and Restart each count a game: 2, then 3.
		Assert.Equal(2, Game.noOfGamesPlayed);
		Click("RestartButton");
		EngineHost.RunFrames(1);
		Assert.Equal(3, Game.noOfGamesPlayed);
		ScoreSystem.instance.scoreCount = 20;
		Trigger("enter", "DeathZone", "Player");
		Assert.Null(Find("RateUsMenu"));
		Click("HomeButton");
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void FreeGiftPlaysAVideoUntilItsTimerIsReadyThenPaysByTheCounter()
	{
		PlayToAim();
		Trigger("enter", "DeathZone", "Player");
		Click("FreeGiftButton");
		// The first gift pays 60 and moves the counter to 2; the one-more gift then pays 50, for
		// 110.
		Assert.Equal((60, 2, "+60"), (Game.diamonds, Game.freeGiftAndVideoButtonClickCounter, TextOf("GiftedDiamondText")));
		EngineHost.Wait(4.8f);
		Assert.NotNull(Find("OneMoreMenu"));
		Assert.Null(Find("DeathMenu"));
		Click("OneMoreFreeGiftButton");
		EngineHost.Wait(4.8f);
		Assert.Equal((110, 3), (Game.diamonds, Game.freeGiftAndVideoButtonClickCounter));
		Assert.Null(Find("OneMoreMenu"));

		// A stamp 5.1 hours old makes the gift ready, while 4.9 hours shows the video, so the wait
		// lies between them.
		PlayerPrefs.SetString("sysString", DateTime.Now.AddHours(-5.1).ToBinary().ToString());
		Click("ReloadButton");
		EngineHost.Wait(1.1f);
		Assert.Equal("ready_gift", GameSceneUIController.instance.freeGiftAndVideoButtonImage.sprite.name);
		AdsNetwork.rewardedVideoLoaded = false;
		Trigger("enter", "DeathZone", "Player");
		Assert.True(Find("FreeGiftButton").GetComponent<Button>().interactable);
		Printed();
		Click("FreeGiftButton");
		Assert.DoesNotContain("Ads:", Printed());
		// A ready gift pays 45 without any ad, even with no video loaded, then disables the button
		// and restarts the timer at now.
		Assert.Equal((155, 4), (Game.diamonds, Game.freeGiftAndVideoButtonClickCounter));
		Assert.False(Find("FreeGiftButton").GetComponent<Button>().interactable);
		Assert.InRange(DateTime.Now - DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("sysString"))), TimeSpan.Zero, TimeSpan.FromMinutes(1));

		PlayerPrefs.SetString("sysString", DateTime.Now.AddHours(-4.9).ToBinary().ToString());
		Click("ReloadButton");
		EngineHost.Wait(1.1f);
		Assert.Equal("video_gift", GameSceneUIController.instance.freeGiftAndVideoButtonImage.sprite.name);
	}

	[Fact]
	public void GiftsPastTheSeventhPayMoreWhenTheTimerIsReady()
	{
		StartGame();
		GameSceneUIController ui = GameSceneUIController.instance;
		ui.freeGiftAndVideoButtonClickCounter = 8;
		ui.freeGiftAndVideoButtonStateChecker = true;
		ui.RewardAfterWatchingVideoAd();
		// Past the seventh gift a ready timer pays 20 to 23 and clears the ready flag; a second
		// call brings the total to 30 to 35.
		Assert.InRange(Game.diamonds, 20, 23);
		Assert.False(ui.freeGiftAndVideoButtonStateChecker);
		ui.RewardAfterWatchingVideoAd();
		Assert.InRange(Game.diamonds, 30, 35);
		Assert.Equal(8, Game.freeGiftAndVideoButtonClickCounter);
	}
}
