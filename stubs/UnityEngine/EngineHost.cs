// Stand-in for the Unity engine: the host's part. It keeps the objects, runs frames and the
// scripts' messages in creation order, coroutines, invokes, destruction, scene loads and
// prefab copies. Its public members are the host controls that the example and the tests use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float step = 1f / 60f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, int> sceneIndex = new Dictionary<string, int>();
		static readonly Dictionary<int, string> sceneName = new Dictionary<int, string>();
		static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
		static readonly List<GameObject> pending = new List<GameObject>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		static readonly List<GameObject> destroyQueue = new List<GameObject>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static int created, buildDepth, frameCount;
		static bool inFrame;
		static int? sceneToLoad;
		static Action uiAction;

		internal static Scene activeScene;

		/// <summary>Exceptions thrown by scripts: logged and kept here, as the engine goes on after them.</summary>
		public static readonly List<string> errors = new List<string>();

		#region Host controls

		/// <summary>Destroys every object, forgets the scenes and points the data folder at the given one.</summary>
		public static void Reset(string dataPath)
		{
			foreach (GameObject go in objects.ToArray())
				DestroyNow(go);
			objects.Clear();
			pending.Clear();
			routines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			sceneIndex.Clear();
			sceneName.Clear();
			builders.Clear();
			errors.Clear();
			sceneToLoad = null;
			buildDepth = 0;
			Time.time = 0;
			Input.Clear();
			Input.axes.Clear();
			Application.persistentDataPath = dataPath;
		}

		public static void RegisterScene(string name, int buildIndex, Action build)
		{
			sceneIndex[name] = buildIndex;
			sceneName[buildIndex] = name;
			builders[buildIndex] = build;
		}

		/// <summary>Loads a scene at once, outside any frame.</summary>
		public static void LoadScene(string name)
		{
			DoLoadScene(sceneIndex[name]);
		}

		/// <summary>Makes objects with their scripts' Awake and OnEnable held back until all are made.</summary>
		public static void Build(Action make)
		{
			buildDepth++;
			try
			{
				make();
			}
			finally
			{
				buildDepth--;
			}
			if (buildDepth == 0)
			{
				List<GameObject> made = pending.OrderBy(o => o.order).ToList();
				pending.Clear();
				Activate(made);
			}
		}

		/// <summary>Marks an object and its children as an asset: a prefab that takes no part in frames or searches.</summary>
		public static void MarkAsset(GameObject go)
		{
			foreach (GameObject o in Subtree(go))
				o.isAsset = true;
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++)
				Frame();
		}

		public static void Wait(float seconds)
		{
			RunFrames((int)Math.Ceiling(seconds / step - 1e-3));
		}

		/// <summary>One tap at a screen point, seen by the next frame, which runs.</summary>
		public static void Tap(Vector3 screenPoint)
		{
			Input.mousePosition = screenPoint;
			Input.mouseDown = true;
			Frame();
		}

		/// <summary>Holds a button such as "Jump" down for the next frame, which runs.</summary>
		public static void PressButton(string buttonName)
		{
			Input.buttonsDown.Add(buttonName);
			Frame();
		}

		public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

		/// <summary>
		/// Presses a button of the active scene if it is active and interactable, in the next frame,
		/// which runs: selects it in the event system and calls what its onClick holds. Tells what happened.
		/// </summary>
		public static string Click(string objectName)
		{
			GameObject go = Find(objectName);
			Button button = go == null ? null : go.GetComponent<Button>();
			if (button == null)
				return "no active button named " + objectName;
			if (!button.interactable || !button.enabled)
				return objectName + " is not interactable";
			uiAction = () =>
			{
				EventSystem.current?.SetSelectedGameObject(go);
				button.onClick.Invoke();
			};
			Frame();
			return "clicked " + objectName;
		}

		/// <summary>
		/// A physics event between two objects: each side's scripts get the message with the other's
		/// collider (trigger) or a Collision2D (collision). Phase is enter, stay or exit.
		/// </summary>
		public static string Raise(bool trigger, string phase, string first, string second)
		{
			string suffix = phase == "enter" ? "Enter2D" : phase == "stay" ? "Stay2D" : phase == "exit" ? "Exit2D" : null;
			if (suffix == null)
				return "the phase is enter, stay or exit";
			GameObject a = Find(first), b = Find(second);
			if (a == null || b == null)
				return "no active object named " + (a == null ? first : second);
			Collider2D ca = EnabledCollider(a), cb = EnabledCollider(b);
			if (ca == null || cb == null)
				return (ca == null ? first : second) + " has no enabled collider";
			string message = (trigger ? "OnTrigger" : "OnCollision") + suffix;
			SendEvent(a, message, trigger ? cb : new Collision2D(b, cb.ClosestPoint(a.transform.position)));
			SendEvent(b, message, trigger ? ca : new Collision2D(a, ca.ClosestPoint(b.transform.position)));
			return (trigger ? "trigger " : "collide ") + phase + " " + first + " " + second;
		}

		/// <summary>The first active object of that name in creation order, or with NAME#N the N-th.</summary>
		public static GameObject Find(string objectName)
		{
			int n = 1;
			int hash = objectName.LastIndexOf('#');
			if (hash > 0 && int.TryParse(objectName.Substring(hash + 1), out n))
				objectName = objectName.Substring(0, hash);
			return Live().Where(o => o.name == objectName).Skip(n - 1).FirstOrDefault();
		}

		/// <summary>Every active object that takes part in frames, in creation order.</summary>
		public static IEnumerable<GameObject> Live()
		{
			return objects.ToArray().Where(o => o.activeInHierarchy && !o.pendingDestroy);
		}

		#endregion

		#region Frames

		static void Frame()
		{
			frameCount++;
			Time.time += step;
			inFrame = true;
			RunStarts();
			// FixedUpdate runs exactly once per frame here, with the fixed step; Unity runs it
			// zero or more times per frame as its fixed clock requires.
			Broadcast("FixedUpdate");
			if (uiAction != null)
			{
				Action action = uiAction;
				uiAction = null;
				try
				{
					action();
				}
				catch (Exception e)
				{
					Fail("button", e is TargetInvocationException ? e.InnerException : e);
				}
			}
			Broadcast("Update");
			RunRoutines(false);
			RunInvokes();
			Broadcast("LateUpdate");
			RunRoutines(true);
			foreach (GameObject go in destroyQueue.ToArray())
				DestroyNow(go);
			destroyQueue.Clear();
			inFrame = false;
			Input.Clear();
			if (sceneToLoad.HasValue)
			{
				int index = sceneToLoad.Value;
				sceneToLoad = null;
				DoLoadScene(index);
			}
		}

		static IEnumerable<MonoBehaviour> Scripts()
		{
			foreach (GameObject go in Live())
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
					if (go.activeInHierarchy && mb.enabled && !mb.destroyed)
						yield return mb;
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour mb in Scripts())
				{
					if (mb.awoken && !mb.started)
					{
						mb.started = true;
						any = true;
						Send(mb, "Start");
					}
				}
			}
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in Scripts())
				if (mb.started)
					Send(mb, message);
		}

		static void SendEvent(GameObject go, string message, object argument)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
				if (mb.enabled && go.activeInHierarchy)
					Send(mb, message, argument);
		}

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			if (!methods.TryGetValue((type, name, parameters), out MethodInfo found))
			{
				for (Type t = type; t != null && found == null; t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
				methods[(type, name, parameters)] = found;
			}
			return found;
		}

		static void Send(MonoBehaviour mb, string message, object argument = null)
		{
			// A message sent with an argument only finds a method with one parameter, so an
			// OnTriggerEnter2D or OnCollisionEnter2D declared with none is never called here;
			// Unity calls those too.
			MethodInfo m = FindMethod(mb.GetType(), message, argument == null ? 0 : 1);
			if (m == null)
				return;
			try
			{
				m.Invoke(mb, argument == null ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Fail(mb.GetType().Name + "." + message, e.InnerException);
			}
		}

		static void Fail(string where, Exception e)
		{
			string text = where + ": " + e.GetType().Name + ": " + e.Message;
			errors.Add(text);
			Console.Error.WriteLine("Exception in " + text + Environment.NewLine + e.StackTrace);
		}

		#endregion

		#region Objects

		internal static int Register(GameObject go)
		{
			objects.Add(go);
			if (buildDepth > 0)
				pending.Add(go);
			return created++;
		}

		internal static List<GameObject> Subtree(GameObject go)
		{
			List<GameObject> list = new List<GameObject> { go };
			foreach (Transform child in go.transform.children.ToArray())
				list.AddRange(Subtree(child.gameObject));
			return list;
		}

		internal static void ComponentAdded(GameObject go)
		{
			if (buildDepth > 0)
			{
				if (!pending.Contains(go))
					pending.Add(go);
			}
			else
			{
				Activate(new List<GameObject> { go });
			}
		}

		/// <summary>Awake, then OnEnable, for the scripts of each listed object that is active.</summary>
		static void Activate(List<GameObject> list)
		{
			foreach (GameObject go in list)
			{
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
				{
					if (!go.activeInHierarchy || go.pendingDestroy)
						break;
					if (!mb.awoken)
					{
						mb.awoken = true;
						Send(mb, "Awake");
					}
					if (mb.enabled && !mb.onEnableCalled && go.activeInHierarchy)
					{
						mb.onEnableCalled = true;
						Send(mb, "OnEnable");
					}
				}
			}
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.active == value)
				return;
			if (value)
			{
				go.active = true;
				if (buildDepth > 0)
					pending.AddRange(Subtree(go).Where(o => !pending.Contains(o)));
				else
					Activate(Subtree(go));
				return;
			}
			List<GameObject> leaving = Subtree(go).Where(o => o.activeInHierarchy).ToList();
			go.active = false;
			foreach (GameObject o in leaving)
				Deactivated(o);
		}

		static void Deactivated(GameObject go)
		{
			routines.RemoveAll(r => r.owner.go == go);
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (mb.onEnableCalled)
				{
					mb.onEnableCalled = false;
					Send(mb, "OnDisable");
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || !mb.awoken || buildDepth > 0 || !mb.gameObject.activeInHierarchy)
				return;
			if (mb.enabled && !mb.onEnableCalled)
			{
				mb.onEnableCalled = true;
				Send(mb, "OnEnable");
			}
			else if (!mb.enabled && mb.onEnableCalled)
			{
				mb.onEnableCalled = false;
				Send(mb, "OnDisable");
			}
		}

		internal static void Destroy(Object obj, bool immediate)
		{
			GameObject go = obj as GameObject;
			// Unity's Destroy also removes a single component; here only whole GameObjects are
			// destroyed, and anything else throws.
			if (go == null)
				throw new NotSupportedException("only GameObjects are destroyed here");
			if (immediate)
			{
				DestroyNow(go);
			}
			else if (!go.pendingDestroy)
			{
				foreach (GameObject o in Subtree(go))
					o.pendingDestroy = true;
				destroyQueue.Add(go);
			}
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed)
				return;
			List<GameObject> tree = Subtree(go);
			foreach (GameObject o in tree.Where(o => o.activeInHierarchy).ToList())
				Deactivated(o);
			foreach (GameObject o in tree)
			{
				foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToArray())
					if (mb.awoken)
						Send(mb, "OnDestroy");
				o.destroyed = true;
				foreach (Component c in o.components)
					c.destroyed = true;
				objects.Remove(o);
				routines.RemoveAll(r => r.owner.go == o);
				invokes.RemoveAll(i => i.owner.go == o);
			}
			Transform parent = go.transform.parentTransform;
			if (!ReferenceEquals(parent, null))
				parent.children.Remove(go.transform);
		}

		#endregion

		#region Prefab copies

		internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<(Component from, Component to)> pairs = new List<(Component, Component)>();
			GameObject copy = null;
			Build(() =>
			{
				copy = CopyTree(original, null, map, pairs);
				foreach ((Component from, Component to) in pairs)
					CopyFields(from, to, map);
				copy.name = original.name + "(Clone)";
				copy.transform.position = position;
				copy.transform.rotation = rotation;
			});
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			if (!ReferenceEquals(parent, null))
			{
				copy.transform.parentTransform = parent;
				parent.children.Add(copy.transform);
			}
			foreach (Component c in original.components.Skip(1))
			{
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = copy;
				copy.components.Add(n);
				map[c] = n;
				pairs.Add((c, n));
			}
			foreach (Transform child in original.transform.children)
				CopyTree(child.gameObject, copy.transform, map, pairs);
			return copy;
		}

		/// <summary>
		/// Copies what a scene file would keep: the public fields of the game's scripts and every field
		/// of the engine's own components. References into the original point at the copy's objects.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			Assembly engine = typeof(EngineHost).Assembly;
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Unity's copy also keeps private fields marked SerializeField; here such a
					// field of a game script keeps what the new instance's constructor gave it.
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || (t.Assembly != engine && !f.IsPublic))
						continue;
					// Only Object references and arrays are remapped or cloned, so a List or other
					// class-typed field ends up shared by the original and the copy; Unity's copy
					// gets its own.
					f.SetValue(to, MapValue(f.GetValue(from), map));
				}
			}
		}

		static object MapValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped))
				return mapped;
			if (value is Array array)
			{
				Array clone = (Array)array.Clone();
				for (int i = 0; i < clone.Length; i++)
					if (clone.GetValue(i) is Object)
						clone.SetValue(MapValue(clone.GetValue(i), map), i);
				return clone;
			}
			return value;
		}

		#endregion

		#region Coroutines and invokes

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			if (!owner.gameObject.activeInHierarchy)
			{
				Fail(owner.GetType().Name + ".StartCoroutine", new InvalidOperationException("the object " + owner.name + " is inactive"));
				return c;
			}
			if (Step(c))
				routines.Add(c);
			return c;
		}

		/// <summary>Runs a coroutine to its next yield and notes what it waits for; false once it ends.</summary>
		static bool Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext())
					return false;
			}
			catch (Exception e)
			{
				Fail(c.owner.GetType().Name + " coroutine", e);
				return false;
			}
			object current = c.routine.Current;
			c.afterFrame = frameCount;
			c.until = null;
			c.resumeTime = 0;
			c.endOfFrame = current is WaitForEndOfFrame;
			if (c.endOfFrame && inFrame)
				c.afterFrame = frameCount - 1;
			if (current is WaitForSeconds w)
				c.resumeTime = Time.time + w.seconds;
			if (current is WaitUntil u)
				c.until = u.predicate;
			return true;
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (!routines.Contains(c) || c.endOfFrame != endOfFrame || frameCount <= c.afterFrame || Time.time + 1e-4f < c.resumeTime)
					continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy)
				{
					routines.Remove(c);
					continue;
				}
				if (c.until != null)
				{
					bool ready;
					try
					{
						ready = c.until();
					}
					catch (Exception e)
					{
						Fail(c.owner.GetType().Name + " WaitUntil", e);
						ready = false;
					}
					if (!ready)
						continue;
				}
				if (!Step(c))
					routines.Remove(c);
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add((owner, method, Time.time + delay));
		}

		internal static void CancelInvoke(MonoBehaviour owner)
		{
			invokes.RemoveAll(i => i.owner == owner);
		}

		static void RunInvokes()
		{
			foreach (var call in invokes.ToArray())
			{
				if (Time.time + 1e-4f < call.due || !invokes.Remove(call))
					continue;
				if (call.owner)
					Send(call.owner, call.method);
			}
		}

		#endregion

		#region Scenes

		internal static void RequestScene(int buildIndex)
		{
			if (!builders.ContainsKey(buildIndex))
				throw new ArgumentException("no scene with build index " + buildIndex);
			if (inFrame)
				sceneToLoad = buildIndex;
			else
				DoLoadScene(buildIndex);
		}

		internal static int IndexOf(string name)
		{
			if (!sceneIndex.TryGetValue(name, out int index))
				throw new ArgumentException("no scene named " + name);
			return index;
		}

		static void DoLoadScene(int buildIndex)
		{
			foreach (GameObject go in objects.ToArray())
				if (ReferenceEquals(go.transform.parentTransform, null) && !go.keep)
					DestroyNow(go);
			activeScene = new Scene(sceneName[buildIndex], buildIndex);
			Time.levelLoadTime = Time.time;
			Build(builders[buildIndex]);
			foreach (GameObject go in destroyQueue.ToArray())
				DestroyNow(go);
			destroyQueue.Clear();
		}

		#endregion

		static Collider2D EnabledCollider(GameObject go)
		{
			return go.components.OfType<Collider2D>().FirstOrDefault(c => c.enabled);
		}
	}
}
