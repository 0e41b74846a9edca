// The scenes that Unity would load from its scene files, built in code: the only place their
// objects are made. Each holds what its scripts look up, with the values a scene file would give
// them, chosen so that each step plays out within a few seconds of game time.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Sizes every per-hero list below: hero and bow icons, their buttons and tick marks, the bow
	/// sprites and the rope colours, twelve each.
	/// </summary>
	public const int Heroes = 12;
	static readonly string[] heroSpriteNames = { "head", "torso", "legs" };

	public static void Register()
	{
		EngineHost.RegisterScene("MainMenu", 0, BuildMainMenu);
		EngineHost.RegisterScene("Game", 1, BuildGame);
	}

	#region Helpers

	/// <summary>
	/// SetActive runs after parenting. The new object starts at the world origin and SetParent
	/// keeps world positions, so a child made here sits at the origin, not at its parent, unless
	/// its position is set afterwards.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// The position is set after parenting, so it is a world position; the platform and hero
	/// builders therefore add offsets to the parent's own position.
	/// </summary>
	static GameObject Make(string name, Vector3 position, Transform parent = null)
	{
		GameObject go = Make(name, parent);
		go.transform.position = position;
		return go;
	}

	static Button MakeButton(string name, Transform parent, UnityAction onClick)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<Image>().sprite = new Sprite(name);
		Button button = go.AddComponent<Button>();
		button.onClick.AddListener(onClick);
		return button;
	}

	static Text MakeText(string name, Transform parent, string text = "")
	{
		Text t = Make(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// Panels start inactive, and everything parented under them stays hidden with them until the
	/// panel is activated.
	/// </summary>
	static Animator MakePanel(string name, Transform parent)
	{
		return Make(name, parent, false).AddComponent<Animator>();
	}

	/// <summary>
	/// For a BoxCollider2D, width and height set the size. An EdgeCollider2D becomes one flat
	/// segment across the width, centred on the object, and ignores the height: width 100 gives
	/// points (-50, 0) and (50, 0). Other types get only isTrigger.
	/// </summary>
	static T Box<T>(GameObject go, float width, float height, bool trigger) where T : Collider2D
	{
		T collider = go.AddComponent<T>();
		collider.isTrigger = trigger;
		if (collider is BoxCollider2D box)
			box.size = new Vector2(width, height);
		if (collider is EdgeCollider2D edge)
			edge.points = new[] { new Vector2(-width / 2, 0), new Vector2(width / 2, 0) };
		return collider;
	}

	static SpriteRenderer MakeSprite(string name, Transform parent, string sprite)
	{
		SpriteRenderer r = Make(name, parent).AddComponent<SpriteRenderer>();
		r.sprite = new Sprite(sprite);
		return r;
	}

	/// <summary>
	/// Names count from 1: Sprites("bow_", 3) gives bow_1, bow_2 and bow_3.
	/// </summary>
	static Sprite[] Sprites(string prefix, int count)
	{
		return Enumerable.Range(1, count).Select(i => new Sprite(prefix + i)).ToArray();
	}

	#endregion

	#region MainMenu

	static void BuildMainMenu()
	{
		Make("GameController").AddComponent<GameController>();

		MusicAndSoundController sound = Make("MusicAndSoundController").AddComponent<MusicAndSoundController>();
		sound.musicSource = Make("Music", sound.transform).AddComponent<AudioSource>();
		sound.musicSource.clip = new AudioClip { name = "music" };
		sound.soundSource = Make("Sound", sound.transform).AddComponent<AudioSource>();
		// The order fixes the indexes: soundName.arrowHit is 4, which is "arrow hit" here, so
		// inserting or moving a name shifts every sound that is played by number.
		sound.sounds = new[] { "button", "walk", "landing", "fail", "arrow hit", "spare", "shot", "diamond" }
			.Select(n => new AudioClip { name = n }).ToArray();

		Make("GPSAdapter").AddComponent<GPSAdapter>();
		Make("AdsController").AddComponent<AdsController>();
		Make("AdsAdapter").AddComponent<AdsAdapter>();
		Make("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();

		GameObject canvas = Make("Canvas");
		MainMenuUiController ui = canvas.AddComponent<MainMenuUiController>();
		PlayerMenuController players = Make("PlayerMenuController", canvas.transform).AddComponent<PlayerMenuController>();
		BowMenuController bows = Make("BowMenuController", canvas.transform).AddComponent<BowMenuController>();
		ShopMenuController shop = Make("ShopMenuController", canvas.transform).AddComponent<ShopMenuController>();
		// AdsAdapter pays a MainMenu video reward through MainMenuUiController.instance.sMC, so
		// this link must be set.
		ui.sMC = shop;
		ui.fontSize = 20;
		ui.diamondCountText = MakeText("DiamondCountText", canvas.transform);
		ui.entryAnimationClip = new AnimationClip { name = "entry", length = 0.7f };

		MakeButton("PlayButton", canvas.transform, ui.PlayButton);
		MakeButton("SettingsButton", canvas.transform, ui.SettingsButton);
		MakeButton("SelectPlayerButton", canvas.transform, ui.SelectPlayerButton);
		MakeButton("SelectBowButton", canvas.transform, ui.SelectBowButton);
		MakeButton("ShopButton", canvas.transform, ui.ShopButton);
		MakeButton("TwitterButton", canvas.transform, ui.TwitterButton);
		MakeButton("FaceBookButton", canvas.transform, ui.FaceBookButton);
		MakeButton("RateUsButton", canvas.transform, ui.RateUsButton);

		// The Animator and its object are both stored; the settings controller, tick marks and
		// buttons are parented under the panel so they hide with it.
		ui.settingsPanelAnimator = MakePanel("SettingsPanel", canvas.transform);
		ui.settingsPanel = ui.settingsPanelAnimator.gameObject;
		Transform settingsPanel = ui.settingsPanel.transform;
		SettingsMenuController settings = Make("SettingsMenuController", settingsPanel).AddComponent<SettingsMenuController>();
		settings.musicTickMark = Make("MusicTickMark", settingsPanel);
		settings.soundTickMark = Make("SoundTickMark", settingsPanel);
		MakeButton("MusicOnButton", settingsPanel, settings.MusicOnButton);
		MakeButton("SoundOnButton", settingsPanel, settings.SoundOnButton);
		MakeButton("LeaderBoardButton", settingsPanel, settings.LeaderBoardButton);
		MakeButton("AchievementsButton", settingsPanel, settings.AchievementsButton);
		MakeButton("SettingPanelPanelCloseButton", settingsPanel, ui.SettingPanelPanelCloseButton);

		ui.heroesPanelAnimator = MakePanel("HeroesPanel", canvas.transform);
		ui.heroesPanel = ui.heroesPanelAnimator.gameObject;
		players.playerLockSprite = new Sprite("lock");
		players.playerIcons = Sprites("hero_icon_", Heroes);
		// All twelve hero buttons share PlayerButtonFunction and pass it no argument, just as the
		// bow buttons below share WeaponButtonFunction.
		players.playerButtons = Enumerable.Range(1, Heroes).Select(i => MakeButton("PlayerButton" + i, ui.heroesPanel.transform, players.PlayerButtonFunction)).ToArray();
		players.playerTickMark = Enumerable.Range(1, Heroes).Select(i => Make("PlayerTickMark" + i, ui.heroesPanel.transform)).ToArray();
		MakeButton("HeroesPanelCloseButton", ui.heroesPanel.transform, ui.HeroesPanelCloseButton);

		ui.bowsPanelAnimator = MakePanel("BowsPanel", canvas.transform);
		ui.bowsPanel = ui.bowsPanelAnimator.gameObject;
		bows.weaponLockSprite = new Sprite("lock");
		bows.weaponIcons = Sprites("bow_icon_", Heroes);
		bows.weaponButtons = Enumerable.Range(1, Heroes).Select(i => MakeButton("WeaponButton" + i, ui.bowsPanel.transform, bows.WeaponButtonFunction)).ToArray();
		bows.weaponTickMark = Enumerable.Range(1, Heroes).Select(i => Make("WeaponTickMark" + i, ui.bowsPanel.transform)).ToArray();
		MakeButton("BowsPanelCloseButton", ui.bowsPanel.transform, ui.BowsPanelCloseButton);

		ui.shopPanelAnimator = MakePanel("ShopPanel", canvas.transform);
		ui.shopPanel = ui.shopPanelAnimator.gameObject;
		Transform shopPanel = ui.shopPanel.transform;
		// Store buttons reach the shop only through AppStore.Purchase, which runs the callback
		// only when a purchase completes.
		MakeButton("BuyThousandDiamondButton", shopPanel, () => AppStore.Purchase("diamonds_1000", shop.BuyThousandDiamondButton));
		MakeButton("BuyTenThousandDiamondButton", shopPanel, () => AppStore.Purchase("diamonds_10000", shop.BuyTenThousandDiamondButton));
		MakeButton("UnlockAllPlayerButton", shopPanel, () => AppStore.Purchase("unlock_all_heroes", shop.UnlockAllPlayerButton));
		MakeButton("UnlockAllBowsButton", shopPanel, () => AppStore.Purchase("unlock_all_bows", shop.UnlockAllBowsButton));
		// The free diamonds button is kept on the shop; a watched video's reward comes back to the
		// shop through AdsAdapter.
		shop.freeVideoButton = MakeButton("FreeDiamondsButton", shopPanel, shop.FreeDiamondsButton);
		MakeButton("ShopPanelCloseButton", shopPanel, ui.ShopPanelCloseButton);
		shop.fontSize = 20;
		// Both the award panel and the reward particles start inactive.
		shop.awardPanel = Make("AwardPanel", shopPanel, false);
		shop.giftedDiamondText = MakeText("GiftedDiamondText", shop.awardPanel.transform);
		shop.rewardParticles = Make("RewardParticles", shopPanel, false).AddComponent<ParticleSystem>();
	}

	#endregion

	#region Game

	// The camera's half width is 360 at the host's 1920 x 1080: the view spans x 195 to 915.
	const float cameraX = 555f;

	static void BuildGame()
	{
		GameObject cameraObject = Make("Main Camera", new Vector3(cameraX, 0, -10));
		// BuildScenery finds this camera through Camera.main, which in Unity looks it up by the
		// MainCamera tag, so both the tag and the build order matter.
		cameraObject.tag = "MainCamera";
		Camera camera = cameraObject.AddComponent<Camera>();
		// Orthographic size is the half height: 202.5 times 1920 / 1080 gives the half width of
		// 360, so the view is 720 wide.
		camera.orthographicSize = 202.5f;
		CameraMovement cameraMovement = cameraObject.AddComponent<CameraMovement>();
		cameraMovement.mainCamera = camera;
		// 305 is the camera's x less 250, the x of the first platform.
		cameraMovement.offset = cameraX - 250f;
		cameraMovement.speed = 400f;

		GameSceneUIController ui = BuildGameUi(out ScoreSystem score);
		Make("ScreenShot").AddComponent<ScreenShot>();

		BuildingController buildings = Make("BuildingController").AddComponent<BuildingController>();
		buildings.firstTime = false;
		buildings.noOfBuildingPlatformSetTobeIniiated = 2;
		PlatformInitiator platforms = Make("PlatformInitiator").AddComponent<PlatformInitiator>();

		GameObject dust = Make("Dust");
		// The same Dust object later goes to both the hero and its body script as their dust
		// particle system.
		dust.AddComponent<DustScript>().dust = dust.AddComponent<ParticleSystem>();
		EngineHost.MarkAsset(dust);
		// Three building templates, each 60 wide, are 300, 400 and 500 tall, and all sit at (0,
		// 77, 1).
		buildings.buildingPrefab = new[] { 300f, 400f, 500f }.Select(h => MakeBuilding(new Vector3(0, 77, 1), 60, h)).ToArray();
		platforms.b2Prefab = MakePlatform(Vector3.zero, 100, false);
		// Plain platforms are 100 wide; the two size variations, 70 and 140 wide, carry a gem.
		platforms.b2SizeVariationPrefab = new[] { MakePlatform(Vector3.zero, 70, true), MakePlatform(Vector3.zero, 140, true) };
		// Covers all six templates (three buildings, two variations and the plain platform) and
		// passes each to EngineHost.MarkAsset, as was done for the dust.
		foreach (GameObject prefab in buildings.buildingPrefab.Concat(platforms.b2SizeVariationPrefab).Append(platforms.b2Prefab))
			EngineHost.MarkAsset(prefab);

		// The first platform has been landed on already; the building swung from stands behind it.
		B2 firstPlatform = MakePlatform(new Vector3(250, 0, 1), 100, false).GetComponent<B2>();
		// These fields are set as a landed platform would have them, and the platform's top edge
		// is made solid, where MakePlatform leaves it a trigger.
		firstPlatform.colisionCount = 2;
		firstPlatform.playerCollided = true;
		firstPlatform.wowCollision = true;
		firstPlatform.GetComponent<EdgeCollider2D>().isTrigger = false;
		// At x 120, this building stands 130 to the left of the platform at 250.
		MakeBuilding(new Vector3(120, 77, 1), 60, 400);

		BuildHero(firstPlatform, dust);
		BuildScenery();

		GameObject deathZone = Make("DeathZone", new Vector3(cameraX, -400, 0));
		// The death zone is not a child of the camera; at 100000 wide, its trigger spans x from
		// -49445 to 50555, 400 below the platforms.
		Box<BoxCollider2D>(deathZone, 100000, 100, true);
		deathZone.AddComponent<DeathScript>();

		// Unlike the menu panels, the instructions panel starts active.
		GameObject instructions = Make("InstructionsPanel", ui.transform);
		instructions.AddComponent<InstructionScript>();
		MakeText("InstructionsText", instructions.transform, "Tap to shoot the arrow");
	}

	static GameSceneUIController BuildGameUi(out ScoreSystem score)
	{
		GameObject canvas = Make("Canvas");
		GameSceneUIController ui = canvas.AddComponent<GameSceneUIController>();
		// ScoreSystem gets its own root object, while its texts live on the canvas and in the
		// death menu.
		score = Make("ScoreSystem").AddComponent<ScoreSystem>();
		score.randomScore = new int[10];
		score.score = MakeText("ScoreText", canvas.transform, "0");
		score.diamondText = MakeText("DiamondText", canvas.transform);

		// The death menu holds the score texts and its buttons, all hidden until the menu is
		// activated.
		ui.deathMenuAnimator = MakePanel("DeathMenu", canvas.transform);
		ui.deathMenu = ui.deathMenuAnimator.gameObject;
		Transform death = ui.deathMenu.transform;
		score.deathPanelScore = MakeText("DeathScoreText", death);
		score.bestScore = MakeText("BestScoreText", death);
		MakeButton("HomeButton", death, ui.HomeButton);
		MakeButton("ReloadButton", death, ui.ReloadButton);
		ui.shareButtonAnimator = MakeButton("ShareButton", death, ui.ShareButton).gameObject.AddComponent<Animator>();
		MakeButton("AchievementsButton", death, ui.AchievementsButton);
		MakeButton("LeaderBoardButton", death, ui.LeaderBoardButton);
		ui.freeVideoButton = MakeButton("FreeGiftButton", death, ui.FreeGiftButton);
		ui.freeGiftAndVideoButtonImage = ui.freeVideoButton.image;
		ui.FreeGiftAndVideoButtonAnimator = ui.freeVideoButton.gameObject.AddComponent<Animator>();
		// The gift button has two sprites: video_gift at index 0 and ready_gift at index 1.
		ui.freeGiftAndVideoButtonSprite = new[] { new Sprite("video_gift"), new Sprite("ready_gift") };
		ui.dancingButtonAnimationClip = new AnimationClip { name = "dancing", length = 1f };

		ui.oneMoreMenuAnimator = MakePanel("OneMoreMenu", canvas.transform);
		ui.oneMoreMenu = ui.oneMoreMenuAnimator.gameObject;
		// This button calls the same ui.FreeGiftButton as the death menu's FreeGiftButton.
		MakeButton("OneMoreFreeGiftButton", ui.oneMoreMenu.transform, ui.FreeGiftButton);
		MakeButton("OneMoreMenuCloseButton", ui.oneMoreMenu.transform, ui.OneMoreMenuCloseButton);

		ui.rateUsAnimator = MakePanel("RateUsMenu", canvas.transform);
		ui.rateUsMenu = ui.rateUsAnimator.gameObject;
		MakeButton("RateUsButton", ui.rateUsMenu.transform, ui.RateUsButtonFunctionality);
		MakeButton("RateUsMenuCloseButton", ui.rateUsMenu.transform, ui.RateUsMenuCloseButton);

		ui.fontSize = 20;
		ui.awardPanel = Make("AwardPanel", canvas.transform, false);
		ui.giftedDiamondText = MakeText("GiftedDiamondText", ui.awardPanel.transform);
		ui.rewardParticles = Make("RewardParticles", canvas.transform, false).AddComponent<ParticleSystem>();
		return ui;
	}

	static GameObject MakeBuilding(Vector3 position, float width, float height)
	{
		GameObject building = Make("Building", position);
		building.tag = "Building";
		building.layer = LayerMask.NameToLayer("Water");
		Box<BoxCollider2D>(building, width, height, true);
		building.AddComponent<BuildingScript>();
		return building;
	}

	/// <summary>A platform: its swing point first, the bouncing box, the inside stopper, the left edge and maybe a gem.</summary>
	static GameObject MakePlatform(Vector3 position, float width, bool gem)
	{
		GameObject platform = Make("Platform", position);
		platform.tag = "PlatForm";
		// The platform's own top edge is a trigger segment as wide as the platform; the solid edge
		// is the bouncing box, 10 below.
		Box<EdgeCollider2D>(platform, width, 0, true);
		B2 b2 = platform.AddComponent<B2>();
		b2.speed = 100f;
		// Made before the other children, so the swing point is child 0. Children get world
		// positions built from the platform's: at (250, 0, 1) with width 100, the swing point
		// lands at (280, 20, 1), the bouncing box at y -10, the inside stopper at y -5 and the
		// left edge at x 200.
		Make("SwingPoint", position + new Vector3(width / 2 - 20, 20, 0), platform.transform);

		GameObject box = Make("BouncingBox", position + new Vector3(0, -10, 0), platform.transform);
		b2.bBox = box.AddComponent<BouncingBoxColliderScript>();
		b2.bBox.eC2D = Box<EdgeCollider2D>(box, width, 0, false);

		GameObject inside = Make("InsideStopper", position + new Vector3(0, -5, 0), platform.transform);
		// The stopper is 10 narrower than the platform, so it is 90 by 8 for width 100.
		Box<BoxCollider2D>(inside, width - 10, 8, true);
		b2.insidePlatformMovementStopper = inside.AddComponent<InsidePlatformMovementStopper>();

		GameObject leftEdge = Make("LeftEdge", position + new Vector3(-width / 2, -5, 0), platform.transform);
		Box<BoxCollider2D>(leftEdge, 4, 10, true);
		leftEdge.AddComponent<LeftSideEdgeColliderScriptOfB2>();

		if (gem)
		{
			// The gem sits 40 above the platform, with a 10 by 10 trigger and a Boom particle
			// system as its child.
			GameObject diamond = Make("DiamondGem", position + new Vector3(0, 40, 0), platform.transform);
			DiamondGemScript script = diamond.AddComponent<DiamondGemScript>();
			script.mySR = diamond.AddComponent<SpriteRenderer>();
			script.mySR.sprite = new Sprite("diamond");
			script.myBC = Box<BoxCollider2D>(diamond, 10, 10, true);
			script.boom = Make("Boom", diamond.transform).AddComponent<ParticleSystem>();
		}
		return platform;
	}

	static void BuildHero(B2 firstPlatform, GameObject dust)
	{
		GameObject player = Make("Player", new Vector3(180, 20, 0));
		player.tag = "Player";
		Box<BoxCollider2D>(player, 10, 10, false);
		Movementscript hero = player.AddComponent<Movementscript>();
		hero.playerRB = player.AddComponent<Rigidbody2D>();
		hero.Fj = player.AddComponent<FixedJoint2D>();
		hero.b2 = firstPlatform;
		hero.walkSpeed = 40f;
		hero.swingSpeed = 90f;
		hero.aimAnimation = new AnimationClip { name = "aim", length = 1.5f };
		hero.dustParticleSystem = dust;

		GameObject body = Make("PlayerBody", player.transform);
		body.tag = "Player";
		// Set after parenting, so this is a local position: with the player unrotated, the body
		// sits at world (140, 20.8, 0).
		body.transform.localPosition = new Vector3(-40f, 0.8f, 0f);
		Box<BoxCollider2D>(body, 20, 40, false);
		hero.playerBody = body;
		hero.playerBodyRigidbody = body.AddComponent<Rigidbody2D>();
		hero.playerAnimator = body.AddComponent<Animator>();
		hero.Fj.connectedBody = hero.playerBodyRigidbody;
		hero.PlayerBodyScript = body.AddComponent<HalfOfPlayerMovementScript>();
		hero.PlayerBodyScript.rb = hero.playerBodyRigidbody;
		hero.PlayerBodyScript.dustParticleSystem = dust;
		body.AddComponent<PlayerSelectionSystemManager>();
		foreach (string sprite in heroSpriteNames)
			MakeSprite(char.ToUpper(sprite[0]) + sprite.Substring(1), body.transform, sprite);

		SpriteRenderer bowRenderer = MakeSprite("Bow", body.transform, "bow_1");
		BowSelectionManager bow = bowRenderer.gameObject.AddComponent<BowSelectionManager>();
		bow.bowSpriteRendere = bowRenderer;
		bow.bows = Sprites("bow_", Heroes);
		// This is a world position, the body's plus 50 along x, giving (190, 20.8, 0); the psedo
		// arrow is made at the same point and tilted 20 degrees about z.
		GameObject bowTip = Make("BowTip", body.transform.position + new Vector3(50, 0, 0), bowRenderer.transform);
		GameObject psedoArrow = Make("PsedoArrow", bowTip.transform.position, bowRenderer.transform);
		psedoArrow.transform.rotation = Quaternion.Euler(0, 0, 20);
		hero.psedoArrowScript = psedoArrow.AddComponent<PsedoArrow>();

		// The real arrow is a root object that starts inactive, with a 10 by 2 trigger.
		GameObject arrow = Make("Arrow", null, false);
		arrow.tag = "Arrow";
		Box<BoxCollider2D>(arrow, 10, 2, true);
		hero.arrowMovement = arrow.AddComponent<ArrowMovement_2>();
		hero.arrowMovement.psedoArrow = psedoArrow.transform;
		hero.arrowMovement.speed = 400f;
		hero.arrowMovement.positiveHitOscilationLimits = 60;
		hero.arrowMovement.negativeHitOscilationLimit = -20;
		hero.arrowPosition = arrow.transform;

		GameObject ropeObject = Make("RopeGenerator");
		RopeGenerator rope = ropeObject.AddComponent<RopeGenerator>();
		rope.lineRenderer = ropeObject.AddComponent<LineRenderer>();
		rope.lineRenderer.enabled = false;
		// The rope, the hero and AlternativePlayer all refer to the same bow tip and arrow
		// objects.
		rope.bowTip = bowTip;
		rope.arrow = arrow;
		rope.arrowMovement = hero.arrowMovement;
		rope.psedoArrow = psedoArrow;
		rope.psedoArrowScript = hero.psedoArrowScript;
		rope.playerAnimator = hero.playerAnimator;
		// Colours run from green to red as i / 11 goes from 0 to 1 over the twelve heroes: i = 0
		// gives (0, 1, 0.5) and i = 11 gives (1, 0, 0.5).
		rope.availableRopeColor = Enumerable.Range(0, Heroes).Select(i => new Color(i / 11f, 1f - i / 11f, 0.5f)).ToArray();
		hero.ropeGenerator = rope;
		// The restart button has no parent, so it is a root object outside the canvas.
		MakeButton("RestartButton", null, rope.TemporaryRestartButton);

		GameObject dotted = Make("DottedLine", player.transform);
		LineRendererScript line = dotted.AddComponent<LineRendererScript>();
		line.dottedLine = dotted.AddComponent<LineRenderer>();
		line.origin = bowTip.transform;
		line.raycastOrigin = player.transform;
		line.multipler = 0.1f;
		// The laser tip sits at the player's position plus (100, 36, 0), which is world (280, 56,
		// 0), and also serves as the line's target.
		line.tipOfLaser = Make("TipOfLaser", player.transform.position + new Vector3(100, 36, 0), dotted.transform);
		line.target = line.tipOfLaser.transform;

		// Starts inactive; AlternativePlayer's drawing coroutine hides its line and deactivates
		// this object again once drawTime runs out.
		GameObject alternative = Make("AlternativePlayer", null, false);
		hero.alternativePlayer = alternative.AddComponent<AlternativePlayer>();
		hero.alternativePlayer.lineRenderer = alternative.AddComponent<LineRenderer>();
		hero.alternativePlayer.bowTip = bowTip.transform;
		hero.alternativePlayer.arrow = arrow.transform;
	}

	static void BuildScenery()
	{
		BackgroundChangeScript change = Make("BackgroundChanger").AddComponent<BackgroundChangeScript>();
		change.backgroundSprites = Sprites("background_", 3);
		change.leftSideSprites = Sprites("left_side_", 3);
		// Three 720-wide tiles sit side by side: centred at -165, 555 and 1275, they cover x -525
		// to 1635, with the middle one exactly matching the camera's view.
		change.backgroundSpriteRenderer = new[] { -165f, 555f, 1275f }.Select(x => Tile("Background", x, 720f, 0f, "background_1")).ToArray();
		// MakeSprite sets no position, so the left side sprite sits at the world origin.
		change.leftSideSpriteRenderer = new[] { MakeSprite("LeftSide", null, "left_side_1") };
		foreach (float x in new[] { -165f, 555f, 1275f })
			Tile("GrassLine", x, 720f, -190f, "grass");

		Transform view = Camera.main.transform;
		// The position is given in world terms and then kept as an offset under the camera: the
		// spawner at x 955 is 40 past the view's right edge at 915, and it moves with the camera.
		GameObject spawner = Make("BGSpawner", new Vector3(cameraX + 400, 0, 0), view);
		Box<BoxCollider2D>(spawner, 10, 500, true);
		spawner.AddComponent<BGSpawner>();
		// The collector at x -245 is 440 to the left of the view's left edge at 195.
		GameObject collector = Make("BGCollector", new Vector3(cameraX - 800, 0, 0), view);
		Box<BoxCollider2D>(collector, 10, 500, true);
		collector.AddComponent<BGCollector>();
	}

	/// <summary>
	/// The tag also serves as the object's name, so each tile is named and tagged Background or
	/// GrassLine.
	/// </summary>
	static SpriteRenderer Tile(string tag, float x, float width, float y, string sprite)
	{
		SpriteRenderer tile = MakeSprite(tag, null, sprite);
		tile.gameObject.tag = tag;
		tile.transform.position = new Vector3(x, y, 5);
		Box<BoxCollider2D>(tile.gameObject, width, 100, true);
		return tile;
	}

	#endregion
}
