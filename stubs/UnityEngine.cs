// Stand-in for the Unity engine (UnityEngine, UnityEngine.Events): only the members that src/ calls,
// doing the engine's plain work (objects, scenes, the frame loop, coroutines, input, settings).
// Host, at the end, is not Unity API: it is how example/ and tests/ play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0f, 0f);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0f; }
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 left => new Vector3(-1f, 0f, 0f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1f, 0f, 0f);
		public static Color white => new Color(1f, 1f, 1f);
		public static Color green => new Color(0f, 1f, 0f);
		public static Color yellow => new Color(1f, 0.92f, 0.016f);
		public static Color blue => new Color(0f, 0f, 1f);
	}

	public static class Mathf
	{
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
	}

	public static class Random
	{
		/// <summary>Upper bound left out, as in the engine.</summary>
		public static int Range(int min, int max) => max <= min ? min : Host.random.Next(min, max);
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public enum KeyCode { None, Escape, UpArrow, DownArrow, RightArrow, LeftArrow }

	public enum RuntimePlatform { LinuxPlayer, Android }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}

	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] internal readonly int id = ++Host.lastId;
		string objectName;
		/// <summary>A component's name is its GameObject's.</summary>
		public string name
		{
			get => this is Component c ? c.go.objectName : objectName;
			set { if (this is Component c) c.go.objectName = value; else objectName = value; }
		}

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool aGone = !a, bGone = !b;
			return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
		public override int GetHashCode() => id;

		/// <summary>Clones the object's GameObject with its children; references inside the original point inside the clone.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Clone(source, null, map);
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform))
					CopyFields(c, (Component)pair.Value, map);
			// The rotation argument is ignored and the position is set directly, whereas Unity
			// also gives the clone the rotation passed in.
			copy.transform.localPosition = position;
			Host.Wake(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name) { tag = source.tag, layer = source.layer, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.angle = source.transform.angle;
			if (parent != null)
				copy.transform.Attach(parent);
			foreach (Component c in source.components)
				if (!(c is Transform))
					map[c] = copy.Add((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (Transform child in source.transform.children)
				Clone(child.gameObject, copy.transform, map);
			return copy;
		}

		// As the engine serializes: public fields of the game's types, every field of the engine's own.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType) || (!f.IsPublic && t.Assembly != typeof(Object).Assembly))
						continue;
					object value = f.GetValue(from);
					if (value is Object o && map.TryGetValue(o, out Object mapped))
						value = mapped;
					f.SetValue(to, value);
				}
		}

		/// <summary>Done at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj)
				Host.toDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			// A child marks its whole root as kept here; Unity keeps only root objects and
			// components on them, and warns when given a child.
			go.transform.root.gameObject.keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Host.Live())
				foreach (Component c in go.components)
					if (c is T found && c)
						return found;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true, keep, asset;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Add(new Transform());
			Host.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool inScene => !destroyed && !transform.root.gameObject.asset;

		public void SetActive(bool value)
		{
			// Activation sends only Awake, once; Unity also sends OnEnable on activation and
			// OnDisable on deactivation, which this method never does.
			active = value;
			if (value)
				Host.Wake(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default(T);
		}

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component, new()
		{
			T c = (T)Add(new T());
			if (c is MonoBehaviour mb)
				Host.Wake(this, mb);
			return c;
		}

		internal Component Add(Component c)
		{
			c.go = this;
			components.Add(c);
			return c;
		}

		/// <summary>Active objects only, as in the engine.</summary>
		public static GameObject Find(string name) => Host.Live().FirstOrDefault(go => go.name == name);

		public bool CompareTag(string tag) => this.tag == tag;
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public GameObject gameObject => destroyed ? throw new MissingReferenceException("The " + GetType().Name + " has been destroyed but you are still trying to access it.") : go;
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public bool CompareTag(string tag) => gameObject.CompareTag(tag);
	}

	public class Transform : Component
	{
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		internal float angle;

		/// <summary>The setter keeps the world position.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				Attach(value);
				position = world;
			}
		}

		internal void Attach(Transform value)
		{
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}

		internal Transform root => parentTransform == null ? this : parentTransform.root;
		internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

		public Vector3 position
		{
			// Only the parents' positions and scales are used; unlike Unity, a parent's rotation
			// does not turn its children's positions.
			get => parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition);
			set
			{
				if (parentTransform == null)
				{
					localPosition = value;
					return;
				}
				Vector3 s = parentTransform.lossyScale, d = value - parentTransform.position;
				localPosition = new Vector3(d.x / s.x, d.y / s.y, s.z == 0f ? d.z : d.z / s.z);
			}
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// Only the z angle is kept and the x and y angles are dropped, unlike Unity, which rotates
		/// about all three axes.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) => angle += zAngle;
		public Vector3 localEulerAngles => new Vector3(0f, 0f, (angle % 360f + 360f) % 360f);
		public void Translate(Vector3 translation) => position = position + translation;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal float resumeAt;
		internal int resumeFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine, null);

		/// <summary>The method is found by name, private too.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Host.Message(GetType(), methodName, 0);
			if (m == null)
			{
				Debug.LogError("Coroutine couldn't be started: " + GetType().Name + " has no such method.");
				return null;
			}
			return Host.StartRoutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Host.routines)
				if (c.owner == this && c.name == methodName)
					c.done = true;
		}

		public static void print(object message) => Debug.Log(message);
	}

	public static class Time
	{
		public static float timeScale = 1f;
		/// <summary>
		/// A fixed step of one sixtieth of a second per frame times timeScale, where Unity gives
		/// the real duration of the last frame.
		/// </summary>
		public static float deltaTime => Host.frameStep * timeScale;
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) => Host.held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => Host.down.Contains(key);
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public static class SystemInfo
	{
		public static string deviceModel => Host.deviceModel;
	}

	public static class Application
	{
		/// <summary>
		/// Always LinuxPlayer, so code that checks for Android never takes that path here; Unity
		/// reports the platform that is actually running.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

		public static void OpenURL(string url)
		{
			// The address is one of the game's hidden strings: kept for the tests, not logged.
			Host.urls.Add(url);
			Debug.Log("OpenURL");
		}

		/// <summary>At the end of the frame.</summary>
		public static void LoadLevel(string name) => Host.pendingScene = name;
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object => Host.prefabs.TryGetValue(path, out GameObject p) ? p as T : null;
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Write("Log", message);
		public static void LogError(object message) => Host.Write("Error", message);
		/// <summary>
		/// Empty body: nothing is drawn, unlike Unity, which shows the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// No sound is played: the call only sets isPlaying and writes a Sound line to the log.
		/// </summary>
		public void Play() { isPlaying = true; Host.Write("Sound", "play " + gameObject.name); }
		public void Stop() { isPlaying = false; Host.Write("Sound", "stop " + gameObject.name); }
	}

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className) { }
		/// <summary>
		/// GetStatic and CallStatic give the type's default and Call does nothing; in Unity on
		/// Android these reach the named Java class.
		/// </summary>
		public T GetStatic<T>(string fieldName) => default(T);
		public T CallStatic<T>(string methodName, params object[] args) => default(T);
		public void Call(string methodName, params object[] args) { }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	/// <summary>Not Unity API: how example/ and tests/ play the engine's part.</summary>
	public static class Host
	{
		public const float frameStep = 1f / 60f;
		public static string deviceModel = Environment.MachineName;
		public static string scene { get; private set; }
		public static int frame { get; private set; }
		public static readonly List<string> log = new List<string>();
		public static readonly List<string> urls = new List<string>();

		internal static int lastId;
		internal static float time;
		internal static bool loading;
		internal static string pendingScene;
		internal static System.Random random = new System.Random(1);
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		public static void RegisterScene(string name, Action layout) => scenes[name] = layout;

		/// <summary>Takes the object out of the scene: it is an asset now, found by Resources.Load under that name.</summary>
		public static GameObject RegisterPrefab(string resourceName, GameObject prefab)
		{
			prefabs[resourceName] = Asset(prefab);
			return prefab;
		}

		/// <summary>Takes the object out of the scene, as a prefab that a scene's field points at.</summary>
		public static GameObject Asset(GameObject prefab)
		{
			prefab.asset = true;
			return prefab;
		}

		/// <summary>Empties the world: every object, key, setting and log goes; scenes and prefabs stay registered.</summary>
		public static void Reset(int seed = 1)
		{
			Clear(true);
			routines.Clear(); toDestroy.Clear(); held.Clear(); down.Clear();
			PlayerPrefs.ints.Clear(); log.Clear(); urls.Clear();
			Physics2D.touching.Clear();
			Time.timeScale = 1f;
			time = 0f; frame = 0; pendingScene = null; scene = null;
			random = new System.Random(seed);
		}

		/// <summary>Loads a scene at once, as the engine loads the first one.</summary>
		public static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action layout))
			{
				Debug.LogError("A scene couldn't be loaded: it was not registered.");
				return;
			}
			Clear(false);
			scene = name;
			loading = true;
			try { layout(); } finally { loading = false; }
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null)
					Wake(go);
		}

		public static void Hold(KeyCode key) { held.Add(key); down.Add(key); }
		public static void Release(KeyCode key) => held.Remove(key);

		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++)
				Frame();
		}

		static void Frame()
		{
			frame++;
			time += Time.deltaTime;
			foreach (MonoBehaviour mb in Behaviours())
				Begin(mb);
			// FixedUpdate runs exactly once per frame while time runs, where Unity may run it
			// several times or not at all, depending on its fixed timestep.
			if (Time.timeScale > 0f)
			{
				foreach (MonoBehaviour mb in Behaviours())
					if (Running(mb))
						Call(mb, "FixedUpdate");
				Physics2D.Step(Time.deltaTime);
			}
			foreach (MonoBehaviour mb in Behaviours())
				if (Running(mb))
				{
					Begin(mb);
					Call(mb, "Update");
				}
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy)
					c.done = true;
				else if (frame >= c.resumeFrame && time >= c.resumeAt)
					Step(c);
			}
			routines.RemoveAll(c => c.done);
			foreach (Object o in toDestroy.ToArray())
				if (o is GameObject go)
					Remove(go);
				else if (o is Component comp && comp)
				{
					comp.go.components.Remove(comp);
					comp.destroyed = true;
				}
			toDestroy.Clear();
			down.Clear();
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		static bool Running(MonoBehaviour mb) => mb && mb.enabled && mb.go.activeInHierarchy;

		static void Begin(MonoBehaviour mb)
		{
			if (!mb.started && Running(mb))
			{
				mb.started = true;
				Call(mb, "Start");
			}
		}

		public static IEnumerable<GameObject> Live() => objects.Where(go => go.inScene && go.activeInHierarchy).ToArray();

		static IEnumerable<MonoBehaviour> Behaviours() => Live().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();

		// Every root object goes but the registered prefabs, and those kept by DontDestroyOnLoad unless all goes.
		static void Clear(bool all)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && (all || !go.keep) && !prefabs.ContainsValue(go))
					Remove(go);
		}

		static void Remove(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
				Remove(child.gameObject);
			go.transform.Attach(null);
			foreach (Component c in go.components)
				c.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
		}

		/// <summary>Awake, once, for the behaviours of an object that is now active in the scene, and its children.</summary>
		internal static void Wake(GameObject go, MonoBehaviour only = null)
		{
			if (loading || !go.inScene || !go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.awoken && (only == null || mb == only))
				{
					mb.awoken = true;
					Call(mb, "Awake");
				}
			if (only == null)
				foreach (Transform child in go.transform.children.ToArray())
					Wake(child.gameObject);
		}

		internal static MethodInfo Message(Type type, string name, int args)
		{
			if (!messages.TryGetValue((type, name + args), out MethodInfo m))
			{
				for (Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
				messages[(type, name + args)] = m;
			}
			return m;
		}

		/// <summary>Calls a message on a behaviour if it has one; an exception is logged and the frame goes on.</summary>
		internal static void Call(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = Message(mb.GetType(), name, args.Length);
			if (m == null)
				return;
			try { m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Write("Exception", e.InnerException); }
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object is inactive.");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, name = name };
			routines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext())
				{
					c.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				Write("Exception", e);
				c.done = true;
				return;
			}
			c.resumeFrame = frame + 1;
			c.resumeAt = c.routine.Current is WaitForSeconds w ? time + w.seconds - 1e-4f : float.NegativeInfinity;
		}

		internal static void Write(string kind, object message) => log.Add(kind + ": " + (message is Exception e ? e.GetType().Name + ": " + e.Message : message));
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
				call();
		}
	}
}
