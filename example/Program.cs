// The start: does the host's part. Registers the two scenes, loads MainMenu, then reads one command
// a line from standard input until it ends. Saves go to the folder given as the first argument,
// else ./save.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	const string Help = "commands: click NAME | tap | wait SECONDS | trigger enter|stay|exit A B | collide enter|stay|exit A B | show";

	public static void Main(string[] args)
	{
		EngineHost.Reset(args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "save"));
		Scenes.Register();
		EngineHost.LoadScene("MainMenu");
		// One frame runs before the help line, so the first command meets a scene that has already
		// been through a frame.
		EngineHost.RunFrames(1);
		Console.WriteLine(Help);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// RemoveEmptyEntries ignores repeated spaces; a blank line gives no words, Run returns
			// null and nothing is printed.
			string answer = Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			if (answer != null)
				Console.WriteLine(answer);
		}
	}

	public static string Run(string[] words)
	{
		if (words.Length == 0)
			return null;
		switch (words[0])
		{
			case "click" when words.Length == 2:
				return EngineHost.Click(words[1]);
			case "tap" when words.Length == 1:
				EngineHost.Tap(new Vector3(Screen.width / 2, Screen.height / 2, 0));
				return "tapped";
			// A negative or unreadable number, as in "wait -1", fails the guard and falls to
			// default, which echoes the command with the help text.
			case "wait" when words.Length == 2 && float.TryParse(words[1], out float seconds) && seconds >= 0:
				EngineHost.Wait(seconds);
				return "waited " + seconds + " s";
			case "trigger" when words.Length == 4:
			// words[0] picks trigger or collision, words[1] is the phase, and words[2] and
			// words[3] name the two objects.
			case "collide" when words.Length == 4:
				return EngineHost.Raise(words[0] == "trigger", words[1], words[2], words[3]);
			case "show" when words.Length == 1:
				return Show();
			default:
				return "unknown command: " + string.Join(" ", words) + " (" + Help + ")";
		}
	}

	/// <summary>The screen as text.</summary>
	public static string Show()
	{
		GameObject[] live = EngineHost.Live().ToArray();
		StringWriter o = new StringWriter();
		o.WriteLine("scene: " + SceneManager.GetActiveScene().name);
		// Panels count as open by name alone: any live object whose name ends in Panel or Menu,
		// such as DeathMenu, is listed.
		o.WriteLine("open: " + string.Join(", ", live.Where(g => g.name.EndsWith("Panel") || g.name.EndsWith("Menu")).Select(g => g.name)));
		foreach (Text t in live.Select(g => g.GetComponent<Text>()).Where(t => t != null))
			o.WriteLine("text " + t.name + ": " + t.text);
		// Buttons whose interactable is false carry " (off)" after their name.
		o.WriteLine("buttons: " + string.Join(", ", live.Select(g => g.GetComponent<Button>()).Where(b => b != null).Select(b => b.name + (b.interactable ? "" : " (off)"))));
		Place(o, "hero", live.Where(g => g.GetComponent<Movementscript>() != null));
		Place(o, "arrow", live.Where(g => g.GetComponent<ArrowMovement_2>() != null));
		Place(o, "platforms", live.Where(g => g.GetComponent<B2>() != null));
		Place(o, "buildings", live.Where(g => g.GetComponent<BuildingScript>() != null));
		// TrimEnd drops the last newline, since Main prints the answer with WriteLine.
		return o.ToString().TrimEnd();
	}

	static void Place(StringWriter o, string label, System.Collections.Generic.IEnumerable<GameObject> objects)
	{
		// An empty list leaves the label line out, so a MainMenu screen shows none of these four
		// lines.
		string list = string.Join(", ", objects.Select(g => g.name + " " + g.transform.position));
		if (list.Length > 0)
			o.WriteLine(label + ": " + list);
	}
}
