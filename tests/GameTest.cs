// Each test starts the game as the example does, in a fresh save folder, and drives it through
// the host controls. The tests share the engine's statics, so they run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	protected readonly string save = Path.Combine(Path.GetTempPath(), "arrowswings-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Console.SetOut(output);
		AdsNetwork.rewardedVideoLoaded = true;
		AdsNetwork.interstitialsShown = 0;
		AppStore.SetPaid(false);
		AndroidJavaObject.rejectFileUris = false;
		GamesService.steps.Clear();
		GamesService.unlocked.Clear();
		GamesService.bestScores.Clear();
		Launch();
	}

	/// <summary>Starts the program anew on the same save folder, as the example does.</summary>
	protected void Launch()
	{
		EngineHost.Reset(save);
		Scenes.Register();
		EngineHost.LoadScene("MainMenu");
		EngineHost.RunFrames(1);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Assert.Empty(EngineHost.errors);
		Directory.Delete(save, true);
	}

	/// <summary>What the program printed since the last call.</summary>
	protected string Printed()
	{
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}

	protected static void Click(string name) { Assert.Equal("clicked " + name, EngineHost.Click(name)); }
	protected static void Trigger(string phase, string a, string b) { Assert.StartsWith("trigger", EngineHost.Raise(true, phase, a, b)); }
	protected static void Collide(string phase, string a, string b) { Assert.StartsWith("collide", EngineHost.Raise(false, phase, a, b)); }
	protected static GameObject Find(string name) { return EngineHost.Find(name); }
	protected static GameController Game { get { return GameController.instance; } }

	protected static void WaitFor(Func<bool> condition, float seconds = 10f)
	{
		for (int i = 0; i < seconds * 60 && !condition(); i++)
			EngineHost.RunFrames(1);
		Assert.True(condition());
	}

	/// <summary>Plays from the menu to the first aim, when a tap may fire.</summary>
	protected void PlayToAim()
	{
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MainMenu")
			Click("PlayButton");
		EngineHost.RunFrames(1);
		WaitFor(() => RopeGenerator.instance.canFire);
	}

	/// <summary>Fires at the building ahead and hits it.</summary>
	protected void ShootAndHit()
	{
		PlayToAim();
		EngineHost.Tap(new Vector3(960, 540, 0));
		Transform arrow = Find("Arrow").transform, building = Find("Building(Clone)").transform;
		WaitFor(() => arrow.position.x >= building.position.x - 30);
		Trigger("enter", "Arrow", "Building(Clone)");
	}

	/// <summary>The second contact with the next platform: a landing unless the hero is inside it.</summary>
	protected void Land()
	{
		ShootAndHit();
		Trigger("exit", "Platform(Clone)", "Player");
		// No physics here: the hero is put where the swing would have thrown it, on the platform.
		Vector3 platform = NextPlatform.transform.position;
		Movementscript.instance.transform.position = new Vector3(platform.x - 20, platform.y + 20, 0);
		Collide("enter", "Player", "Platform(Clone)");
		Collide("enter", "Player", "Platform(Clone)");
	}

	protected static B2 NextPlatform { get { return Find("Platform(Clone)").GetComponent<B2>(); } }
}
