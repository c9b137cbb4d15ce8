// Stand-in for the Unity engine's player loop: the live objects, prefabs, Instantiate and Destroy,
// the message methods found by reflection, coroutines, the frame and the scenes that the game
// registers by name. Engine is not a Unity class: it is how the game's start, the console host and
// the tests drive this stand-in.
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
		/// <summary>Seconds of one frame at a time scale of 1.</summary>
		public const float FrameStep = 1.0f / 30.0f;

		private static List<GameObject> live = new List<GameObject>();
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		private static readonly List<GameObject> builtObjects = new List<GameObject>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		private static readonly List<PendingLoad> pendingLoads = new List<PendingLoad>();
		internal static int buildingPrefab;
		internal static int building;

		private static readonly List<string> loadedScenes = new List<string>();
		private static readonly HashSet<string> errorsShown = new HashSet<string>();
		private static string sceneBuilding;

		/// <summary>The names of the scenes now loaded, the first one first: those whose objects aren't all gone.</summary>
		public static List<string> LoadedScenes
		{
			get
			{
				HashSet<string> held = new HashSet<string>(liveObjects().Select(go => go.sceneName));
				return loadedScenes.Where(held.Contains).ToList();
			}
		}

		/// <summary>What a stand-in shows on the screen since it was last printed (a dialog, a vibration, a leaderboard).</summary>
		public static readonly List<string> Shown = new List<string>();

		private class PendingLoad
		{
			public string Name;
			public bool Additive;
			public int Frame;
			public AsyncOperation Operation;
		}

		/// <summary>Registers the builder that makes a scene's objects when it loads.</summary>
		public static void RegisterScene(string sceneName, Action builder) { scenes[sceneName] = builder; }

		/// <summary>Builds an object tree kept out of the scene: never started or updated, only copied by Instantiate.</summary>
		public static GameObject Prefab(Func<GameObject> build)
		{
			buildingPrefab++;
			try { return build(); }
			finally { buildingPrefab--; }
		}

		/// <summary>Shows a line on the screen for the stand-ins.</summary>
		public static void Show(string line) { Shown.Add(line); }

		/// <summary>Destroys every object and forgets the scenes' state, so that a test starts afresh.</summary>
		public static void Reset()
		{
			foreach (GameObject go in live) go.destroyed = true;
			live = new List<GameObject>();
			doomed.Clear();
			pendingLoads.Clear();
			loadedScenes.Clear();
			errorsShown.Clear();
			Shown.Clear();
			Resources.prefabs.Clear();
			Time.Reset();
			Input.Reset();
		}

		internal static void register(GameObject go)
		{
			live.Add(go);
			go.sceneName = sceneBuilding;
			if (sceneBuilding != null) builtObjects.Add(go);
		}

		internal static IEnumerable<GameObject> liveObjects() { return live.Where(go => !go.destroyed).ToList(); }

		/// <summary>The root objects now live, in the order they were made.</summary>
		public static List<GameObject> Roots() { return live.Where(go => !go.destroyed && go.transform.parent == null).ToList(); }

		/// <summary>Every live object, in the order they were made.</summary>
		public static List<GameObject> Objects() { return liveObjects().ToList(); }

		#region messages
		private static MethodInfo find(Type type, string methodName)
		{
			if (methods.TryGetValue((type, methodName), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == methodName && m.GetParameters().Length <= 1)
					.OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
			}
			methods[(type, methodName)] = found;
			return found;
		}

		/// <summary>Calls a message method of a component, if it has one; an exception is printed and play goes on.</summary>
		internal static bool call(Component c, string methodName, object arg = null)
		{
			MethodInfo m = find(c.GetType(), methodName);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { convert(arg, ps[0].ParameterType) };
			try
			{
				object result = m.Invoke(c, args);
				if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				// As Unity's console collapses them, the same error is printed once.
				string trace = e.InnerException.StackTrace ?? "";
				string error = c.GetType().Name + "." + methodName + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message
					+ " " + trace.Split('\n').FirstOrDefault()?.Trim();
				if (errorsShown.Add(error)) Debug.LogError(error);
			}
			return true;
		}

		private static object convert(object arg, Type type)
		{
			if (arg == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(arg)) return arg;
			try { return Convert.ChangeType(arg, type); }
			catch (Exception) { return type.IsValueType ? Activator.CreateInstance(type) : null; }
		}
		#endregion

		#region lifecycle
		internal static void awaken(Component c)
		{
			if (c.awoken || c.destroyed) return;
			c.awoken = true;
			if (c is MonoBehaviour) call(c, "Awake");
			else c.engineAwake();
		}

		internal static void awaken(GameObject go)
		{
			if (go.isPrefab || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) awaken(c);
			foreach (Transform child in go.transform.children.ToArray()) awaken(child.gameObject);
		}

		internal static Object instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return null;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			int wasBuilding = building;
			building = 1;
			GameObject copy;
			try
			{
				copy = copyTree(source, null, map);
				foreach (KeyValuePair<Object, Object> pair in map.ToList()) if (pair.Key is Component from) copyFields(from, (Component)pair.Value, map);
			}
			finally { building = wasBuilding; }
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = rotation ?? source.transform.rotation;
			if (building == 0) awaken(copy);
			else builtObjects.Add(copy);
			return original is Component ? map[original] : copy;
		}

		private static GameObject copyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			copy.SetActive(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null) copy.transform.SetParent(parent, false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component made = (Component)Activator.CreateInstance(c.GetType(), true);
				made.gameObject = copy;
				copy.components.Add(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform.children) copyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		private static void copyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(to, remap(f.GetValue(from), map));
				}
			}
		}

		/// <summary>
		/// A field holding a Dictionary or a plain class instance ends up shared by reference
		/// between original and clone. Unity's serializer instead deep-copies serializable classes
		/// and does not copy dictionaries.
		/// </summary>
		private static object remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
			if (value is Array array && !(value is byte[]))
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(remap(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(remap(item, map));
				return copy;
			}
			return value;
		}

		internal static void destroyLater(Object obj, float t)
		{
			if ((object)obj == null) return;
			doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void destroyNow(Object obj)
		{
			if ((object)obj == null || obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) destroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) destroyNow(c);
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				live.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour && c.awoken) call(c, "OnDestroy");
				c.destroyed = true;
				if (!(c is Transform) && c.gameObject != null && !c.gameObject.destroyed) c.gameObject.components.Remove(c);
				if (c is MonoBehaviour m) m.coroutines.Clear();
			}
			else obj.destroyed = true;
		}
		#endregion

		#region coroutines
		internal static void stepCoroutine(Coroutine co)
		{
			if (co.waiting is Coroutine inner && !inner.done) return;
			if (co.waiting is WWW www && !www.isDone) return;
			if (co.waiting is AsyncOperation op && !op.isDone) return;
			if (co.waitLeft > 0.0f) return;
			co.waiting = null;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogError("coroutine: " + e);
					co.stack.Clear();
					break;
				}
				if (!more)
				{
					co.stack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested)
				{
					co.stack.Push(nested);
					continue;
				}
				if (current is WaitForSeconds wait) co.waitLeft = wait.seconds;
				else co.waiting = current;
				return;
			}
			co.done = true;
		}
		#endregion

		#region frame
		/// <summary>Runs one frame: Start, Update, coroutines, the engine's own components, Start of the new ones, physics, LateUpdate, then destruction and loads.</summary>
		public static void Tick()
		{
			Time.frameCount++;
			Time.deltaTime = FrameStep * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> behaviours = activeBehaviours();
			start(behaviours);
			foreach (MonoBehaviour mb in behaviours) if (mb.started && runnable(mb)) call(mb, "Update");
			foreach (MonoBehaviour mb in behaviours)
			{
				if (mb.destroyed || !mb.gameObject.activeInHierarchy) continue;
				foreach (Coroutine co in mb.coroutines.ToArray())
				{
					if (co.waitLeft > 0.0f) co.waitLeft -= Time.deltaTime;
					stepCoroutine(co);
					if (co.done) mb.coroutines.Remove(co);
				}
			}
			foreach (GameObject go in liveObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (!c.destroyed && !(c is MonoBehaviour) && (!(c is Behaviour b) || b.enabled)) c.engineStep();
				}
			}
			// As the engine does, a behaviour made in this frame starts before its object's first physics step.
			start(activeBehaviours());
			Physics.step();
			foreach (MonoBehaviour mb in behaviours) if (mb.started && runnable(mb)) call(mb, "LateUpdate");
			foreach (KeyValuePair<Object, float> d in doomed.ToList())
			{
				if (d.Value > Time.time) continue;
				doomed.Remove(d);
				destroyNow(d.Key);
			}
			foreach (PendingLoad load in pendingLoads.ToList())
			{
				if (load.Frame >= Time.frameCount) continue;
				pendingLoads.Remove(load);
				loadNow(load.Name, load.Additive);
				load.Operation.isDone = true;
			}
			Input.endFrame();
		}

		/// <summary>Runs frames for a number of seconds of play at a time scale of 1.</summary>
		public static void Wait(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameStep));
			for (int i = 0; i < frames; i++) Tick();
		}

		private static void start(List<MonoBehaviour> behaviours)
		{
			foreach (MonoBehaviour mb in behaviours)
			{
				if (!mb.started && runnable(mb))
				{
					mb.started = true;
					call(mb, "Start");
				}
			}
		}

		private static bool runnable(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		private static List<MonoBehaviour> activeBehaviours()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in liveObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) if (c is MonoBehaviour mb) found.Add(mb);
			}
			return found;
		}
		#endregion

		#region scenes
		internal static bool isLoading { get { return pendingLoads.Count > 0; } }

		internal static AsyncOperation requestLoad(string sceneName, bool additive)
		{
			AsyncOperation op = new AsyncOperation();
			if (!scenes.ContainsKey(sceneName))
			{
				noSuchScene(sceneName);
				op.isDone = true;
				return op;
			}
			pendingLoads.Add(new PendingLoad { Name = sceneName, Additive = additive, Frame = Time.frameCount, Operation = op });
			return op;
		}

		private static void noSuchScene(string sceneName)
		{
			Debug.LogError("Level '" + sceneName + "' (-1) couldn't be loaded because it has not been added to the build settings.");
		}

		/// <summary>Loads a scene at once: unless additive, every root object not kept by DontDestroyOnLoad goes first.</summary>
		public static void loadNow(string sceneName, bool additive)
		{
			if (!scenes.TryGetValue(sceneName, out Action builder))
			{
				noSuchScene(sceneName);
				return;
			}
			if (!additive)
			{
				foreach (GameObject go in Roots()) if (!go.keepOnLoad) destroyNow(go);
				loadedScenes.Clear();
			}
			loadedScenes.Remove(sceneName);
			loadedScenes.Add(sceneName);
			building++;
			string outer = sceneBuilding;
			sceneBuilding = sceneName;
			try { builder(); }
			finally
			{
				building--;
				sceneBuilding = outer;
			}
			if (building == 0)
			{
				List<GameObject> made = builtObjects.ToList();
				builtObjects.Clear();
				foreach (GameObject go in made) awaken(go);
			}
		}
		#endregion
	}

	/// <summary>
	/// Unity's AsyncOperation also reports progress and a completion event. This stub has only
	/// isDone, set by Engine when the load runs, or at once for an unknown scene.
	/// </summary>
	public class AsyncOperation
	{
		public bool isDone;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum RuntimePlatform { IPhonePlayer, Android }

	public static class Application
	{
		/// <summary>The folder that holds the save file: the setting GAME_DATA_PATH, or "data" in the current directory.</summary>
		public static string persistentDataPath { get { return dataFolder(); } }
		public static string dataPath { get { return dataFolder(); } }
		/// <summary>
		/// Fixed to Android here, whereas Unity reports the platform actually running; isEditor is
		/// likewise always false.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isLoadingLevel { get { return Engine.isLoading; } }

		private static string dataFolder()
		{
			string folder = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
			if (string.IsNullOrEmpty(folder)) folder = Path.Combine(Directory.GetCurrentDirectory(), "data");
			Directory.CreateDirectory(folder);
			return folder;
		}

		public static void LoadLevel(string name) { Engine.loadNow(name, false); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.requestLoad(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.requestLoad(name, true); }
	}

	public static class Time
	{
		/// <summary>
		/// These are writable fields in this stub, while Unity's Time.deltaTime, time and
		/// frameCount are read-only properties. Only Engine.Tick advances them, by 1/30 s times
		/// timeScale per frame.
		/// </summary>
		public static float deltaTime = Engine.FrameStep;
		public static float time;
		public static float timeScale = 1.0f;
		public static int frameCount;

		internal static void Reset()
		{
			deltaTime = Engine.FrameStep;
			time = 0.0f;
			timeScale = 1.0f;
			frameCount = 0;
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

		/// <summary>Not a Unity call: the game's views register what Load returns for a path.</summary>
		public static void Register(string path, Object asset) { prefabs[path] = asset; }

		public static Object Load(string path)
		{
			prefabs.TryGetValue(path, out Object found);
			return found;
		}

		/// <summary>
		/// Returns an operation already done and frees nothing, whereas Unity unloads unused assets
		/// asynchronously.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public static class Debug
	{
		/// <summary>Plain logs go to the error stream so that the screen stays readable.</summary>
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
	}

	public static class Handheld
	{
		/// <summary>
		/// Only adds a line to Engine.Shown, whereas Unity vibrates the device.
		/// </summary>
		public static void Vibrate() { Engine.Show("(the phone vibrates)"); }
	}

	public static class RenderSettings
	{
		/// <summary>
		/// Fog values are only stored and nothing is drawn, whereas Unity applies them when
		/// rendering.
		/// </summary>
		public static bool fog;
		public static Color fogColor;
	}

	public class Texture : Object
	{
		/// <summary>
		/// Unity's Texture has no public constructor taking a name. This stub's texture holds only
		/// its name and no pixels.
		/// </summary>
		public Texture(string name) { this.name = name; }
	}

}
