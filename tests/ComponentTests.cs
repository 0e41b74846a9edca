/*
 * Builds small scenes by hand after resetting the host on the test's save folder, then drives
 * frames, taps, axes, button presses and trigger events through the host and reads the scripts'
 * public fields. Make places a new object at a world position, optionally under a parent;
 * MakeCamera adds a size 5 orthographic camera tagged MainCamera at z -10 for the tests whose taps
 * must land on world objects. The last test alone starts from the game's own scene, played from
 * the menu, and adds a detector to the hero there.
 */
using UnityEngine;
using Xunit;

/// <summary>Scripts that no scene uses, each attached to objects under the engine stand-in.</summary>
public class ComponentTests : GameTest
{
	static GameObject Make(string name, Vector3 position, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		if (parent != null)
			go.transform.SetParent(parent);
		return go;
	}

	static Camera MakeCamera()
	{
		GameObject go = Make("Main Camera", new Vector3(0, 0, -10));
		go.tag = "MainCamera";
		Camera camera = go.AddComponent<Camera>();
		camera.orthographicSize = 5;
		return camera;
	}

	[Fact]
	public void RopeShooterHangsAMotorHingeOnWhatTheTapHits()
	{
		EngineHost.Reset(save);
		MakeCamera();
		GameObject target = Make("Target", new Vector3(0, 0, 0));
		// A 2 by 2 box at the origin spans -1 to 1 on both axes, so a tap that misses it must
		// leave no rope.
		target.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
		Rigidbody2D body = target.AddComponent<Rigidbody2D>();
		GameObject shooterObject = Make("Shooter", new Vector3(-5, 0, 0));
		RopeShooter shooter = shooterObject.AddComponent<RopeShooter>();
		shooter.ropeShooter = shooterObject;
		shooter.lineRenderer = shooterObject.AddComponent<LineRenderer>();
		shooter.lineRenderer.enabled = false;
		shooter.anchorTransform = Make("Anchor", new Vector3(-4, 1, 0), shooterObject.transform).transform;

		// This screen point is not expected to land on the box, so no hinge is added and the line
		// stays hidden.
		EngineHost.Tap(new Vector3(960, 1080, 0));
		Assert.Null(shooterObject.GetComponent<HingeJoint2D>());
		Assert.False(shooter.lineRenderer.enabled);

		EngineHost.Tap(new Vector3(960, 540, 0));
		HingeJoint2D rope = shooterObject.GetComponent<HingeJoint2D>();
		Assert.Same(body, rope.connectedBody);
		// The expected anchor of (1, 1) is the anchor object's offset from the shooter: (-4, 1)
		// minus (-5, 0).
		Assert.Equal((1f, 1f, false), (rope.anchor.x, rope.anchor.y, rope.autoConfigureConnectedAnchor));
		Assert.Equal((true, 45f), (rope.useMotor, rope.motor.motorSpeed));
		Assert.True(shooter.lineRenderer.enabled);
		Assert.Equal(new Vector3(-4, 1, 0), shooter.lineRenderer.GetPosition(1));

		// A second tap on the same target must not stack a second hinge.
		EngineHost.Tap(new Vector3(960, 540, 0));
		Assert.Single(shooterObject.GetComponentsInChildren<HingeJoint2D>());
	}

	[Fact]
	public void TempPlayerJumpsOnlyWhenGroundedAndMovesSideways()
	{
		EngineHost.Reset(save);
		// The ground box spans y -1.5 to -0.5, so a ground check at y -1 starts inside it; mask 1
		// holds only layer 0's bit.
		Make("Ground", new Vector3(0, -1, 0)).AddComponent<BoxCollider2D>().size = new Vector2(10, 1);
		GameObject player = Make("Player", Vector3.zero);
		Rigidbody2D rb = player.AddComponent<Rigidbody2D>();
		TempPlayerScriptforplatformtest script = player.AddComponent<TempPlayerScriptforplatformtest>();
		script.groundCheck = Make("GroundCheck", new Vector3(0, -1, 0), player.transform).transform;
		script.whatIsGround = 1;
		script.speed = 5;
		script.jumpForce = 7;

		EngineHost.SetAxis("Horizontal", -1);
		EngineHost.RunFrames(1);
		// An axis of -1 times speed 5 gives the expected x velocity of -5.
		Assert.Equal((-5f, true), (rb.velocity.x, script.isGrounded));
		EngineHost.PressButton("Jump");
		Assert.Equal((7f, false), (rb.velocity.y, script.isGrounded));

		// Lifted to y 5, the ground check is outside the box, so a jump press must leave the y
		// velocity at 0.
		script.groundCheck.position = new Vector3(0, 5, 0);
		rb.velocity = Vector2.zero;
		EngineHost.PressButton("Jump");
		Assert.Equal(0f, rb.velocity.y);
	}

	[Fact]
	public void TestScriptTurnsTheBodyAboutTheGivenPoint()
	{
		EngineHost.Reset(save);
		GameObject body = Make("Body", new Vector3(1, 0, 0));
		TestScript script = body.AddComponent<TestScript>();
		script.rb = body.AddComponent<Rigidbody2D>();
		script.rotateArround = Make("Pivot", new Vector3(2, 3, 0)).transform;
		script.speed = 60;
		EngineHost.RunFrames(1);
		// The expected centre of mass (1, 3) is the pivot (2, 3) minus the body's position (1, 0).
		Assert.Equal((1f, 3f), (script.rb.centerOfMass.x, script.rb.centerOfMass.y));
		// At 60 degrees a second, one frame must add 1 degree, so the asserts take a frame as 1/60
		// s; the right vector then rises by sin(1°).
		Assert.Equal(1f, script.rb.rotation, 4);
		Assert.Equal(System.Math.Sin(System.Math.PI / 180), (body.transform.rotation * Vector3.right).y, 4);
		EngineHost.RunFrames(1);
		Assert.Equal(2f, script.rb.rotation, 4);
	}

	[Fact]
	public void TrialCameraFitsItsSizeToTheScreensAspect()
	{
		EngineHost.Reset(save);
		Camera camera = MakeCamera();
		camera.gameObject.AddComponent<TrialCameraScript>();
		EngineHost.RunFrames(1);
		// The camera starts at size 5 from MakeCamera, so one frame of the script must set this
		// value.
		Assert.Equal(202.5f, camera.orthographicSize, 3);
	}

	[Fact]
	public void GenevineCollisionDetectorTurnsTrueFromTheSecondPlatformEntry()
	{
		EngineHost.Reset(save);
		GameObject detectorObject = Make("Detector", Vector3.zero);
		detectorObject.AddComponent<BoxCollider2D>();
		GenevineCollisionDetector detector = detectorObject.AddComponent<GenevineCollisionDetector>();
		Make("PlatForm", Vector3.zero).AddComponent<BoxCollider2D>().tag = "PlatForm";
		Make("Other", Vector3.zero).AddComponent<BoxCollider2D>();

		// Only entries with objects tagged PlatForm count: the first sets the count to 1 and is
		// not yet genuine, the untagged one adds nothing.
		Trigger("enter", "Detector", "PlatForm");
		Trigger("enter", "Detector", "Other");
		Assert.Equal((1, false), (detector.collisioCount, detector.isGenivineCollision));
		Trigger("enter", "Detector", "PlatForm");
		Assert.Equal((2, true), (detector.collisioCount, detector.isGenivineCollision));
		Trigger("enter", "Detector", "Other");
		// Once true, the flag stays true through later entries of any object.
		Assert.True(detector.isGenivineCollision);
	}

	[Fact]
	public void SwingPositionDetectorStopsTheWalkOnlyForTheSwingPosition()
	{
		Click("PlayButton");
		EngineHost.RunFrames(1);
		Find("Player").AddComponent<SwingPositionDetector>();
		GameObject marker = Make("Marker", Movementscript.instance.transform.position);
		marker.AddComponent<BoxCollider2D>().isTrigger = true;

		// The marker sits on the hero; while untagged it must leave the walk going, and only the
		// SwingPosition tag stops it.
		Trigger("stay", "Player", "Marker");
		Assert.True(Movementscript.instance.isMovingOnPlatform);
		marker.tag = "SwingPosition";
		Trigger("stay", "Player", "Marker");
		Assert.False(Movementscript.instance.isMovingOnPlatform);
	}
}
