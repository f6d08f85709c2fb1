// Stand-in for the Unity engine (UnityEngine), which cannot be had here: the player loop, time,
// input set by the host, saved values, ray casts and the application's services.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// The player loop. The host registers its scene builders in build order and calls Frame().
	/// </summary>
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float at;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static Scene active;
		static int pendingLoad = -1;

		public const float frameLength = 1f / 60f;
		public static int frameCount { get; private set; }

		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>The scene's objects in the order they were made.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects; } }

		internal static void RequestLoad(int buildIndex) { pendingLoad = buildIndex; }
		internal static int BuildIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

		public static void Frame()
		{
			frameCount++;
			Time.time += frameLength * Time.timeScale;
			Time.realtimeSinceStartup += frameLength;
			// Awake runs once the host has filled the fields, as Unity's deserialisation does.
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken && b.gameObject.activeInHierarchy))
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy))
			{
				b.started = true;
				Send(b, "Start");
			}
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.started && b.enabled && b.gameObject.activeInHierarchy && !b.Dead) Send(b, "Update");
			}
			foreach (Invocation i in invokes.ToArray())
			{
				if (Time.time < i.at || !invokes.Remove(i)) continue;
				Send(i.owner, i.method);
			}
			Resume(false);
			Resume(true);
			if (pendingLoad >= 0) Load();
			Input.EndFrame();
		}

		/// <summary>The app loses (true) or regains focus.</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in Behaviours()) Send(b, "OnApplicationPause", paused);
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		/// <summary>Calls a script's method by name, as Unity's messages do; an error is logged.</summary>
		internal static void Send(MonoBehaviour target, string name, params object[] args)
		{
			for (Type t = target.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
				if (m == null) continue;
				try
				{
					m.Invoke(target, args);
				}
				catch (TargetInvocationException e)
				{
					Debug.Log("Exception in " + t.Name + "." + name + ": " + e.InnerException);
				}
				return;
			}
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.owner.Dead || !c.owner.gameObject.activeInHierarchy)
				{
					coroutines.Remove(c);
					continue;
				}
				if ((c.wait is WaitForEndOfFrame) != endOfFrame) continue;
				if (!endOfFrame && (c.frame == frameCount || !c.Ready())) continue;
				c.Step();
			}
		}

		/// <summary>Every object of the old scene is destroyed, then the new scene's builder runs.</summary>
		static void Load()
		{
			int index = pendingLoad;
			pendingLoad = -1;
			// Scripts of the old scene get no OnDisable or OnDestroy here, as they would in Unity.
			foreach (GameObject o in objects) o.destroyed = true;
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			active = new Scene(scenes[index].Key, index);
			Debug.Log("Scene loaded: " + active.name);
			scenes[index].Value();
		}
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal object wait;
		internal int frame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready()
		{
			WaitForSeconds seconds = wait as WaitForSeconds;
			Coroutine nested = wait as Coroutine;
			return seconds != null ? Time.time >= seconds.until : nested == null || nested.done;
		}

		internal void Step()
		{
			frame = Engine.frameCount;
			bool more;
			try
			{
				more = routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.Log("Exception in a coroutine of " + owner.GetType().Name + ": " + e);
				more = false;
			}
			if (!more)
			{
				done = true;
				return;
			}
			// A nested IEnumerator runs as a coroutine of its own, and this one waits for it.
			IEnumerator nested = routine.Current as IEnumerator;
			wait = nested != null ? owner.StartCoroutine(nested) : routine.Current;
		}
	}

	/// <summary>Scaled time.</summary>
	public sealed class WaitForSeconds
	{
		internal readonly float until;

		/// <summary>
		/// The end time is fixed when the object is made, so a cached instance that is yielded
		/// again does not wait; Unity counts from each yield.
		/// </summary>
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	/// <summary>Both clocks advance by the frame's simulated length, not the wall clock.</summary>
	public static class Time
	{
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>The host sets the state; the press and release edges last one frame.</summary>
	public static class Input
	{
		static bool held, pressed, released;
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;

		public static int touchCount { get { return touches.Length; } }

		public static void SetMouseButton(bool down)
		{
			pressed = down && !held;
			released = !down && held;
			held = down;
		}

		internal static void EndFrame() { pressed = released = false; }

		/// <summary>
		/// Only button 0 exists here; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && pressed; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && released; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	/// <summary>Saved values, kept in memory.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>
		/// The URL is only logged here; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Open URL: " + url); }
		/// <summary>
		/// Only a log line here; a built Unity player exits.
		/// </summary>
		public static void Quit() { Debug.Log("Application quit"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Gizmos
	{
		/// <summary>
		/// Draws nothing here; Unity draws the line in the editor's Scene view.
		/// </summary>
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		/// <summary>The nearest enabled BoxCollider of an active object that a ray along +z passes through.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			// The ray's direction is ignored and only box colliders are tested; Unity follows the
			// direction and tests every collider type.
			Vector3 o = ray.origin;
			BoxCollider nearest = Engine.objects
				.Where(g => g.activeInHierarchy)
				.Select(g => g.GetComponent<BoxCollider>())
				.Where(b => b != null && b.enabled)
				.Where(b => Mathf.Abs(o.x - b.transform.position.x) <= b.size.x / 2 && Mathf.Abs(o.y - b.transform.position.y) <= b.size.y / 2
					&& b.transform.position.z + b.size.z / 2 >= o.z)
				.OrderBy(b => b.transform.position.z - b.size.z / 2)
				.FirstOrDefault();
			hit = new RaycastHit { collider = nearest };
			return nearest != null;
		}
	}
}
