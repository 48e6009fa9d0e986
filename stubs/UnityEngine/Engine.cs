// Stand-in of the Unity engine's API, written for this project: the player loop (messages by
// name, scaled time, Invoke, coroutines, Destroy, scene loading) with Time, Input, Screen,
// Application, Resources and Debug. The host program drives it, one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f, FixedTime = 0.02f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Timed> invokes = new List<Timed>();
		static readonly List<Timed> coroutines = new List<Timed>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<string> output = new List<string>();
		static bool building;
		static int frameCount;
		static float fixedAccumulator;
		internal static int pendingLevel = -1;

		class Timed
		{
			public MonoBehaviour owner; public string method; public float at, repeat = -1f;
			public IEnumerator routine; public int frame = -1;
		}

		/// <summary>Builds the objects of a scene by build index; set by the host.</summary>
		public static Action<int> SceneBuilder;
		/// <summary>Scene names in build order; set by the host.</summary>
		public static string[] SceneNames = new string[0];
		public static bool QuitRequested { get; private set; }
		/// <summary>How many scenes have been loaded; the screen keeps the last frame drawn until the new scene draws.</summary>
		public static int LoadCount { get; private set; }

		public static void Log(string line) { output.Add(line); }
		public static List<string> TakeOutput() { List<string> lines = new List<string>(output); output.Clear(); return lines; }

		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed && !o.isAsset).ToList(); } }
		public static GameObject FindWithTag(string tag) { return Objects.FirstOrDefault(o => o.tag == tag); }

		internal static void Register(GameObject o) { objects.Add(o); }

		/// <summary>Keeps an object out of the scene, as a prefab the scripts instantiate.</summary>
		public static void MakeAsset(GameObject o)
		{
			o.isAsset = true;
			foreach (Transform child in o.transform.children) MakeAsset(child.gameObject);
		}

		public static void LoadScene(int index)
		{
			foreach (GameObject o in Objects) DestroyNow(o);
			objects.RemoveAll(o => o.destroyed);
			invokes.Clear(); coroutines.Clear(); destroys.Clear();
			pendingLevel = -1;
			LoadCount++;
			Application.loadedLevel = index;
			Application.loadedLevelName = SceneNames[index];
			building = true;
			try { SceneBuilder(index); } finally { building = false; }
			foreach (GameObject o in Objects) Awake(o);
		}

		/// <summary>Clears the loop's state and the quit request, as a fresh start of the program.</summary>
		public static void Reset()
		{
			foreach (GameObject o in Objects) DestroyNow(o);
			objects.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear(); output.Clear();
			QuitRequested = false; pendingLevel = -1; fixedAccumulator = 0;
			Time.time = 0; Time.timeScale = 1; AudioListener.level = 1f;
			Input.Clear();
		}

		internal static void RequestQuit() { QuitRequested = true; Log("[application] Quit"); }

		static IEnumerable<MonoBehaviour> Behaviours(bool running)
		{
			return Objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>())
				.Where(b => !b.destroyed && (!running || b.enabled && b.started)).ToList();
		}

		static void Awake(GameObject o)
		{
			if (!o.active || o.isAsset) return;
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
				if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
		}

		internal static void Activated(GameObject o) { if (!building) Awake(o); }

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		static MethodInfo Method(Type type, string message, int arity)
		{
			string key = type.FullName + "." + message + "/" + arity;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == arity);
			}
			return methods[key] = found;
		}

		/// <summary>Calls a message method by name, private ones included; an exception is logged, as the engine does.</summary>
		public static void Send(Component target, string message, params object[] args)
		{
			MethodInfo m = Method(target.GetType(), message, args.Length);
			if (m == null) return;
			try { object r = m.Invoke(target, args); if (r is IEnumerator) StartCoroutine((MonoBehaviour)target, (IEnumerator)r); }
			catch (TargetInvocationException e) { Log("[error] " + message + ": " + e.InnerException); }
		}

		/// <summary>Sends a message to every script on an object (a contact, say).</summary>
		public static void SendToObject(GameObject o, string message, params object[] args)
		{
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList()) Send(b, message, args);
		}

		/// <summary>Runs one frame of FrameTime real seconds; scaled time drives the game.</summary>
		public static void Frame()
		{
			float delta = FrameTime * Time.timeScale;
			Time.time += delta;
			Input.BeginFrame();
			fixedAccumulator += delta;
			Time.deltaTime = FixedTime;
			while (fixedAccumulator >= FixedTime)
			{
				fixedAccumulator -= FixedTime;
				foreach (MonoBehaviour b in Behaviours(true)) Send(b, "FixedUpdate");
				Physics(FixedTime);
			}
			Time.deltaTime = Time.smoothDeltaTime = delta;
			// A script starting this frame has already missed this frame's FixedUpdate, because
			// Behaviours(true) needs it started. Unity instead calls Start before the first
			// FixedUpdate.
			foreach (MonoBehaviour b in Behaviours(false)) if (b.enabled && !b.started) { b.started = true; Send(b, "Start"); }
			foreach (MonoBehaviour b in Behaviours(true)) Send(b, "Update");
			RunInvokes();
			RunCoroutines();
			foreach (MonoBehaviour b in Behaviours(true)) Send(b, "LateUpdate");
			GUI.BeginFrame();
			// OnGUI is sent once per frame here. Unity sends it at least twice per frame, once for
			// layout and once for repaint.
			foreach (MonoBehaviour b in Behaviours(true)) Send(b, "OnGUI");
			GUI.EndFrame();
			foreach (KeyValuePair<Object, float> d in destroys.Where(d => d.Value <= Time.time).ToList())
			{
				destroys.Remove(d);
				if (d.Key is GameObject) DestroyNow((GameObject)d.Key);
				else if (!d.Key.destroyed) { d.Key.destroyed = true; ((Component)d.Key).owner.components.Remove((Component)d.Key); }
			}
			objects.RemoveAll(o => o.destroyed);
			frameCount++;
			if (pendingLevel >= 0) LoadScene(pendingLevel);
		}

		// Awake bodies move by their velocity, and by gravity when they use it.
		static void Physics(float dt)
		{
			foreach (Rigidbody body in Objects.Where(o => o.active).Select(o => o.rigidbody).Where(r => !(r is null)))
			{
				if (body.sleeping) continue;
				if (body.useGravity) body.velocity = body.velocity + new Vector3(0, -9.81f * dt, 0);
				body.position = body.position + body.velocity * dt;
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Timed { owner = owner, method = method, at = Time.time + time, repeat = repeat });
		}

		static void RunInvokes()
		{
			foreach (Timed t in invokes.OrderBy(t => t.at).ToList())
			{
				if (t.owner.destroyed) { invokes.Remove(t); continue; }
				if (t.at > Time.time) continue;
				if (t.repeat < 0) invokes.Remove(t); else t.at += Math.Max(t.repeat, FrameTime);
				Send(t.owner, t.method);
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Timed t = new Timed { owner = owner, routine = routine };
			if (Step(t)) coroutines.Add(t);
		}

		// Runs a coroutine to its next yield; false once it has ended.
		static bool Step(Timed t)
		{
			try { if (!t.routine.MoveNext()) return false; }
			catch (Exception e) { Log("[error] coroutine: " + e); return false; }
			WaitForSeconds wait = t.routine.Current as WaitForSeconds;
			// Any yielded value other than WaitForSeconds, a nested coroutine included, resumes
			// the routine in the next frame. Unity instead waits on a yielded coroutine until it
			// ends.
			t.frame = wait == null ? frameCount : -1;
			t.at = wait == null ? Time.time : Time.time + wait.seconds;
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Timed t in coroutines.ToList())
			{
				if (t.owner.destroyed || !t.owner.gameObject.active) { coroutines.Remove(t); continue; }
				if (t.frame >= 0 ? t.frame == frameCount : t.at > Time.time) continue;
				if (!Step(t)) coroutines.Remove(t);
			}
		}

		internal static void ScheduleDestroy(Object obj, float t) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

		static void DestroyNow(GameObject o)
		{
			if (o.destroyed) return;
			foreach (Transform child in o.transform.children.ToList()) DestroyNow(child.gameObject);
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
				if (b.awoken && !b.destroyed) Send(b, "OnDestroy");
			foreach (Component c in o.components) c.destroyed = true;
			o.destroyed = true;
			Transform parent = o.transform.parent;
			if (!(parent is null)) parent.children.Remove(o.transform);
		}

		internal static GameObject Instantiate(GameObject original)
		{
			GameObject clone = Clone(original, null);
			Awake(clone);
			foreach (Transform child in clone.transform.children) Awake(child.gameObject);
			return clone;
		}

		static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject clone = new GameObject(parent is null ? original.name + "(Clone)" : original.name);
			clone.tag = original.tag;
			clone.active = original.active;
			clone.transform.localPosition = original.transform.localPosition;
			clone.transform.rotation = original.transform.rotation;
			clone.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)c.Copy();
				copy.owner = clone;
				MonoBehaviour b = copy as MonoBehaviour;
				if (b != null) { b.awoken = false; b.started = false; }
				clone.components.Add(copy);
			}
			foreach (Transform child in original.transform.children) Clone(child.gameObject, clone.transform);
			if (!(parent is null)) clone.transform.parent = parent;
			return clone;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape, Menu }

	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>Touches and keys typed in the host reach the scripts on the next frame.</summary>
	public static class Input
	{
		static Touch[] current = new Touch[0];
		static Touch? queued;
		static bool held;
		static Vector2 heldAt;
		static KeyCode pressed, down;

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		/// <summary>
		/// GetKey is true only in the one frame after PressKey, exactly as GetKeyDown is. Unity's
		/// GetKey stays true as long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return down == key && key != KeyCode.None; }
		public static bool GetKeyDown(KeyCode key) { return down == key && key != KeyCode.None; }

		public static void PressKey(KeyCode key) { pressed = key; }
		public static void Touch(TouchPhase phase, Vector2 position) { queued = new Touch { fingerId = 0, phase = phase, position = position }; }
		public static void ReleaseTouch() { Touch(TouchPhase.Ended, heldAt); }

		internal static void Clear() { current = new Touch[0]; queued = null; held = false; pressed = down = KeyCode.None; }

		internal static void BeginFrame()
		{
			down = pressed; pressed = KeyCode.None;
			if (queued.HasValue)
			{
				Touch t = queued.Value; queued = null;
				held = t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled;
				heldAt = t.position;
				current = new Touch[] { t };
			}
			else current = held ? new Touch[] { new Touch { fingerId = 0, phase = TouchPhase.Stationary, position = heldAt } } : new Touch[0];
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Width and height can be set here (the default is 1280x720), whereas Unity's Screen.width
		/// and Screen.height are read-only.
		/// </summary>
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static int sleepTimeout;
	}

	public enum RuntimePlatform { Android }

	public static class Application
	{
		static string dataPath;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = string.Empty;
		/// <summary>
		/// The platform is always Android, whatever runs the code; Unity reports the platform it is
		/// actually running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		/// <summary>The folder that holds the saved files; created when first asked for.</summary>
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			// Unlike Unity's read-only persistentDataPath, this path can be set and is stored as a
			// full path.
			set { dataPath = Path.GetFullPath(value); }
		}

		public static void LoadLevel(int index) { Engine.pendingLevel = index; Engine.Log("[application] LoadLevel " + Engine.SceneNames[index]); }
		public static void LoadLevel(string name) { LoadLevel(Array.IndexOf(Engine.SceneNames, name)); }
		public static void Quit() { Engine.RequestQuit(); }
	}

	public static class Debug
	{
		public static void LogError(object message) { Engine.Log("[error] " + message); }
	}

	/// <summary>Reads the placeholder assets under Root: a path is case-insensitive and has no extension.</summary>
	public static class Resources
	{
		public static string Root;
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		static string Key(string path) { return path.Replace('\\', '/').ToLowerInvariant(); }

		static Dictionary<string, string> index;
		static Dictionary<string, string> Index()
		{
			if (index != null) return index;
			index = new Dictionary<string, string>();
			foreach (string file in Directory.GetFiles(Root, "*", SearchOption.AllDirectories))
			{
				string relative = Path.GetRelativePath(Root, file);
				index[Key(Path.Combine(Path.GetDirectoryName(relative), Path.GetFileNameWithoutExtension(relative)))] = file;
			}
			return index;
		}

		public static Object Load(string path)
		{
			string file;
			if (!Index().TryGetValue(Key(path), out file)) return null;
			Object asset;
			if (!loaded.TryGetValue(file, out asset))
			{
				string name = Path.GetFileNameWithoutExtension(file);
				// Every file not ending in .guiskin loads as an empty Texture2D, whatever it
				// holds. Unity loads an asset as its own type.
				asset = file.EndsWith(".guiskin") ? (Object)GUISkin.Parse(File.ReadAllLines(file)) : new Texture2D();
				asset.name = name;
				loaded[file] = asset;
			}
			return asset;
		}

		public static Object[] LoadAll(string path, Type type)
		{
			string folder = Key(path) + "/";
			return Index().Where(e => e.Key.StartsWith(folder)).OrderBy(e => Path.GetFileNameWithoutExtension(e.Value), StringComparer.Ordinal)
				.Select(e => Load(e.Key)).Where(type.IsInstanceOfType).ToArray();
		}
	}
}
