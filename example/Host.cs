using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part that Unity plays on a phone: it starts a scene, turns typed commands into input
/// and runs the frames. What the game and the stand-ins do is printed as it happens.
/// </summary>
public static class Host
{
	static bool registered;

	public static void Main(string[] args)
	{
		Do("scene " + (args.Length > 0 ? args[0] : "Menu"));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0) continue;
			Console.WriteLine("> " + line);
			try
			{
				Do(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	/// <summary>Runs one command; see the README for the list.</summary>
	public static void Do(string line)
	{
		if (!registered)
		{
			Scenes.Register();
			registered = true;
		}
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
			case "scene":
				SceneManager.LoadScene(words[1]);
				Frames(2);
				if (SceneManager.GetActiveScene().name != words[1]) Console.WriteLine("no scene " + words[1]);
				break;
			case "pref":
				PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
				break;
			case "tap":
				Vector3 point = words.Length == 3 ? new Vector3(Number(words[1]), Number(words[2])) : ScreenPoint(words[1]);
				Mouse(point, true);
				Mouse(point, false);
				break;
			case "drag":
				Vector3 from = new Vector3(Number(words[1]), Number(words[2])), to = new Vector3(Number(words[3]), Number(words[4]));
				for (int i = 0; i <= 10; i++) Mouse(Vector3.Lerp(from, to, i / 10f), true);
				Mouse(to, false);
				break;
			case "pinch":
				Pinch(new Vector2(Number(words[1]), Number(words[2])), Number(words[3]), Number(words[4]));
				break;
			case "key":
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1]);
				Input.keys.Add(key);
				Frames(1);
				Input.keys.Remove(key);
				break;
			case "wait":
				Frames((int)Math.Round(Number(words[1]) / Engine.frameLength));
				break;
			case "pause":
			case "resume":
				Engine.Pause(words[0] == "pause");
				break;
			case "net":
				Application.internetReachability = words[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
				break;
			case "friend":
				FBLoginAndGetFriend.friends.Add(new ObjFriend { id = words[1], name = words[2], score = int.Parse(words[3]), sprite = new Sprite(words[2] + "Face") });
				break;
			case "send":
				Send(Find(words[1]), words[2], words.Skip(3).ToArray());
				break;
			case "show":
				if (words.Length > 1) ShowFields(Find(words[1]));
				else Show();
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame();
	}

	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) throw new ArgumentException("no object " + name);
		return go;
	}

	/// <summary>Where the main camera shows the object.</summary>
	static Vector3 ScreenPoint(string name)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(Find(name).transform.position);
		return new Vector3(p.x, p.y);
	}

	static void Mouse(Vector3 point, bool down)
	{
		Input.mousePosition = point;
		Input.SetMouseButton(down);
		Frames(1);
	}

	/// <summary>Two touches about a point, their spread going from one width to another over 10 frames.</summary>
	static void Pinch(Vector2 centre, float from, float to)
	{
		Input.mousePosition = centre;
		Touch[] last = null;
		for (int i = 0; i <= 10; i++)
		{
			float half = (from + (to - from) * i / 10f) / 2;
			Touch[] now = { new Touch { position = centre - new Vector2(half, 0) }, new Touch { position = centre + new Vector2(half, 0) } };
			for (int t = 0; t < 2; t++)
			{
				now[t].phase = last == null ? TouchPhase.Began : TouchPhase.Moved;
				now[t].deltaPosition = last == null ? new Vector2(0, 0) : now[t].position - last[t].position;
			}
			Input.touches = now;
			last = now;
			Frames(1);
		}
		Input.touches = new Touch[0];
		Frames(1);
	}

	/// <summary>Calls a method of the object's scripts, as an animation event or a UI button does;
	/// with no script that has it, a method of the object itself (SetActive).</summary>
	static void Send(GameObject go, string method, string[] args)
	{
		object[] targets = go.GetComponents<MonoBehaviour>().Where(b => Method(b, method, args.Length) != null).ToArray<object>();
		if (targets.Length == 0 && Method(go, method, args.Length) != null) targets = new object[] { go };
		if (targets.Length == 0) throw new ArgumentException("no method " + method + " on " + go.name);
		foreach (object target in targets)
		{
			MethodInfo m = Method(target, method, args.Length);
			object[] values = m.GetParameters()
				.Select((p, i) => i < args.Length ? Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture) : p.DefaultValue)
				.ToArray();
			try
			{
				m.Invoke(target, values);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("error: " + e.InnerException);
			}
		}
		Frames(1);
	}

	static MethodInfo Method(object target, string name, int argCount)
	{
		return target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.FirstOrDefault(m => m.Name == name && m.GetParameters().Length >= argCount && m.GetParameters().Count(p => !p.HasDefaultValue) <= argCount);
	}

	/// <summary>The active objects with position, sprite, text and camera size.</summary>
	static void Show()
	{
		Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", time scale " + Time.timeScale);
		foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			string line = Path(go.transform) + " " + go.transform.position;
			SpriteRenderer r = go.GetComponent<SpriteRenderer>();
			if (r != null) line += " sprite=" + (r.sprite == null ? "none" : r.sprite.name) + (r.color.a < 1 ? " alpha=" + r.color.a.ToString("0.##") : "");
			TextMesh text = go.GetComponent<TextMesh>();
			if (text != null) line += " text=\"" + text.text + "\"";
			Camera camera = go.GetComponent<Camera>();
			if (camera != null) line += " size=" + camera.orthographicSize.ToString("0.##");
			Console.WriteLine(line);
		}
	}

	static string Path(Transform t)
	{
		return t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;
	}

	/// <summary>One object's script fields.</summary>
	static void ShowFields(GameObject go)
	{
		Console.WriteLine(Path(go.transform) + (go.activeInHierarchy ? " active " : " hidden ") + go.transform.position);
		foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
		{
			for (Type t = script.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Console.WriteLine("  " + t.Name + "." + f.Name + " = " + Describe(f.GetValue(script)));
				}
			}
		}
	}

	static string Describe(object v)
	{
		if (v is UnityEngine.Object o) return o == null ? "null" : o.name;
		if (v is ICollection c) return "[" + c.Count + " items]";
		return v == null ? "null" : v.ToString();
	}
}
