// Stand-in for the Unity engine's player loop: the frame loop, the messages it sends to scripts,
// Invoke, coroutines, Destroy and level loading. The host drives it through UnityEngine.Hosting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Hosting
{
	/// <summary>The calls a host makes to run the game: register levels, load one, step frames and
	/// read what happened.</summary>
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<int, KeyValuePair<string, Action>> levels = new Dictionary<int, KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int building;
		static int levelToLoad = -1;

		/// <summary>Log lines, sounds and animations, URLs opened, since the host last took them.</summary>
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> Sounds = new List<string>();
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested;
		internal static readonly List<System.Threading.Tasks.Task> Downloads = new List<System.Threading.Tasks.Task>();

		/// <summary>Frames here take no real time, so a host lets a download that is under way
		/// have up to this long before the next frame, as frames in real time would.</summary>
		public static void AwaitDownloads(int milliseconds)
		{
			Downloads.RemoveAll(t => t.IsCompleted);
			if (Downloads.Count > 0) System.Threading.Tasks.Task.WaitAny(Downloads.ToArray(), milliseconds);
		}
		public static int LoadedLevel { get; internal set; }
		public static int LevelCount { get { return levels.Count; } }

		/// <summary>Forgets every object, level and pending call, as a new start of the player.</summary>
		public static void Reset()
		{
			objects.Clear(); pendingAwake.Clear(); destroyQueue.Clear(); routines.Clear(); levels.Clear();
			Log.Clear(); Sounds.Clear(); OpenedUrls.Clear(); Downloads.Clear();
			QuitRequested = false; levelToLoad = -1; LoadedLevel = 0; building = 0;
			Time.Reset(); Input.Reset(); GUI.Reset(); Physics.Reset(); AudioListener.volume = 1f;
			AndroidJavaObject.Calls.Clear();
		}

		public static void Seed(int seed) { Random.seed = seed; }
		/// <summary>Every frame is this long, before the time scale.</summary>
		public const float FrameLength = Time.frameLength;

		/// <summary>What the last GUI pass drew, and what control N returns in the next pass (true
		/// for a click, an index for a pick, a string for typed text, a float for a slider).</summary>
		public static List<GUIRecord> Drawn { get { return GUI.Record; } }
		public static void SetControl(int id, object value) { GUI.Set(id, value); }
		/// <summary>A key held for the coming frame.</summary>
		public static void HoldKey(KeyCode key) { Input.HoldKey(key); }
		/// <summary>A touch in the coming frame at a screen point (origin bottom left); one that
		/// begins also presses mouse button 0 there, as a phone does, and soon after another near
		/// it is one more tap.</summary>
		public static void Touch(Vector2 position, TouchPhase phase) { Input.SetTouch(position, phase); }
		/// <summary>The file that holds PlayerPrefs; setting it reloads them from there.</summary>
		public static string PrefsFile { get { return PlayerPrefs.FilePath; } set { PlayerPrefs.FilePath = value; } }
		/// <summary>The calls the Android bridge was asked to make.</summary>
		public static List<string> AndroidCalls { get { return AndroidJavaObject.Calls; } }
		public static void RegisterLevel(int index, string name, Action build) { levels[index] = new KeyValuePair<string, Action>(name, build); }
		internal static int LevelIndex(string name)
		{
			foreach (var l in levels) if (l.Value.Key == name) return l.Key;
			return -1;
		}
		internal static void RequestLoad(int index)
		{
			if (levels.ContainsKey(index)) levelToLoad = index;
			else Debug.LogError("Level " + index + " couldn't be loaded because it is not in the build settings.");
		}

		/// <summary>Destroys every object not kept with DontDestroyOnLoad, builds the level, wakes it
		/// and sends OnLevelWasLoaded.</summary>
		public static void LoadLevel(int index)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.transform.root.gameObject.keepOnLoad) DestroyNow(go);
			LoadedLevel = index;
			Build(levels[index].Value);
			Send("OnLevelWasLoaded", index);
		}

		/// <summary>Runs code that creates objects and fills their fields; Awake follows it, as when
		/// the engine loads a scene or clones a prefab.</summary>
		public static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building == 0) AwakePending();
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		/// <summary>Takes an object and its children out of the level, as a prefab asset: nothing
		/// finds, wakes or updates it, and Instantiate copies it into the level.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			objects.Remove(go);
			foreach (Component c in go.components) pendingAwake.Remove(c as MonoBehaviour);
			foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
			return go;
		}
		internal static GameObject[] Objects() { return objects.ToArray(); }

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			pendingAwake.Add(mb);
			if (building == 0) AwakePending();
		}
		static void AwakePending()
		{
			foreach (MonoBehaviour mb in pendingAwake.ToArray())
			{
				if (mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
				pendingAwake.Remove(mb);
				mb.awoken = true;
				Call(mb, "Awake");
			}
		}
		/// <summary>An object switched on wakes the scripts that waited for it.</summary>
		internal static void Activated() { if (building == 0) AwakePending(); }

		static MethodInfo Find(Type t, string name)
		{
			string key = t.FullName + "." + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type s = t; s != null && m == null; s = s.BaseType)
				foreach (MethodInfo mi in s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name) { m = mi; break; }
			methods[key] = m;
			return m;
		}

		/// <summary>Calls a message on one script, with the argument when the method takes one; a
		/// script that throws is logged and the frame goes on.</summary>
		internal static object Call(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] use = new object[ps.Length];
			for (int i = 0; i < ps.Length && i < args.Length; i++) use[i] = args[i];
			try { return m.Invoke(mb, use); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			catch (ArgumentException e) { LogException(e); }
			return null;
		}
		internal static void LogException(Exception e)
		{
			string at = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			Log.Add("ERROR " + e.GetType().Name + ": " + e.Message + " " + at);
		}


		/// <summary>Sends a message to every enabled script on every active object.</summary>
		internal static void Send(string name, params object[] args)
		{
			foreach (GameObject go in objects.ToArray())
				SendTo(go, name, args);
		}
		internal static void SendTo(GameObject go, string name, params object[] args)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed && mb.awoken && mb.enabled && go.activeInHierarchy)
					Call(mb, name, args);
			}
		}

		/// <summary>One frame of 1/30 s (scaled): Start, Update, physics, Invoke, coroutines,
		/// LateUpdate, OnPostRender, one OnGUI pass, then destruction and level loading.</summary>
		public static void Step()
		{
			Time.Advance();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.started || !mb.awoken || !mb.enabled || mb.destroyed) continue;
					mb.started = true;
					IEnumerator r = Call(mb, "Start") as IEnumerator;
					if (r != null) StartCoroutine(mb, r);
				}
			}
			ForStarted("Update");
			Physics.Step();
			RunInvokes();
			RunRoutines();
			ForStarted("LateUpdate");
			foreach (Camera cam in Object.FindObjectsOfType(typeof(Camera)))
				if (cam.enabled) SendTo(cam.gameObject, "OnPostRender");
			GUI.BeginPass();
			ForStarted("OnGUI");
			GUI.EndPass();
			EndFrame();
		}
		static void ForStarted(string name)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.started && mb.enabled && !mb.destroyed && go.activeInHierarchy) Call(mb, name);
				}
			}
		}

		static void RunInvokes()
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed || !mb.awoken) continue;
					foreach (Invocation inv in mb.invokes.ToArray())
					{
						if (inv.due > Time.time || mb.destroyed || !mb.invokes.Contains(inv)) continue;
						if (inv.repeat > 0) inv.due += inv.repeat; else mb.invokes.Remove(inv);
						Call(mb, inv.method);
					}
				}
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}
		static void EndFrame()
		{
			foreach (var d in destroyQueue.ToArray())
			{
				if (d.Value > Time.time) continue;
				destroyQueue.Remove(d);
				DestroyNow(d.Key);
			}
			Input.EndFrame();
			if (levelToLoad >= 0) { int l = levelToLoad; levelToLoad = -1; LoadLevel(l); }
		}
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				// Every script of the object and its children hears OnDestroy while all their
				// components are still there; then they all go.
				List<GameObject> tree = new List<GameObject>();
				Collect(go, tree);
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.destroyed) Call((MonoBehaviour)c, "OnDestroy");
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.components) c.destroyed = true;
					g.destroyed = true;
					objects.Remove(g);
				}
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && mb.awoken) Call(mb, "OnDestroy");
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void Collect(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform.children) Collect(child.gameObject, tree);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Routine r = new Routine { owner = owner, handle = new Coroutine() };
			r.stack.Push(routine);
			routines.Add(r);
			Advance(r);
			return r.handle;
		}
		static void RunRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r)) continue;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); r.handle.done = true; continue; }
				if (!r.Ready()) continue;
				Advance(r);
			}
		}
		static void Advance(Routine r)
		{
			r.wait = null;
			while (r.stack.Count > 0)
			{
				bool more;
				try { more = r.stack.Peek().MoveNext(); }
				catch (Exception e) { LogException(e); more = false; r.stack.Clear(); break; }
				if (!more) { r.stack.Pop(); continue; }
				object y = r.stack.Peek().Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null && !(y is WWW)) { r.stack.Push(nested); continue; }
				r.wait = y;
				if (y is WaitForSeconds) r.until = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
			routines.Remove(r);
			r.handle.done = true;
		}

		class Routine
		{
			public MonoBehaviour owner;
			public Coroutine handle;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object wait;
			public float until;
			public bool Ready()
			{
				if (wait is WaitForSeconds) return Time.time >= until;
				if (wait is WWW) return ((WWW)wait).isDone;
				if (wait is Coroutine) return ((Coroutine)wait).done;
				return true;
			}
		}
	}
}

namespace UnityEngine
{
	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale = 1f;
		internal const float frameLength = 1f / 30f;
		internal static void Advance() { deltaTime = frameLength * timeScale; time += deltaTime; }
		internal static void Reset() { time = 0; deltaTime = 0; timeScale = 1f; }
	}

	public static class Debug
	{
		public static void Log(object message) { Hosting.Engine.Log.Add(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Hosting.Engine.Log.Add("WARNING " + message); }
		public static void LogError(object message) { Hosting.Engine.Log.Add("ERROR " + message); }
	}
}
