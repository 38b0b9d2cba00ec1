// Plain stand-in for the Unity engine (UnityEngine), which is not on this machine and is not rebuilt:
// the objects, components and services the game's scripts call, and the engine's part of running them
// (scenes, the frame loop, input, the record of what IMGUI draws) in the class Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
		internal bool destroyed;

		/// <summary> False for null and for a destroyed object, as in Unity. </summary>
		public static implicit operator bool(Object o) => o is not null && !o.destroyed;

		public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate((GameObject)original, position, rotation);
		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		public static void DontDestroyOnLoad(Object target) => Engine.kept.Add(Engine.Root(target as GameObject ?? ((Component)target).gameObject));
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, inScene = true;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value)
		{
			active = value;
			Engine.Sync(this);
		}
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			Attach(c);
			Engine.Sync(this);
			return c;
		}
		public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		internal Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		bool enabledSelf = true;
		internal bool on, started;
		internal List<IEnumerator> coroutines = new List<IEnumerator>();
		public bool enabled
		{
			get => enabledSelf;
			set
			{
				enabledSelf = value;
				if (gameObject != null)
					Engine.Sync(gameObject);
			}
		}
	}

	public class Coroutine { }

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(string methodName)
		{
			var routine = (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null);
			// Only the first step runs at once. Each later step runs once a frame after OnGUI,
			// whatever the routine yields, unlike Unity, which waits according to the yielded
			// instruction such as WaitForSeconds.
			if (routine.MoveNext())
				coroutines.Add(routine);
			return new Coroutine();
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary> Setting the parent keeps the world position and rotation. </summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}
		public Vector3 position
		{
			// Parent scale is ignored here: the world position is the parent's position plus the
			// parent's rotation times localPosition. Unity also applies the parent's scale.
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
		}
		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}
		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler(value);
		}
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
		public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public LightShadows shadows;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class Texture2D : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public bool mute, loop;
		public float minDistance, volume = 1f, spatialBlend;
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play and Stop only set isPlaying and log. isPlaying stays true after a clip's length has
		/// passed, unlike Unity, where it turns false when a non-looping clip ends.
		/// </summary>
		public void Play() => Sound(true);
		public void Stop() => Sound(false);

		void Sound(bool play)
		{
			isPlaying = play;
			Debug.Log("Sound: " + (play ? "play " : "stop ") + clip?.name);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		internal static float time;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed size, unlike Unity, which reports the real window size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	public enum KeyCode { None, Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position, deltaPosition;
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
		public static int touchCount => Engine.touches.Count;
		public static Touch GetTouch(int index) => Engine.touches[index];
	}

	public struct RaycastHit
	{
		public float distance;
	}

	public static class Physics
	{
		/// <summary> The only collider is flat ground at y = 0. </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			if (origin.y < 0f || d.y >= 0f)
				return false;
			hitInfo.distance = origin.y / -d.y;
			return true;
		}
	}

	public static class QualitySettings
	{
		static int level = 2;
		/// <summary>
		/// The second argument is ignored, whereas in Unity it decides whether costly changes such
		/// as anti-aliasing are applied.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
		public static int GetQualityLevel() => level;
	}

	public enum SystemLanguage { Belarusian, English, French, German, Indonesian, Italian, Japanese, Russian, Ukrainian, Unknown }

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		static readonly Dictionary<string, SystemLanguage> languages = new Dictionary<string, SystemLanguage>
		{
			["be"] = SystemLanguage.Belarusian, ["en"] = SystemLanguage.English, ["fr"] = SystemLanguage.French,
			["de"] = SystemLanguage.German, ["id"] = SystemLanguage.Indonesian, ["it"] = SystemLanguage.Italian,
			["ja"] = SystemLanguage.Japanese, ["ru"] = SystemLanguage.Russian, ["uk"] = SystemLanguage.Ukrainian,
		};
		/// <summary> The machine's UI language (LANG=ru_RU.UTF-8 reads Russian). </summary>
		public static SystemLanguage systemLanguage => languages.TryGetValue(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, out var l) ? l : SystemLanguage.Unknown;
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static void LoadLevel(string name) => LoadLevelAsync(name);
		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.levelToLoad = name;
			return Engine.loading = new AsyncOperation();
		}
		public static void Quit() => Engine.quit = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Log(message?.ToString());
		/// <summary>
		/// Logged the same way as Log, unlike Unity, which marks the line as an error.
		/// </summary>
		public static void LogError(object message) => Engine.Log(message?.ToString());
	}

	public class GUIStyle
	{
		public string name = string.Empty;
		public int fontSize;
	}

	public static class GUI
	{
		public static void Box(Rect position, string text, GUIStyle style) => Engine.Draw("Box", position, text, style);
		/// <summary>
		/// OnGUI runs once a frame here, so a click is tested in that single pass and taken by the
		/// first button drawn that contains the point. Unity calls OnGUI for each event, and a
		/// button fires on mouse release.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Engine.Draw("Button", position, text, style);
			if (Engine.click is Vector2 p && position.Contains(p))
			{
				Engine.click = null;
				return true;
			}
			return false;
		}
	}

	/// <summary> The engine's part: scenes, the frame loop, input, the GUI record and the log. </summary>
	public static class Engine
	{
		public record Item(string Kind, string Text, string Style, Rect Rect);

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static List<Item> drawing = new List<Item>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly List<Touch> touches = new List<Touch>();
		internal static Vector2? click;
		internal static string levelToLoad;
		internal static AsyncOperation loading;
		internal static bool quit;

		/// <summary> Length of one frame in seconds, before Time.timeScale. </summary>
		public const float FrameTime = 0.02f;
		/// <summary> Every log line (Debug.Log, the stand-ins' logs, exceptions in scripts). </summary>
		public static Action<string> Output = Console.WriteLine;
		/// <summary> Called with the scene's name just before a level load replaces the scene. </summary>
		public static Action<string> Loading = name => { };
		/// <summary> What the last whole frame drew. </summary>
		public static IReadOnlyList<Item> Drawn { get; private set; } = new List<Item>();
		public static bool QuitRequested => quit;

		public static void RegisterScene(string name, Action build) => scenes[name] = build;
		public static void Press(KeyCode key) => keys.Add(key);
		public static void AddTouch(Touch touch) => touches.Add(touch);
		/// <summary> A click at a point in GUI coordinates, for the next frame. </summary>
		public static void Click(Vector2 point) => click = point;

		internal static void Log(string line) => Output(line);
		internal static void Draw(string kind, Rect rect, string text, GUIStyle style) => drawing.Add(new Item(kind, text ?? string.Empty, style?.name ?? string.Empty, rect));
		internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.destroyed).ToList();
		internal static GameObject Root(GameObject g) => g.transform.parent == null ? g : Root(g.transform.parent.gameObject);

		/// <summary> Ends every object, kept ones too, and clears the engine's state: a new start. </summary>
		public static void Reset()
		{
			foreach (var g in objects.ToList())
				DestroyNow(g);
			objects.Clear();
			kept.Clear();
			doomed.Clear();
			keys.Clear();
			touches.Clear();
			click = null;
			levelToLoad = null;
			quit = false;
			Time.timeScale = 1f;
			Time.time = 0f;
			Drawn = new List<Item>();
		}

		/// <summary> Destroys what is not kept by DontDestroyOnLoad and builds the scene registered under the name. </summary>
		public static void LoadScene(string name)
		{
			foreach (var g in objects.ToList())
				if (!kept.Contains(Root(g)))
					DestroyNow(g);
			Application.loadedLevelName = name;
			scenes[name]();
		}

		/// <summary> Takes an object and its children out of the scene, as a prefab to instantiate. </summary>
		public static GameObject Prefab(GameObject g)
		{
			objects.Remove(g);
			g.inScene = false;
			Sync(g);
			foreach (var child in g.transform.children)
				Prefab(child.gameObject);
			return g;
		}

		/// <summary> Calls OnEnable or OnDisable on the behaviours of the object and its children whose state changed. </summary>
		internal static void Sync(GameObject g)
		{
			foreach (var b in g.components.OfType<Behaviour>().ToList())
			{
				bool on = g.inScene && !g.destroyed && !b.destroyed && b.enabled && g.activeInHierarchy;
				if (on == b.on)
					continue;
				b.on = on;
				Call(b, on ? "OnEnable" : "OnDisable");
			}
			foreach (var child in g.transform.children.ToList())
				Sync(child.gameObject);
		}

		internal static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out var m))
			{
				for (var t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[(type, name)] = m;
			}
			return m;
		}

		static void Call(Behaviour b, string name)
		{
			try
			{
				Method(b.GetType(), name)?.Invoke(b, null);
			}
			catch (TargetInvocationException e)
			{
				Log("Exception in " + b.GetType().Name + "." + name + ": " + e.InnerException);
			}
		}

		static List<Behaviour> Running() => SceneObjects().SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.on).ToList();

		/// <summary> One frame: Start, Update, LateUpdate, OnGUI, coroutines, then destruction and a level load. </summary>
		public static void Frame()
		{
			// A fixed frame length scaled by timeScale, unlike Unity's measured frame time.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var b in Running().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (var step in new[] { "Update", "LateUpdate", "OnGUI" })
			{
				if (step == "OnGUI")
					drawing = new List<Item>();
				foreach (var b in Running())
					if (b.on && b.started)
						Call(b, step);
			}
			Drawn = drawing;
			foreach (var b in Running())
				foreach (var routine in b.coroutines.ToList())
					if (!routine.MoveNext())
						b.coroutines.Remove(routine);
			keys.Clear();
			touches.Clear();
			click = null;
			foreach (var (obj, at) in doomed.ToList())
				if (at <= Time.time)
				{
					doomed.Remove((obj, at));
					DestroyNow(obj);
				}
			if (levelToLoad != null)
			{
				string name = levelToLoad;
				levelToLoad = null;
				Loading(name);
				LoadScene(name);
				loading.isDone = true;
			}
		}

		internal static void Destroy(Object obj, float t) => doomed.Add((obj, Time.time + t));

		static void DestroyNow(Object obj)
		{
			// Destroying a Transform here destroys its whole object, whereas Unity refuses to
			// destroy a Transform.
			if (obj is Component c && !(c is Transform))
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				if (c is Behaviour b && b.on)
				{
					b.on = false;
					Call(b, "OnDisable");
				}
				return;
			}
			var g = obj as GameObject ?? ((Component)obj).gameObject;
			if (g.destroyed)
				return;
			g.destroyed = true;
			Sync(g);
			foreach (var child in g.transform.children.ToList())
				DestroyNow(child.gameObject);
			foreach (var component in g.components)
				component.destroyed = true;
			g.transform.parent = null;
			objects.Remove(g);
		}

		/// <summary> Copies the object with its children and components; references inside the copy point into the copy. </summary>
		internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			var copy = Copy(original, null, map);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var c in map.Values.OfType<Component>())
				for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object o && map.TryGetValue(o, out var inCopy))
							f.SetValue(c, inCopy);
			Sync(copy);
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(original.name) { tag = original.tag, active = original.active };
			g.transform.parent = parent;
			map[original] = g;
			map[original.transform] = g.transform;
			g.transform.localPosition = original.transform.localPosition;
			g.transform.localRotation = original.transform.localRotation;
			g.transform.localScale = original.transform.localScale;
			foreach (var c in original.components.Where(c => !(c is Transform)))
			{
				var cc = c.Copy();
				if (cc is Behaviour b)
				{
					b.on = b.started = false;
					b.coroutines = new List<IEnumerator>();
				}
				g.Attach(cc);
				map[c] = cc;
			}
			foreach (var child in original.transform.children)
				Copy(child.gameObject, g.transform, map);
			return g;
		}
	}
}
