// Stand-in for the Unity engine (UnityEngine), which is not here and is not rebuilt: no renderer,
// no real time. Objects, components and their messages (Awake, OnEnable, Start, Update), Invoke,
// coroutines and PlayerPrefs work as the scripts expect, on a simulated clock that the host
// advances with Engine.Advance. Only the members that the project's files call are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class SerializeField : Attribute
	{
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		// The bool test of a Unity object: false for null and for an object dropped with its scene.
		public static implicit operator bool (Object obj)
		{
			return obj != null && !obj.destroyed;
		}

		public static void DontDestroyOnLoad (Object target)
		{
			((GameObject)target).keepOnLoad = true;
		}
	}

	public class GameObject : Object
	{
		public Transform transform;
		internal bool keepOnLoad;
		internal List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name = "New Game Object", params Type[] components)
		{
			this.name = name;
			transform = Array.IndexOf (components, typeof(RectTransform)) >= 0 ? new RectTransform () : new Transform ();
			transform.gameObject = this;
			this.components.Add (transform);
			Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		// A component added to an inactive object comes alive when the object is first activated.
		public void SetActive (bool value)
		{
			active = value;
			if (value)
			{
				foreach (Component component in components.ToArray ())
					Engine.Wake (component);
			}
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			if (active)
				Engine.Wake (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			foreach (Component component in components)
			{
				if (component is T found)
					return found;
			}
			return default(T);
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.Find (obj => obj.name == name && obj.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	// Positions ignore the parent's rotation and scale: a child sits at its parent's position plus
	// its local position. Rotations are kept as Euler angles.
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		Transform parentTransform;

		// Like Unity, a new parent keeps the object where it stands in the world.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				parentTransform = value;
				position = worldPosition;
			}
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Quaternion localRotation
		{
			get { return Quaternion.Euler (localEulerAngles.x, localEulerAngles.y, localEulerAngles.z); }
			set { localEulerAngles = value.eulerAngles; }
		}

		public void LookAt (Transform target)
		{
			Vector3 direction = target.position - position;
			double flat = Math.Sqrt (direction.x * direction.x + direction.z * direction.z);
			localEulerAngles = new Vector3 ((float)(-Math.Atan2 (direction.y, flat) * 180 / Math.PI), (float)(Math.Atan2 (direction.x, direction.z) * 180 / Math.PI), 0);
		}
	}

	// A UI object's transform: its anchored position is its local x and y.
	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition
		{
			get { return new Vector2 (localPosition.x, localPosition.y); }
			set { localPosition = new Vector3 (value.x, value.y, localPosition.z); }
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake;
		internal bool started;

		public void Invoke (string methodName, float time)
		{
			Engine.invokes.Add (new Engine.Invocation { target = this, methodName = methodName, due = Engine.now + Engine.Milliseconds (time) });
		}

		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Coroutine coroutine = new Engine.Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add (coroutine);
			Engine.Step (coroutine);
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	// No sound device here: playing a clip does nothing.
	public class AudioSource : Behaviour
	{
		public void Play ()
		{
		}
	}

	public class AsyncOperation
	{
		public float progress;
		public bool allowSceneActivation = true;
		public bool isDone;
		internal string sceneName;
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.Error.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Console.Error.WriteLine (message);
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static bool HasKey (string key)
		{
			return prefs.ContainsKey (key);
		}

		public static int GetInt (string key)
		{
			return prefs.TryGetValue (key, out object value) && value is int number ? number : 0;
		}

		public static void SetInt (string key, int value)
		{
			prefs[key] = value;
		}

		public static string GetString (string key)
		{
			return prefs.TryGetValue (key, out object value) && value is string text ? text : string.Empty;
		}

		public static void SetString (string key, string value)
		{
			prefs[key] = value;
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public static class Time
	{
		public static float time { get { return Engine.now / 1000f; } }
		public static float deltaTime { get { return Engine.frameTime / 1000f; } }
	}

	// The loop that Unity runs, on a simulated clock. Not a Unity class: the host calls it.
	public static class Engine
	{
		public class Invocation
		{
			public MonoBehaviour target;
			public string methodName;
			public long due;
		}

		public class Coroutine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
		}

		// Called with a scene's name when it loads, after the last scene's objects are dropped.
		public static Action<string> SceneBuilder;
		public static string ActiveScene = string.Empty;

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Invocation> invokes = new List<Invocation> ();
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		internal static List<AsyncOperation> loads = new List<AsyncOperation> ();
		internal static long now;
		internal static long frameTime;
		static string sceneToLoad;
		static bool inFrame;
		const long FrameLength = 50;

		internal static long Milliseconds (float seconds)
		{
			return (long)Math.Round (seconds * 1000);
		}

		// Runs frames of 50ms until the given time has passed. Each frame: Start for components new
		// to it, Update, the Invokes that are due, the coroutines that may go on, the scene loads.
		public static void Advance (float seconds)
		{
			long end = now + Milliseconds (seconds);
			inFrame = true;
			do
			{
				foreach (MonoBehaviour behaviour in Live ())
				{
					if (!behaviour.started)
					{
						behaviour.started = true;
						Send (behaviour, "Start");
					}
				}
				frameTime = Math.Min (FrameLength, end - now);
				now += frameTime;
				foreach (MonoBehaviour behaviour in Live ())
				{
					if (behaviour.enabled)
						Send (behaviour, "Update");
				}
				List<Invocation> due = invokes.FindAll (invocation => invocation.due <= now);
				due.Sort ((a, b) => a.due.CompareTo (b.due));
				foreach (Invocation invocation in due)
				{
					invokes.Remove (invocation);
					if (invocation.target)
						Send (invocation.target, invocation.methodName);
				}
				foreach (Coroutine coroutine in coroutines.ToArray ())
				{
					if (!(coroutine.routine.Current is AsyncOperation load) || load.isDone)
						Step (coroutine);
				}
				// The progress of a load rises over a few frames and stops at 0.9 until the scene
				// may be activated; then the load is done and the scene is switched.
				foreach (AsyncOperation load in loads.ToArray ())
				{
					if (load.progress >= 0.9f && load.allowSceneActivation)
					{
						load.progress = 1;
						load.isDone = true;
						loads.Remove (load);
						sceneToLoad = load.sceneName;
					}
					else
						load.progress = Math.Min (load.progress + 0.25f, 0.9f);
				}
				if (sceneToLoad != null)
					SwitchScene ();
			}
			while (now < end);
			inFrame = false;
		}

		// Outside a frame (the host's own call) the scene loads at once, inside one at its end.
		internal static void LoadScene (string sceneName)
		{
			sceneToLoad = sceneName;
			if (!inFrame)
				SwitchScene ();
		}

		static void SwitchScene ()
		{
			foreach (GameObject obj in objects.ToArray ())
			{
				if (obj.keepOnLoad)
					continue;
				obj.destroyed = true;
				foreach (Component component in obj.components)
					component.destroyed = true;
				objects.Remove (obj);
			}
			ActiveScene = sceneToLoad;
			sceneToLoad = null;
			if (SceneBuilder != null)
				SceneBuilder (ActiveScene);
		}

		internal static void Wake (Component component)
		{
			if (component is MonoBehaviour behaviour && !behaviour.awake)
			{
				behaviour.awake = true;
				Send (behaviour, "Awake");
				Send (behaviour, "OnEnable");
			}
		}

		internal static void Step (Coroutine coroutine)
		{
			if (!coroutine.owner || !coroutine.routine.MoveNext ())
				coroutines.Remove (coroutine);
		}

		static List<MonoBehaviour> Live ()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour> ();
			foreach (GameObject obj in objects.ToArray ())
			{
				if (!obj.activeInHierarchy)
					continue;
				foreach (Component component in obj.components)
				{
					if (component is MonoBehaviour behaviour && behaviour.awake)
						live.Add (behaviour);
				}
			}
			return live;
		}

		// Like Unity, a script's message runs by its name, and an error in it is logged and the
		// loop goes on.
		static void Send (MonoBehaviour target, string methodName)
		{
			MethodInfo method = target.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try
			{
				if (method != null)
					method.Invoke (target, null);
			}
			catch (TargetInvocationException error)
			{
				Debug.LogError (error.InnerException);
			}
		}
	}
}
