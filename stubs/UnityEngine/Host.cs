// A stand-in for the engine: the part of the engine's player that runs a game. The host program
// registers level builders, loads the first level, steps frames and feeds input; tests reset it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>
		/// Every frame lasts exactly 0.02 s of real time here, whereas Unity's frame time varies
		/// from frame to frame.
		/// </summary>
		const float frameTime = 0.02f;
		static readonly Dictionary<int, (string name, Action build)> levels = new Dictionary<int, (string, Action)>();
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, double until)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
		internal static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
		internal static double realTime;
		static bool building;
		public static bool quit;
		public static readonly List<string> log = new List<string>();
		public static TextWriter output = Console.Out;

		// Clears all state; PlayerPrefs live in prefsFile, or in $PLAYERPREFS_FILE, or in playerprefs.txt.
		public static void Reset(string prefsFile = null)
		{
			levels.Clear(); scene.Clear(); routines.Clear(); destroyQueue.Clear(); log.Clear();
			Input.held.Clear(); Input.down.Clear(); Input.axes.Clear();
			GUI.clicks.Clear(); GUI.slides.Clear(); GUI.drawn.Clear();
			Physics.Reset();
			Time.now = Time.fixedNow = Time.levelStart = realTime = 0;
			Time.timeScale = 1;
			Application.pending = Application.loadedLevel = -1;
			Application.loadedLevelName = "";
			Screen.showCursor = true; Screen.lockCursor = Screen.fullScreen = false;
			AudioListener.volume = 1;
			QualitySettings.currentLevel = QualityLevel.Simple;
			quit = false;
			PlayerPrefs.Load(prefsFile ?? Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt");
		}

		public static void Seed(int seed) => Random.rng = new System.Random(seed);
		public static void Register(int index, string name, Action build) => levels[index] = (name, build);
		internal static int LevelIndex(string name) => levels.First(l => l.Value.name == name).Key;
		public static void Start(int level = 0) => Load(level);

		// Input from the host.
		public static void Press(string key) => Input.down.Add(key.ToLowerInvariant());
		public static void Hold(string key) { Input.held.Add(key.ToLowerInvariant()); Press(key); }
		public static void Release(string key) => Input.held.Remove(key.ToLowerInvariant());
		public static void SetAxis(string name, float value) => Input.axes[name] = value;
		public static void Click(string text) => GUI.clicks.Enqueue(text.Trim());
		public static void Slide(int n, float value) => GUI.slides[n] = value;

		// The GUI drawn by the last frame.
		public static IReadOnlyList<GUI.Control> Gui => GUI.drawn;

		internal static void Print(string line)
		{
			log.Add(line);
			output.WriteLine(line);
		}

		// Objects of the scene, active, newest first.
		internal static IEnumerable<GameObject> Live()
		{
			for (int i = scene.Count - 1; i >= 0; i--)
				if (i < scene.Count && scene[i].activeInHierarchy) yield return scene[i];
		}

		// Keeps an object out of the scene until Instantiate clones it.
		public static GameObject Prefab(GameObject go)
		{
			foreach (GameObject g in go.transform.Tree()) { g.inScene = false; scene.Remove(g); }
			return go;
		}

		internal static void Enter(GameObject go)
		{
			foreach (GameObject g in go.transform.Tree()) { g.inScene = true; scene.Add(g); }
			Awake(go);
		}

		internal static void Awake(GameObject go)
		{
			// While a level builder runs, nothing is awoken; Load awakes the built roots
			// afterwards, as Unity does for a loaded scene, though Unity awakes a component added
			// at run time at once.
			if (building || !go.inScene || !go.activeInHierarchy) return;
			foreach (GameObject g in go.transform.Tree().Where(g => g.activeInHierarchy))
				foreach (Component c in g.components.ToList())
				{
					if (c is MonoBehaviour b && !b.awoken) { b.awoken = true; Serialize(b); Call(b, "Awake"); }
					if (c is AudioSource s && !s.awoken) { s.awoken = true; if (s.playOnAwake) s.Play(); }
				}
		}

		// The engine's serializer leaves no public array null.
		static void Serialize(MonoBehaviour b)
		{
			foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.FieldType.IsArray && f.GetValue(b) == null))
				f.SetValue(b, Array.CreateInstance(f.FieldType.GetElementType(), 0));
		}

		// Copies the hierarchy with its components; the behaviours' public fields are copied,
		// pointing references inside the hierarchy at their clones.
		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(original, null, map);
			foreach (var pair in map.Where(p => p.Key is MonoBehaviour).ToList())
				foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.DeclaringType.Assembly != typeof(Host).Assembly))
					f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), f.FieldType, map));
			return root;
		}

		static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(original.name, false) { tag = original.tag, activeSelf = original.activeSelf };
			map[original] = go;
			map[original.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localRotation = original.transform.localRotation;
			go.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				Component copy = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType()) : c.Copy();
				if (copy is Behaviour b) b.enabled = ((Behaviour)c).enabled;
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in original.transform) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static object CopyValue(object value, Type type, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object c) ? c : o;
				case Array a:
					Array copy = Array.CreateInstance(type.GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), type.GetElementType(), map), i);
					return copy;
				case IList list when type.IsGenericType:
					var newList = (IList)Activator.CreateInstance(type);
					foreach (object item in list) newList.Add(CopyValue(item, type.GetGenericArguments()[0], map));
					return newList;
			}
			if (!type.IsClass || type == typeof(string) || !type.IsDefined(typeof(SerializableAttribute), false)) return value;
			object result = Activator.CreateInstance(type);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
				f.SetValue(result, CopyValue(f.GetValue(value), f.FieldType, map));
			return result;
		}

		static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo m))
				methods[(type, name)] = m = type.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			return m;
		}

		// Calls a message by name whatever its access; an exception is logged and play goes on.
		static object Call(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return null;
			try { return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Print(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + b.GetType().Name + "." + name + " on " + b.name + ")"); return null; }
		}

		static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> objects) =>
			objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awoken).ToList();

		internal static void Send(GameObject go, string message, object arg)
		{
			foreach (MonoBehaviour b in Behaviours(new[] { go })) Call(b, message, arg);
		}

		static void SendAll(string message)
		{
			foreach (MonoBehaviour b in Behaviours(Live()).Where(b => b.started))
				if (!b.destroyed && b.gameObject.activeInHierarchy)
				{
					if (message == "OnGUI") { GUI.color = Color.white; GUI.skin = null; }
					Call(b, message);
				}
		}

		// Start runs before a behaviour's first update; an IEnumerator Start runs as a coroutine.
		static void Starts()
		{
			foreach (MonoBehaviour b in Behaviours(Live()).Where(b => !b.started))
			{
				b.started = true;
				if (Call(b, "Start") is IEnumerator routine) Resume(b, routine);
			}
		}

		static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((owner, routine, Time.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / frameTime) && !quit; i++) Frame();
		}

		public static void Frame()
		{
			realTime += frameTime;
			Time.frameDelta = frameTime * Time.timeScale;
			Time.now += Time.frameDelta;
			Starts();
			while (Time.fixedNow + Time.fixedDeltaTime <= Time.now + 1e-9)
			{
				Time.fixedNow += Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Starts();
				SendAll("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Time.inFixedStep = false;
			}
			Starts();
			SendAll("Update");
			foreach (var r in routines.ToList().Where(r => r.until <= Time.now + 1e-9))
			{
				routines.Remove(r);
				if (r.owner) Resume(r.owner, r.routine);
			}
			Starts();
			GUI.Begin();
			SendAll("OnGUI");
			GUI.End();
			foreach (var d in destroyQueue.ToList().Where(d => d.due <= Time.now + 1e-6))
			{
				destroyQueue.Remove(d);
				DestroyNow(d.obj as GameObject);
			}
			if (Application.pending >= 0)
			{
				int level = Application.pending;
				Application.pending = -1;
				foreach (GameObject g in scene.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(g);
				Load(level);
			}
			Input.down.Clear();
		}

		static void DestroyNow(GameObject go)
		{
			if (go == null) return;
			List<GameObject> tree = go.transform.Tree().ToList();
			foreach (MonoBehaviour b in tree.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken)) Call(b, "OnDestroy");
			go.transform.parent = null;
			foreach (GameObject g in tree)
			{
				g.destroyed = true;
				g.components.ForEach(c => c.destroyed = true);
				scene.Remove(g);
			}
		}

		// Runs the level's builder, awakes what it made, then sends OnLevelWasLoaded to every active behaviour.
		static void Load(int level)
		{
			Application.loadedLevel = level;
			Application.loadedLevelName = levels[level].name;
			Time.levelStart = Time.now;
			building = true;
			try { levels[level].build(); } finally { building = false; }
			foreach (GameObject g in scene.Where(g => g.transform.parent == null).ToList()) Awake(g);
			foreach (MonoBehaviour b in Behaviours(Live())) Call(b, "OnLevelWasLoaded", level);
		}

		// What the screen shows: the main camera, the GUI of the last frame, GUI textures, visible objects, lights and sounds.
		public static string Show()
		{
			var s = new StringBuilder($"== level {Application.loadedLevel} \"{Application.loadedLevelName}\", time {Time.now:0.00}\n");
			Camera cam = Camera.main;
			if (cam != null) s.Append($"  camera {cam.name} at {cam.transform.position} angles {cam.transform.eulerAngles} field of view {cam.fieldOfView:0.##}\n");
			foreach (GUI.Control c in GUI.drawn) s.Append("  gui ").Append(c).Append('\n');
			foreach (GameObject g in Live().Reverse())
			{
				var t = g.GetComponent<GUITexture>();
				if (t != null && t.enabled) s.Append($"  guitexture {g.name} {t.texture?.name} {t.color}\n");
				var r = g.renderer;
				if (r != null && r.enabled) s.Append($"  object {g.name} at {g.transform.position} {r.sharedMaterial?.color}\n");
				var l = g.GetComponent<Light>();
				if (l != null && l.enabled) s.Append($"  light {g.name} {l.intensity:0.##} {l.color}\n");
				var a = g.audio;
				if (a != null && a.isPlaying) s.Append($"  sound {g.name} {a.clip.name}\n");
			}
			return s.ToString();
		}
	}
}
