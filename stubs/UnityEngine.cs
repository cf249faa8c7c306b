// Stand-in for the Unity engine, which can't be had here. It holds only the members that src/,
// example/ and tests call, doing for them what Unity does in a plain way: no rendering, no sound,
// box colliders without rotation, no gravity. Host, at the bottom, is the host program's side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; } = "";

		static bool Missing(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => Missing(a) ? Missing(b) : !Missing(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Missing(o);
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Only prefabs served by Resources.Load can be cloned here, and anything else throws,
		/// unlike Unity, which clones any object. The clone is rebuilt by the prefab's builder, not
		/// copied, so changes made to the loaded prefab do not carry over as they would in Unity.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object => (T)(Object)Host.Spawn(original as GameObject);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
			(T)(Object)Host.Spawn(original as GameObject, position, rotation);
		/// <summary>
		/// Destruction happens at once here, children included, whereas Unity waits until the end
		/// of the current frame.
		/// </summary>
		public static void Destroy(Object obj) => Host.Destroy(obj);
		public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? (GameObject)obj).keepOnLoad = true;
		public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Component =>
			Host.Objects.Where(o => includeInactive || o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Func<GameObject> builder;
		internal bool live, keepOnLoad;
		/// <summary>
		/// Any string is accepted as a tag in this stub, while Unity throws when a tag not defined
		/// in the project is assigned.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parentRef is null || transform.parentRef.gameObject.activeInHierarchy);

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			if (inScene) Host.Register(this);
		}
		void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}
		/// <summary>
		/// Deactivating only stops the coroutines of objects that are now inactive. OnDisable is
		/// never sent, unlike in Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (live && !was && activeInHierarchy) Host.Enable(this);
			if (live && was && !activeInHierarchy) Host.StopRoutines();
		}
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if (live && activeInHierarchy) Host.Wake(c);
			return c;
		}
		public bool CompareTag(string value) => tag == value;
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public bool CompareTag(string value) => gameObject.CompareTag(value);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		/// <summary>
		/// An Invoke naming a method the script lacks throws MissingMethodException here, where
		/// Unity only logs an error.
		/// </summary>
		public void Invoke(string methodName, float time) => Host.Schedule(this, methodName, time, -1);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.Schedule(this, methodName, time, repeatRate);
		public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => i.target == this && i.method == methodName);
		/// <summary>
		/// Returns nothing, unlike Unity's Coroutine handle. The first step runs at once, as in
		/// Unity.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Host.Step(new Host.Routine { owner = this, steps = routine });
	}

	public class Transform : Component
	{
		internal Transform parentRef;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get => parentRef;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentRef?.children.Remove(this);
				parentRef = value;
				parentRef?.children.Add(this);
				position = p;
				rotation = r;
			}
		}
		public Transform GetChild(int index) => children[index];
		public int childCount => children.Count;
		internal Vector3 lossyScale => parentRef is null ? localScale : Vector3.Scale(parentRef.lossyScale, localScale);
		public Quaternion rotation
		{
			get => parentRef is null ? localRotation : parentRef.rotation * localRotation;
			set => localRotation = parentRef is null ? value : Quaternion.Inverse(parentRef.rotation) * value;
		}
		public Vector3 position
		{
			get => parentRef is null ? localPosition : parentRef.position + parentRef.rotation * Vector3.Scale(parentRef.lossyScale, localPosition);
			set
			{
				if (parentRef is null) { localPosition = value; return; }
				Vector3 s = parentRef.lossyScale, p = Quaternion.Inverse(parentRef.rotation) * (value - parentRef.position);
				localPosition = new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
			}
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 0 ? this / magnitude : zero;
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		static Quaternion Axis(float degrees, float ax, float ay, float az)
		{
			float half = degrees * Mathf.Deg2Rad / 2, s = MathF.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(half));
		}
		// As Unity: about z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z) => Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);
		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion p = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(p.x, p.y, p.z);
		}
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
			Quaternion q = new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
			float n = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
		public Vector3 eulerAngles
		{
			get
			{
				float ex = MathF.Asin(Mathf.Clamp(2 * (w * x - y * z), -1, 1));
				float ey = MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
				float ez = MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
				float Wrap(float r) => (r * Mathf.Rad2Deg % 360 + 360) % 360;
				return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
			}
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static int CeilToInt(float f) => (int)MathF.Ceiling(f);
		public static int FloorToInt(float f) => (int)MathF.Floor(f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
		public static float Abs(float f) => MathF.Abs(f);
	}

	public static class Random
	{
		internal static System.Random source = new System.Random();
		public static void InitState(int seed) => source = new System.Random(seed);
		public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : source.Next(minInclusive, maxExclusive);
		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)source.NextDouble() * (maxInclusive - minInclusive);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Space, LeftControl }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 acceleration { get; internal set; }
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and Host.Reset clears them, unlike Unity, which keeps them
		/// across runs.
		/// </summary>
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
		public static void SetString(string key, string value) => values[key] = value;
	}

	public static class Resources
	{
		public static Object Load(string path) => Host.Prefab(path);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionY = 4, FreezeRotation = 112 }
	public enum ForceMode { Force, Impulse }

	/// <summary>
	/// No gravity, drag or collision response: a body moves only by its velocity. Of the
	/// constraints, only FreezePositionY is honoured.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public float mass = 1;
		public RigidbodyConstraints constraints;
		public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force / mass * (mode == ForceMode.Impulse ? 1 : Time.deltaTime);
	}

	public class Collider : Component
	{
		public bool isTrigger;
		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t is not null; t = t.parentRef)
					if (t.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
				return null;
			}
		}
		internal Transform bodyTransform => attachedRigidbody?.transform ?? transform;
		internal virtual (Vector3 min, Vector3 max) Bounds() => (transform.position, transform.position);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// Bounds ignore rotation in this stub, while Unity's box turns with its object.
		/// </summary>
		internal override (Vector3 min, Vector3 max) Bounds()
		{
			Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(center, s);
			Vector3 half = Vector3.Scale(size, new Vector3(MathF.Abs(s.x), MathF.Abs(s.y), MathF.Abs(s.z))) / 2;
			return (c - half, c + half);
		}
	}

	public struct ContactPoint { public Vector3 point; }

	public class Collision
	{
		public Transform transform;
		public ContactPoint[] contacts;
	}

	public struct RaycastHit { public Transform transform; }

	public static class Physics
	{
		// Nearest active collider along the ray, triggers too, leaving out layer 2 ("Ignore Raycast")
		// and any the ray starts inside.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Object.FindObjectsOfType<Collider>(false))
			{
				var (lo, hi) = c.Bounds();
				float[] min = { lo.x, lo.y, lo.z }, max = { hi.x, hi.y, hi.z };
				if (c.gameObject.layer == 2 || Enumerable.Range(0, 3).All(a => min[a] < o[a] && o[a] < max[a]) || Enumerable.Range(0, 3).Any(a => min[a] == max[a])) continue;
				float near = 0, far = best;
				for (int a = 0; a < 3 && near <= far; a++)
				{
					if (dir[a] == 0)
					{
						if (o[a] < min[a] || o[a] > max[a]) far = -1;
						continue;
					}
					float t1 = (min[a] - o[a]) / dir[a], t2 = (max[a] - o[a]) / dir[a];
					near = MathF.Max(near, MathF.Min(t1, t2));
					far = MathF.Min(far, MathF.Max(t1, t2));
				}
				if (near > far) continue;
				best = near;
				hitInfo.transform = c.bodyTransform;
				found = true;
			}
			return found;
		}
	}

	public class Animator : Behaviour
	{
		public string lastTrigger;
		/// <summary>
		/// Only the last trigger name is recorded; no states, transitions or animation events run,
		/// unlike in Unity.
		/// </summary>
		public void SetTrigger(string name) => lastTrigger = name;
		public void Rebind() { }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		bool playing;
		float startedAt;
		// A clip that does not loop stops by itself once its length has played.
		public bool isPlaying => playing && clip is not null && (loop || Host.time < startedAt + clip.length);
		public void Play() { playing = true; startedAt = (float)Host.time; }
		public void Stop() => playing = false;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Material : Object { }
	public class Sprite : Object { }
	public class MeshRenderer : Component { }
	public class Light : Behaviour { public Color color; }
	public class Camera : Behaviour { public float fieldOfView = 60; }

	public static class RenderSettings
	{
		public static Color ambientLight, fogColor;
		public static Material skybox;
	}

	/// <summary>
	/// The host program's side, not Unity API: scenes and prefabs registered by name, the frame loop,
	/// input, and a reset between tests.
	/// </summary>
	public static class Host
	{
		public const float FrameTime = 0.02f;
		internal class Invocation { public MonoBehaviour target; public string method; public double due; public float rate; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public double due; }

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static List<GameObject> pending;
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static double time;
		internal static string sceneToLoad;

		public static IEnumerable<GameObject> Objects => objects.ToArray();
		public static void RegisterScene(string name, Action build) => scenes[name] = build;
		public static void RegisterPrefab(string path, Func<GameObject> build) => prefabs[path] = build;
		public static void PressKey(KeyCode key) => Input.down.Add(key);
		public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;
		public static void SetTilt(float x) => Input.acceleration = new Vector3(x, 0, 0);

		public static void Reset()
		{
			foreach (GameObject o in objects.ToArray()) Destroy(o);
			invokes.Clear();
			routines.Clear();
			touching.Clear();
			loaded.Clear();
			PlayerPrefs.values.Clear();
			Input.down.Clear();
			Input.axes.Clear();
			Input.acceleration = Vector3.zero;
			time = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			RenderSettings.ambientLight = RenderSettings.fogColor = default;
			RenderSettings.skybox = null;
			sceneToLoad = null;
		}

		public static void LoadScene(string name)
		{
			foreach (GameObject o in objects.Where(o => o.transform.parentRef is null && !o.keepOnLoad).ToArray()) Destroy(o);
			Build(scenes[name]);
		}

		static GameObject Build(Func<GameObject> build)
		{
			List<GameObject> outer = pending;
			pending = new List<GameObject>();
			GameObject made = build();
			List<GameObject> built = pending;
			pending = outer;
			foreach (GameObject o in built) Register(o);
			foreach (GameObject o in built.Where(o => !built.Contains(o.transform.parentRef?.gameObject)))
				if (o.activeInHierarchy) Enable(o);
			return made;
		}
		static void Build(Action build) => Build(() => { build(); return null; });

		internal static void Register(GameObject o)
		{
			if (pending != null) { pending.Add(o); return; }
			o.live = true;
			objects.Add(o);
		}

		internal static GameObject Prefab(string path)
		{
			if (!prefabs.TryGetValue(path, out Func<GameObject> build)) return null;
			if (!loaded.TryGetValue(path, out GameObject prefab))
				loaded[path] = prefab = new GameObject(path.Split('/').Last(), false) { builder = build };
			return prefab;
		}

		internal static GameObject Spawn(GameObject prefab, Vector3? position = null, Quaternion? rotation = null)
		{
			if (prefab?.builder == null) throw new NotSupportedException("only prefabs served by Resources.Load are instantiated here");
			return Build(() =>
			{
				GameObject made = prefab.builder();
				made.name = prefab.name + "(Clone)";
				if (position.HasValue) made.transform.position = position.Value;
				if (rotation.HasValue) made.transform.rotation = rotation.Value;
				return made;
			});
		}

		internal static void Destroy(Object obj)
		{
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
				go.transform.parentRef?.children.Remove(go.transform);
				foreach (Component c in go.components) c.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c)
				c.gameObject.components.Remove(c);
			obj.destroyed = true;
		}

		static IEnumerable<MonoBehaviour> Behaviours(GameObject o) => o.components.OfType<MonoBehaviour>().ToArray();

		internal static void Enable(GameObject o)
		{
			foreach (MonoBehaviour b in Behaviours(o)) Wake(b);
			foreach (Transform child in o.transform.children.ToArray())
				if (child.gameObject.activeInHierarchy) Enable(child.gameObject);
		}

		internal static void Wake(Component c)
		{
			if (c is not MonoBehaviour b || b.destroyed || !b.gameObject.activeInHierarchy) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
		}

		internal static void StopRoutines() => routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static MethodInfo Find(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
				methods[(type, name)] = m;
			}
			return m;
		}

		static void Send(MonoBehaviour b, string message, object argument = null)
		{
			MethodInfo m = Find(b.GetType(), message);
			if (m == null) return;
			try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument }); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		internal static void Schedule(MonoBehaviour target, string method, float delay, float rate)
		{
			if (Find(target.GetType(), method) == null) throw new MissingMethodException(target.GetType().Name, method);
			invokes.Add(new Invocation { target = target, method = method, due = time + delay, rate = rate });
		}

		internal static void Step(Routine r)
		{
			routines.Remove(r);
			if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy || !r.steps.MoveNext()) return;
			// A yield of null or of anything but WaitForSeconds is due at once. A routine started
			// during Update therefore steps again later in the same frame, whereas Unity resumes
			// it on the next frame.
			r.due = time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
			routines.Add(r);
		}

		static bool Runs(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

		static void Each(string message)
		{
			foreach (MonoBehaviour b in objects.ToArray().SelectMany(Behaviours))
				if (Runs(b) && b.started) Send(b, message);
		}

		/// <summary>
		/// Overlaps are checked after moving, and only Enter messages are sent; there is no Stay or
		/// Exit. Bodies pass through each other, unlike in Unity.
		/// </summary>
		static void PhysicsStep(float dt)
		{
			foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>(false))
			{
				if (rb.isKinematic) continue;
				Vector3 v = rb.velocity;
				if ((rb.constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
				rb.transform.position = rb.transform.position + v * dt;
			}
			Collider[] all = Object.FindObjectsOfType<Collider>(false);
			var bounds = all.Select(c => c.Bounds()).ToArray();
			var bodies = all.Select(c => c.attachedRigidbody).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			var fresh = new List<(Collider, Collider, Vector3)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					if ((bodies[i] is null && bodies[j] is null) || ReferenceEquals(bodies[i], bodies[j])) continue;
					Vector3 lo = new Vector3(MathF.Max(bounds[i].min.x, bounds[j].min.x), MathF.Max(bounds[i].min.y, bounds[j].min.y), MathF.Max(bounds[i].min.z, bounds[j].min.z));
					Vector3 hi = new Vector3(MathF.Min(bounds[i].max.x, bounds[j].max.x), MathF.Min(bounds[i].max.y, bounds[j].max.y), MathF.Min(bounds[i].max.z, bounds[j].max.z));
					if (lo.x >= hi.x || lo.y >= hi.y || lo.z >= hi.z) continue;
					now.Add((all[i], all[j]));
					if (!touching.Contains((all[i], all[j]))) fresh.Add((all[i], all[j], (lo + hi) / 2));
				}
			touching = now;
			foreach (var (a, b, point) in fresh)
			{
				bool trigger = a.isTrigger || b.isTrigger;
				// A collision carries one contact point, the centre of the overlap box, not the
				// real contact points Unity reports.
				object About(Collider other) => trigger ? other : new Collision { transform = other.bodyTransform, contacts = new[] { new ContactPoint { point = point } } };
				Tell(a, trigger ? "OnTriggerEnter" : "OnCollisionEnter", About(b));
				Tell(b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", About(a));
			}
		}

		// A contact message goes to the scripts of the collider's object and of its rigidbody's.
		static void Tell(Collider c, string message, object argument)
		{
			if (c.destroyed) return;
			foreach (GameObject o in new[] { c.gameObject, c.bodyTransform.gameObject }.Distinct())
				foreach (MonoBehaviour b in Behaviours(o))
					if (!b.destroyed && b.awoken) Send(b, message, argument);
		}

		// A scene asked for during the last frame, or between frames, loads before this one runs.
		public static void Frame()
		{
			if (sceneToLoad != null)
			{
				string name = sceneToLoad;
				sceneToLoad = null;
				LoadScene(name);
			}
			Time.deltaTime = FrameTime * Time.timeScale;
			time += Time.deltaTime;
			foreach (MonoBehaviour b in objects.ToArray().SelectMany(Behaviours))
				if (Runs(b) && !b.started)
				{
					b.started = true;
					Send(b, "Start");
				}
			// FixedUpdate runs once per frame with the scaled frame time and is skipped at
			// timeScale 0. Unity runs it on its own fixed step, which can be several times or not
			// at all in a frame.
			if (Time.timeScale > 0)
			{
				Each("FixedUpdate");
				PhysicsStep(Time.deltaTime);
			}
			Each("Update");
			foreach (Invocation i in invokes.Where(i => i.due <= time + 1e-6).OrderBy(i => i.due).ToArray())
			{
				if (!invokes.Contains(i)) continue;
				if (i.target.destroyed) { invokes.Remove(i); continue; }
				if (i.rate < 0) invokes.Remove(i);
				else i.due += i.rate;
				Send(i.target, i.method);
			}
			foreach (Routine r in routines.Where(r => r.due <= time + 1e-6).ToArray()) Step(r);
			Each("LateUpdate");
			Input.down.Clear();
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class InputField : Behaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;
	}
}
