// Stand-in for the Unity engine: sprites, renderers, animation, sound and particles, written from
// the calls in src/. Nothing is drawn or played: each holds its values, and a playing sound prints
// its clip.
using System;

namespace UnityEngine
{
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1);
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Vector2 mainTextureOffset;

		public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }
	}

	public class Renderer : Behaviour { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class LineRenderer : Renderer
	{
		public Material material = new Material();
		Vector3[] positions = new Vector3[0];

		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { return positions[index]; }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class RuntimeAnimatorController : Object { }

	public class AnimatorOverrideController : RuntimeAnimatorController { }

	/// <summary>Keeps the last trigger set and its speed.</summary>
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public string lastTrigger;

		public void SetTrigger(string triggerName) { lastTrigger = triggerName; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("Sound: " + (clip == null ? "(no clip)" : clip.name) + " on " + name);
		}

		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
