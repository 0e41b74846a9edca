// Stand-in for the Unity engine: UI components, the event system, events and scene loading,
// written from the calls in src/. Nothing is drawn; a button's onClick is wired by the scene builders.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
				call();
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour { }

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent();

		/// <summary>The Image on the button's own object.</summary>
		public Image image { get { return GetComponent<Image>(); } }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;

		public GameObject currentSelectedGameObject { get; private set; }

		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }

		void OnEnable() { current = this; }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public Scene(string name, int buildIndex)
		{
			this.name = name;
			this.buildIndex = buildIndex;
		}

		public string name { get; }
		public int buildIndex { get; }
	}

	/// <summary>A load asked for during a frame swaps the scenes at its end.</summary>
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { EngineHost.RequestScene(EngineHost.IndexOf(sceneName)); }
		public static void LoadScene(int sceneBuildIndex) { EngineHost.RequestScene(sceneBuildIndex); }
		public static Scene GetActiveScene() { return EngineHost.activeScene; }
	}
}
