// Stand-in for the Unity engine, which cannot run here: objects, components, the frame loop,
// PlayerPrefs, Resources and the legacy Animation, with only the members that the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		internal bool persistent;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return this == other as Object;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static void Destroy(Object obj)
		{
			// This stub casts to GameObject, so a Component argument throws InvalidCastException,
			// whereas Unity removes just that component. It also destroys at once and never calls
			// OnDestroy, while Unity defers destruction to the end of the frame and calls
			// OnDestroy.
			GameObject go = (GameObject)obj;
			if (go.activeInHierarchy)
			{
				go.Notify(false);
			}
			go.transform.parent = null;
			go.MarkDestroyed();
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			(obj as GameObject ?? ((Component)obj).gameObject).persistent = true;
		}

		/// <summary>A copy of the object and its children; references inside it point into the copy.</summary>
		public static GameObject Instantiate(GameObject original)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			// Unity runs Awake and OnEnable inside Instantiate for an active copy; this stub waits
			// for the next Engine.Frame. Its MemberwiseClone also shares arrays and lists with the
			// original, whereas Unity gives the clone its own copies of serialized arrays and
			// lists.
			GameObject copy = original.Copy(null, map);
			copy.name = original.name + "(Clone)";
			foreach (object o in map.Values)
			{
				for (Type t = o.GetType(); o is Component && t != typeof(Object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(o);
						if (value is Object && map.TryGetValue(value, out object mapped))
						{
							f.SetValue(o, mapped);
						}
					}
				}
			}
			return copy;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public class GameObject : Object
	{
		/// <summary>Every object of the open scenes, in the order made (stand-in).</summary>
		public static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		private bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			all.Add(this);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public bool active
		{
			get { return activeSelf; }
			set
			{
				bool was = activeInHierarchy;
				activeSelf = value;
				if (was != activeInHierarchy)
				{
					Notify(value);
				}
			}
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// Unity calls Awake and OnEnable inside AddComponent on an active object; here they
			// wait for the next Engine.Frame.
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		public static GameObject Find(string name)
		{
			return all.Find(g => g.name == name && g.activeInHierarchy);
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, new object[0]);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, new object[] { value });
		}

		/// <summary>
		/// Calls the method on every component that has one taking these arguments; a string is turned
		/// into the parameter's type, as the Android side's UnitySendMessage and a tap need.
		/// </summary>
		public void SendMessage(string methodName, object[] args)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = Engine.FindMethod(c.GetType(), methodName, args.Length);
				if (m != null)
				{
					ParameterInfo[] ps = m.GetParameters();
					object[] values = new object[ps.Length];
					for (int i = 0; i < ps.Length; i++)
					{
						values[i] = i < args.Length ? Convert(args[i], ps[i].ParameterType) : ps[i].DefaultValue;
					}
					received = true;
					Engine.Invoke(m, c, values);
				}
			}
			if (!received)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		private static object Convert(object arg, Type type)
		{
			string s = arg as string;
			if (s == null || type == typeof(string))
			{
				return arg;
			}
			if (type.IsEnum)
			{
				return Enum.Parse(type, s);
			}
			if (type == typeof(Vector3))
			{
				string[] xyz = s.Split(',');
				return new Vector3(float.Parse(xyz[0]), float.Parse(xyz[1]), float.Parse(xyz[2]));
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				GameObject go = Find(s);
				return type == typeof(GameObject) ? go : go.GetComponent(type);
			}
			return System.Convert.ChangeType(s, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		internal void Notify(bool enable)
		{
			foreach (Component c in components)
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awoken && b.enabled && b.onEnabled != enable)
				{
					b.onEnabled = enable;
					Engine.Call(b, enable ? "OnEnable" : "OnDisable");
				}
			}
			foreach (Transform child in transform.children.ToArray())
			{
				if (child.gameObject.activeSelf)
				{
					child.gameObject.Notify(enable);
				}
			}
		}

		internal void MarkDestroyed()
		{
			destroyed = true;
			all.Remove(this);
			components.ForEach(c => c.destroyed = true);
			transform.children.ForEach(t => t.gameObject.MarkDestroyed());
		}

		internal GameObject Copy(Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(name);
			copy.activeSelf = activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			map[this] = copy;
			map[transform] = copy.transform;
			foreach (Component c in components.GetRange(1, components.Count - 1))
			{
				Component clone = c.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
				map[c] = clone;
			}
			transform.children.ForEach(t => t.gameObject.Copy(copy.transform, map));
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		internal Component Clone()
		{
			Component clone = (Component)MemberwiseClone();
			MonoBehaviour b = clone as MonoBehaviour;
			if (b != null)
			{
				b.awoken = b.started = b.onEnabled = false;
				b.coroutines = new List<IEnumerator>();
			}
			return clone;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal bool onEnabled;
		internal List<IEnumerator> coroutines = new List<IEnumerator>();

		public void StartCoroutine(IEnumerator routine)
		{
			// Unlike Unity, the yielded value is ignored, so WaitForSeconds or a nested coroutine
			// just waits one frame, and no Coroutine handle is returned.
			if (routine.MoveNext())
			{
				coroutines.Add(routine);
			}
		}
	}

	public class WaitForEndOfFrame
	{
	}

	/// <summary>Stand-in: the frame loop that the engine runs and the host drives.</summary>
	public static class Engine
	{
		/// <summary>
		/// One frame: Awake (then OnEnable) for every active behaviour not yet awake, Start for those
		/// not yet started, then Update and one step of each coroutine.
		/// </summary>
		public static void Frame(float deltaTime, params KeyCode[] keys)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.keys = keys;
			foreach (MonoBehaviour b in Active())
			{
				if (!b.awoken && b.gameObject.activeInHierarchy)
				{
					b.awoken = true;
					Call(b, "Awake");
					if (b.enabled && b.gameObject.activeInHierarchy)
					{
						b.onEnabled = true;
						Call(b, "OnEnable");
					}
				}
			}
			foreach (MonoBehaviour b in Active())
			{
				if (b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in Active())
			{
				if (b.started && b.enabled && b.gameObject.activeInHierarchy)
				{
					Call(b, "Update");
					// Coroutines step only while their behaviour is enabled and its object is
					// active, and they resume when both hold again. Unity keeps them running on a
					// disabled behaviour and ends them when the object is deactivated.
					b.coroutines.RemoveAll(c => !c.MoveNext());
				}
			}
			Input.keys = new KeyCode[0];
		}

		/// <summary>A new scene: every object not kept by DontDestroyOnLoad goes.</summary>
		public static void ClearScene()
		{
			foreach (GameObject go in GameObject.all.ToArray())
			{
				if (!go.persistent && go.transform.parent == null && !go.destroyed)
				{
					Object.Destroy(go);
				}
			}
		}

		private static List<MonoBehaviour> Active()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in GameObject.all.ToArray())
			{
				if (go.activeInHierarchy)
				{
					list.AddRange(go.components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c));
				}
			}
			return list;
		}

		internal static void Call(MonoBehaviour b, string method)
		{
			MethodInfo m = FindMethod(b.GetType(), method, 0);
			if (m != null)
			{
				Invoke(m, b, null);
			}
		}

		/// <summary>The method of the most derived class that declares it, private ones too, that takes that many arguments.</summary>
		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				MethodInfo m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), f => f.Name == name && argCount <= f.GetParameters().Length && argCount >= Array.FindAll(f.GetParameters(), p => !p.IsOptional).Length);
				if (m != null)
				{
					return m;
				}
			}
			return null;
		}

		/// <summary>As in the engine, an exception is logged and the frame goes on.</summary>
		internal static void Invoke(MethodInfo m, object target, object[] args)
		{
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.ToString());
			}
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Unity's parent setter keeps the world position; this one keeps localPosition,
				// rotation and scale, so the world pose changes.
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Vector3 position
		{
			// Parent scale is left out here, unlike Unity, whose world position includes every
			// parent's scale.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Vector3 right
		{
			get { return rotation * new Vector3(1f, 0f, 0f); }
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero
		{
			get { return new Vector3(0f, 0f, 0f); }
		}

		public static Vector3 up
		{
			get { return new Vector3(0f, 1f, 0f); }
		}

		public static Vector3 forward
		{
			get { return new Vector3(0f, 0f, 1f); }
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public Vector3 normalized
		{
			get { return magnitude > 1E-05f ? this / magnitude : zero; }
		}

		public void Normalize()
		{
			this = normalized;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Mathf.Clamp01(t);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator -(Vector3 a)
		{
			return new Vector3(-a.x, -a.y, -a.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator /(Vector3 a, float d)
		{
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		public override string ToString()
		{
			return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion
	{
		private N.Quaternion q;

		public static Quaternion identity
		{
			get { return new Quaternion { q = N.Quaternion.Identity }; }
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			const float rad = (float)Math.PI / 180f;
			return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad) };
		}

		public static Quaternion Inverse(Quaternion r)
		{
			return new Quaternion { q = N.Quaternion.Inverse(r.q) };
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion { q = N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp01(t)) };
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion { q = a.q * b.q };
		}

		public static Vector3 operator *(Quaternion r, Vector3 v)
		{
			N.Vector3 n = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), r.q);
			return new Vector3(n.X, n.Y, n.Z);
		}
	}

	public static class Mathf
	{
		public static float Max(float a, float b)
		{
			return Math.Max(a, b);
		}

		public static float Min(float a, float b)
		{
			return Math.Min(a, b);
		}

		public static int Clamp(int value, int min, int max)
		{
			// Math.Clamp throws ArgumentException when min exceeds max; Unity's Mathf.Clamp does
			// not throw.
			return Math.Clamp(value, min, max);
		}

		public static float Clamp01(float value)
		{
			return Math.Clamp(value, 0f, 1f);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}

		public static float Sqrt(float f)
		{
			return (float)Math.Sqrt(f);
		}

		public static int CeilToInt(float f)
		{
			return (int)Math.Ceiling(f);
		}

		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720, whereas Unity reports the real screen or window size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		internal static KeyCode[] keys = new KeyCode[0];

		public static bool GetKeyDown(KeyCode key)
		{
			return Array.IndexOf(keys, key) >= 0;
		}
	}

	public enum RuntimePlatform
	{
		OSXPlayer,
		WindowsPlayer,
		LinuxPlayer,
		Android
	}

	public static class Application
	{
		public static RuntimePlatform platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
		/// <summary>
		/// Unity's path includes the company and product names; this stub uses one fixed folder
		/// under the local application data.
		/// </summary>
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
		/// <summary>Stand-in: set by Quit; the host ends the program after the frame.</summary>
		public static bool quitRequested;

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			quitRequested = true;
		}
	}

	/// <summary>Kept in a file under persistentDataPath, written on each change.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> prefs;
		private static string loadedFrom;

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		private static Dictionary<string, string> Prefs
		{
			get
			{
				if (loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					prefs = new Dictionary<string, string>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath))
						{
							string[] kv = line.Split('\t', 2);
							prefs[kv[0]] = kv[1];
						}
					}
				}
				return prefs;
			}
		}

		public static bool HasKey(string key)
		{
			return Prefs.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return HasKey(key) ? int.Parse(Prefs[key]) : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return HasKey(key) ? Prefs[key] : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Prefs)
			{
				lines.Add(kv.Key + "\t" + kv.Value);
			}
			File.WriteAllLines(FilePath, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>Reads Resources/name.txt beside the program.</summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			// Only a .txt file, loaded as a TextAsset, is found here; Unity loads any asset type
			// kept in a Resources folder of the build.
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class AudioSource : Behaviour
	{
		private bool playing;

		public bool isPlaying
		{
			get { return playing && enabled; }
		}

		public void Play()
		{
			// No sound plays, and isPlaying stays true until Stop, whereas Unity clears it when a
			// non-looping clip ends.
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}
	}

	public enum WrapMode
	{
		Once,
		Loop,
		ClampForever
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public bool enabled;
		public float weight;
		public int layer;
		public float normalizedTime;
	}

	/// <summary>Legacy animation: enabled states advance each frame; a Once clip stops at its end.</summary>
	public class Animation : MonoBehaviour, IEnumerable
	{
		private readonly List<AnimationState> states = new List<AnimationState>();

		public IEnumerator GetEnumerator()
		{
			return states.GetEnumerator();
		}

		public AnimationState this[string name]
		{
			get { return states.Find(s => s.name == name); }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states.Add(new AnimationState { name = newName, clip = clip });
		}

		public bool IsPlaying(string name)
		{
			return this[name] != null && this[name].enabled;
		}

		/// <summary>Plays the clip and stops the others of its layer.</summary>
		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null)
			{
				return false;
			}
			states.FindAll(s => s.layer == state.layer).ForEach(s => s.enabled = false);
			state.enabled = true;
			state.weight = 1f;
			state.normalizedTime = 0f;
			return true;
		}

		public void CrossFade(string name, float fadeLength)
		{
			// Switches at once with no blend, ignoring fadeLength; Unity fades the weights over
			// fadeLength seconds.
			Play(name);
		}

		public void Stop(string name)
		{
			this[name].enabled = false;
			this[name].normalizedTime = 0f;
		}

		private void Update()
		{
			foreach (AnimationState s in states.FindAll(s => s.enabled))
			{
				s.normalizedTime += Time.deltaTime / s.clip.length;
				if (s.normalizedTime >= 1f && s.clip.wrapMode != WrapMode.ClampForever)
				{
					s.normalizedTime = s.clip.wrapMode == WrapMode.Loop ? s.normalizedTime % 1f : 0f;
					s.enabled = s.clip.wrapMode == WrapMode.Loop;
				}
				else if (s.normalizedTime > 1f)
				{
					s.normalizedTime = 1f;
				}
			}
		}
	}

	public class HideInInspector : Attribute
	{
	}
}

namespace UnityEngine.Serialization
{
	public class FormerlySerializedAs : Attribute
	{
		public FormerlySerializedAs(string oldName)
		{
		}
	}
}
