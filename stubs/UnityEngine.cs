// Stand-in for the Unity engine (4.x API): a plain replacement with only the members the game's
// scripts call, plus the player loop (Engine) that the host example drives in place of the Unity
// player. No rendering, sound or animation clips: every collider is a sphere, GUI calls are
// recorded, and animator bools can be tied to the events their clips would send.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		public override string ToString() => name;

		public static void Destroy(Object obj, float t = 0) => Engine.Later(t, () => Engine.Remove(obj));

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The clone is an empty object with only a Transform in this stub; Unity copies every
			// component and child of the original.
			var clone = new GameObject(original.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		public static T FindObjectOfType<T>() where T : Object => Engine.Components.OfType<T>().FirstOrDefault();

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Engine.Components.Where(type.IsInstanceOfType).ToArray();
			var array = Array.CreateInstance(type, found.Length);
			Array.Copy(found, array, found.Length);
			return (Object[])array;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		/// <summary>
		/// There is no hierarchy here, so only the object itself is searched; Unity also searches
		/// its children.
		/// </summary>
		public T GetComponentInChildren<T>() => GetComponent<T>();

		/// <summary>
		/// Reaches only this object and ignores the options, so a missing receiver is silently
		/// skipped, unlike Unity, which also calls the parents and logs an error with
		/// RequireReceiver.
		/// </summary>
		public void SendMessageUpwards(string methodName, SendMessageOptions options) => Engine.Send(this, methodName);

		public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects.FirstOrDefault(o => o.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Objects.Where(o => o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: turning it off or on calls no OnDisable or OnEnable as in Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) => Engine.Later(time, () => Engine.Call(this, methodName));
		public static void print(object message) => Console.WriteLine(message);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 eulerAngles => rotation.eulerAngles;
		public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);
		public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);

		public float magnitude => (float)Math.Sqrt(Dot(this, this));
		public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		static Quaternion AngleAxis(float degrees, float ax, float ay, float az)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		// Unity applies z, then x, then y.
		public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, 0, 1, 0) * AngleAxis(x, 1, 0, 0) * AngleAxis(z, 0, 0, 1);

		public Vector3 eulerAngles
		{
			get
			{
				const double deg = 180 / Math.PI;
				double ex = Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1));
				double ey = Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
				double ez = Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
				return new Vector3((float)((ex * deg + 360) % 360), (float)((ey * deg + 360) % 360), (float)((ez * deg + 360) % 360));
			}
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			var f = forward.normalized;
			if (f.magnitude == 0) return identity;
			const double deg = 180 / Math.PI;
			return Euler((float)(-Math.Asin(f.y) * deg), (float)(Math.Atan2(f.x, f.z) * deg), 0);
		}

		public static Quaternion FromToRotation(Vector3 from, Vector3 to)
		{
			var c = Vector3.Cross(from, to);
			var q = new Quaternion(c.x, c.y, c.z, from.magnitude * to.magnitude + Vector3.Dot(from, to));
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return n < 1e-5f ? identity : new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) { dot = -dot; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
			float wa = 1 - t, wb = t;
			if (dot < 0.9995f)
			{
				double angle = Math.Acos(dot), sin = Math.Sin(angle);
				wa = (float)(Math.Sin((1 - t) * angle) / sin);
				wb = (float)(Math.Sin(t * angle) / sin);
			}
			var q = new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		public override string ToString() => eulerAngles.ToString();
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0, 1);

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(float px, float py) => px >= x && px < x + width && py >= y && py < y + height;
		public override string ToString() => $"(x:{x}, y:{y}, width:{width}, height:{height})";
	}

	// Only translation and scale: the game never rotates its GUI.
	public struct Matrix4x4
	{
		internal Vector3 position, scale;
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4 { position = pos, scale = s };
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 800, whereas Unity reports the actual display size.
		/// </summary>
		public static int width = 1280;
		public static int height = 800;
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { None, Escape, G, P, R }

	/// <summary>Input is fed by the host: held keys and buttons, and one-frame presses and axes.</summary>
	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>(), once = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKey(KeyCode key) => GetButton(key.ToString());
		public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
		public static bool GetButton(string name) => held.Contains(name) || once.Contains(name);
		public static bool GetButtonUp(string name) => up.Contains(name);
		public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;

		public static void Press(string name) { once.Add(name); down.Add(name); }
		public static void Hold(string name) { if (held.Add(name)) down.Add(name); }
		public static void Release(string name) { if (held.Remove(name)) up.Add(name); }
		public static void SetAxis(string name, float value) => axes[name] = value;

		internal static void EndFrame()
		{
			once.Clear(); down.Clear(); up.Clear(); axes.Clear();
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		/// <summary>
		/// Preferences live in memory only and Save does nothing, so they are lost when the program
		/// ends, unlike Unity, which keeps them on disk.
		/// </summary>
		public static string GetString(string key) => prefs.TryGetValue(key, out var v) && v is string s ? s : "";
		public static int GetInt(string key) => prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void Save() { }
		public static void DeleteAll() => prefs.Clear();
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(int index) => Engine.pendingLevel = index;
		public static void Quit() => Engine.Quit = true;
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		/// <summary>
		/// Draws nothing in this stub; Unity draws the line in the scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public class GUIStyle
	{
		public string name;
	}

	public class Texture2D : Object { }

	/// <summary>Each call is recorded as the frame's screen, in screen coordinates.</summary>
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one);
		internal static float? clickX, clickY;

		static Rect Record(string kind, Rect r, string text)
		{
			r = new Rect(matrix.position.x + r.x * matrix.scale.x, matrix.position.y + r.y * matrix.scale.y, r.width * matrix.scale.x, r.height * matrix.scale.y);
			Engine.Drawn.Add((kind, text, r));
			return r;
		}

		public static void DrawTexture(Rect position, Texture2D image) => Record("Texture", position, image?.name);
		public static void Label(Rect position, string text, GUIStyle style) => Record("Label", position, text);

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			var r = Record("Button", position, text == "" ? style?.name : text);
			if (clickX == null || !r.Contains(clickX.Value, clickY.Value)) return false;
			clickX = clickY = null;
			return true;
		}
	}

	/// <summary>Every collider is a sphere around its object's position.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public bool isKinematic;
	}

	public struct Ray { }

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public static class Physics
	{
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default;
			var d = direction.normalized;
			foreach (var c in Engine.Components.OfType<Collider>())
			{
				var oc = c.transform.position - origin;
				if (oc.magnitude <= c.radius) continue;
				float along = Vector3.Dot(oc, d), off2 = Vector3.Dot(oc, oc) - along * along;
				if (along <= 0 || off2 > c.radius * c.radius) continue;
				float t = along - (float)Math.Sqrt(c.radius * c.radius - off2);
				if (t > distance || (hitInfo.collider != null && t >= hitInfo.distance)) continue;
				var p = origin + d * t;
				hitInfo = new RaycastHit { point = p, normal = (p - c.transform.position).normalized, distance = t, collider = c };
			}
			return hitInfo.collider != null;
		}

		/// <summary>
		/// Any two overlapping colliders give contact messages here, with or without a Rigidbody,
		/// and nothing is pushed apart; Unity needs a Rigidbody on one of them and resolves the
		/// overlap. There is no Stay message, and no OnCollisionExit either.
		/// </summary>
		internal static void Step()
		{
			var all = Engine.Components.OfType<Collider>().ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if (Vector3.Distance(all[i].transform.position, all[j].transform.position) < all[i].radius + all[j].radius)
						now.Add((all[i], all[j]));
			foreach (var (a, b) in now.Except(contacts))
				if (a.isTrigger || b.isTrigger) { Engine.Send(a.gameObject, "OnTriggerEnter", b); Engine.Send(b.gameObject, "OnTriggerEnter", a); }
				else { Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject }); Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject }); }
			foreach (var (a, b) in contacts.Except(now))
				if ((a.isTrigger || b.isTrigger) && all.Contains(a) && all.Contains(b)) { Engine.Send(a.gameObject, "OnTriggerExit", b); Engine.Send(b.gameObject, "OnTriggerExit", a); }
			contacts = now;
		}
	}

	/// <summary>
	/// Bools only. The host ties a bool to the event its clip would send (method, argument); the event
	/// reaches the object in the frame's animation step if the bool is still true by then.
	/// </summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, (string method, float argument)> events = new Dictionary<string, (string, float)>();

		public void AddEvent(string parameter, string method, float argument) => events[parameter] = (method, argument);
		public bool GetBool(string parameter) => bools.TryGetValue(parameter, out var v) && v;

		public void SetBool(string parameter, bool value)
		{
			if (GetBool(parameter) == value) return;
			bools[parameter] = value;
			Console.WriteLine($"{name}: {parameter} = {value}");
			if (value && events.TryGetValue(parameter, out var e))
				Engine.animationEvents.Add(() => { if (GetBool(parameter)) Engine.Send(gameObject, e.method, e.argument); });
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool mute;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Only sets a flag; no sound is played.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Camera : Behaviour { }

	public class LineRenderer : Behaviour
	{
		public void SetVertexCount(int count) { }
		public void SetWidth(float start, float end) { }
		public void SetPosition(int index, Vector3 position) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class AndroidJavaObject
	{
		readonly object instance;

		/// <summary>Creates the stand-in class whose full name is the Java class name.</summary>
		public AndroidJavaObject(string className, params object[] args) =>
			instance = Activator.CreateInstance(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null), args);

		public void Call(string methodName, params object[] args) => Call<object>(methodName, args);
		public T Call<T>(string methodName, params object[] args) => (T)instance.GetType().GetMethod(methodName).Invoke(instance, args);
	}

	/// <summary>
	/// The player loop, for the host: loads scenes through the host's builder and runs frames. A
	/// frame runs Start for new behaviours, one physics step (FixedUpdate, contacts) while timeScale
	/// is above 0, Update, the animation events, LateUpdate, OnGUI with the pending click, then the
	/// due Invoke calls and delayed Destroys, and a LoadLevel asked for during the frame.
	/// </summary>
	public static class Engine
	{
		public static string[] SceneNames;
		public static Action<int> BuildScene;
		public static bool Quit;
		public static readonly List<(string Kind, string Text, Rect Rect)> Drawn = new List<(string, string, Rect)>();

		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static IEnumerable<Component> Components => Objects.SelectMany(o => o.components).ToList();
		internal static int pendingLevel = -1;
		internal static List<Action> animationEvents = new List<Action>();
		static readonly List<(double time, Action action)> timers = new List<(double, Action)>();
		static double now;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Load(int index)
		{
			// Objects of the old scene are dropped without OnDestroy, which Unity would send when
			// unloading them.
			Objects.Clear();
			timers.Clear();
			animationEvents.Clear();
			Drawn.Clear();
			pendingLevel = -1;
			Application.loadedLevel = index;
			Application.loadedLevelName = SceneNames[index];
			BuildScene(index);
			foreach (var b in Components.OfType<MonoBehaviour>()) Call(b, "Awake");
		}

		/// <summary>A tap at screen coordinates, taken by the next frame's OnGUI.</summary>
		public static void Click(float x, float y) { GUI.clickX = x; GUI.clickY = y; }

		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Run("Start");
			if (Time.timeScale > 0)
			{
				// Exactly one fixed step runs per frame, whatever its length, whereas Unity runs
				// as many fixed steps as the scaled elapsed time needs.
				Time.deltaTime = 0.02f;
				Run("FixedUpdate");
				Physics.Step();
				Time.deltaTime = seconds * Time.timeScale;
			}
			Run("Update");
			var events = animationEvents;
			animationEvents = new List<Action>();
			events.ForEach(e => e());
			Run("LateUpdate");
			Drawn.Clear();
			Run("OnGUI");
			GUI.clickX = GUI.clickY = null;
			now += seconds * Time.timeScale;
			var due = timers.Where(t => t.time <= now + 1e-6).ToList();
			timers.RemoveAll(t => t.time <= now + 1e-6);
			due.ForEach(t => t.action());
			Input.EndFrame();
			if (pendingLevel >= 0) Load(pendingLevel);
		}

		static void Run(string message)
		{
			foreach (var b in Components.OfType<MonoBehaviour>())
			{
				if (!b.enabled) continue;
				if (!b.started) { b.started = true; Call(b, "Start"); }
				if (message == "Start") continue;
				if (message == "OnGUI") GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one);
				Call(b, message);
			}
		}

		internal static void Call(MonoBehaviour b, string message, params object[] args)
		{
			var key = (b.GetType(), message);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
		}

		/// <summary>Calls the method on every behaviour of the object, disabled ones included.</summary>
		internal static void Send(GameObject target, string message, params object[] args)
		{
			foreach (var b in target.components.OfType<MonoBehaviour>().ToList()) Call(b, message, args);
		}

		internal static void Later(float seconds, Action action) => timers.Add((now + seconds, action));

		internal static void Remove(Object obj)
		{
			if (obj is GameObject go) Objects.Remove(go);
			else if (obj is Component c) c.gameObject.components.Remove(c);
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Color color = new Color(1, 1, 1, 1);
	}
}

namespace UnityEngine.Advertisements
{
	/// <summary>Stand-in for Unity Ads: only records the initialisation.</summary>
	public static class Advertisement
	{
		public static string gameId { get; private set; }
		/// <summary>
		/// Only keeps the id; no ads are fetched or shown.
		/// </summary>
		public static void Initialize(string appId, bool testMode) => gameId = appId;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour { }
}
