// Stand-in for the Unity engine's player runtime: the frame loop behind the UnityEngine
// classes (Awake, Start, FixedUpdate, Update, Invoke, coroutines, end-of-frame Destroy) and the
// few calls a host needs to load a scene, step frames and feed a tap or a key.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool loaded;
		static List<Invocation> invokes = new List<Invocation>();
		static List<GameObject> toDestroy = new List<GameObject>();
		static List<Action> messages = new List<Action>();
		static float fixedTime;
		static int frame;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float time;
		}

		/// <summary>Clears the scene, time, input, messages and the loaded PlayerPrefs, as a new start of the player.</summary>
		public static void Reset()
		{
			objects.Clear();
			invokes.Clear();
			toDestroy.Clear();
			messages.Clear();
			loaded = false;
			fixedTime = 0;
			Time.time = 0;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			Input.touched = false;
			Input.key = null;
			PlayerPrefs.prefs = null;
			Resources.registered.Clear();
			Umeng.Analytics.logEnabled = false;
		}

		/// <summary>The scene is built: Awake runs for every active object, in the order they were made.</summary>
		public static void Load()
		{
			loaded = true;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null)
					Awaken(go);
		}

		/// <summary>Takes an object and its children out of the scene, to be used as a prefab.</summary>
		public static GameObject AsPrefab(GameObject go)
		{
			foreach (GameObject child in go.Tree())
			{
				child.prefab = true;
				objects.Remove(child);
			}
			return go;
		}

		public static void Tap()
		{
			Input.touched = true;
		}

		public static void PressKey(KeyCode key)
		{
			Input.key = key;
		}

		/// <summary>A message of the device side (UnitySendMessage), delivered at the start of the next frame.</summary>
		public static void SendLater(string objectName, string method, string arg)
		{
			messages.Add(() =>
			{
				GameObject go = GameObject.Find(objectName);
				if (go == null)
					Debug.LogError("UnitySendMessage: no object " + objectName);
				else
					go.SendMessage(method, arg);
			});
		}

		/// <summary>Plays one frame of 1/60 s.</summary>
		public static void Step()
		{
			Time.unscaledDeltaTime = FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			frame++;

			Action[] pending = messages.ToArray();
			messages.Clear();
			foreach (Action message in pending)
				Guard(message);

			List<MonoBehaviour> live = Live();
			foreach (MonoBehaviour mb in live)
			{
				if (!mb.started && mb.enabled && mb.gameObject.activeInHierarchy)
				{
					mb.started = true;
					Call(mb, "Start");
				}
			}
			fixedTime += Time.deltaTime;
			while (fixedTime >= 0.02f)
			{
				fixedTime -= 0.02f;
				foreach (MonoBehaviour mb in live)
					if (mb.enabled && mb.gameObject.activeInHierarchy)
						Call(mb, "FixedUpdate");
			}
			foreach (MonoBehaviour mb in live)
				if (mb.enabled && mb.gameObject.activeInHierarchy)
					Call(mb, "Update");

			foreach (Invocation inv in invokes.ToArray())
			{
				if (inv.time > Time.time)
					continue;
				invokes.Remove(inv);
				if (inv.target)
					Call(inv.target, inv.method);
			}

			foreach (MonoBehaviour mb in live)
			{
				foreach (Routine routine in mb.routines.ToArray())
					if (mb.gameObject.activeInHierarchy && routine.frame < frame && routine.resumeAt <= Time.time)
						Resume(mb, routine);
			}

			foreach (GameObject go in toDestroy.ToArray())
				Remove(go);
			toDestroy.Clear();
			Input.touched = false;
			Input.key = null;
		}

		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb)
						live.Add(mb);
			}
			return live;
		}

		internal static void Awaken(GameObject root)
		{
			if (!loaded)
				return;
			foreach (GameObject go in root.Tree())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.components.ToArray())
				{
					if (c is MonoBehaviour mb && !mb.awoken)
					{
						mb.awoken = true;
						Call(mb, "Awake");
					}
				}
			}
		}

		internal static void Invoke(MonoBehaviour target, string method, float delay)
		{
			invokes.Add(new Invocation { target = target, method = method, time = Time.time + delay });
		}

		internal static void Destroy(GameObject go)
		{
			if (!toDestroy.Contains(go))
				toDestroy.Add(go);
		}

		static void Remove(GameObject go)
		{
			foreach (GameObject child in go.Tree())
			{
				child.destroyed = true;
				objects.Remove(child);
				foreach (Component c in child.components)
				{
					c.destroyed = true;
					if (c is MonoBehaviour mb)
						mb.routines.Clear();
				}
			}
			go.transform.parent = null;
		}

		internal static Routine Start(MonoBehaviour mb, IEnumerator body)
		{
			Routine routine = new Routine { body = body };
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb.gameObject.name + "' is inactive!");
				return routine;
			}
			mb.routines.Add(routine);
			Resume(mb, routine);
			return routine;
		}

		static void Resume(MonoBehaviour mb, Routine routine)
		{
			bool more = false;
			Guard(() => more = routine.body.MoveNext());
			if (!more)
			{
				mb.routines.Remove(routine);
				return;
			}
			// A wait counts in scaled time; anything else (null, a finished WWW) resumes next frame.
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.resumeAt = Time.time + (wait != null ? wait.seconds : 0);
			routine.frame = frame;
		}

		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1)
					{
						found = m;
						break;
					}
				}
			}
			methods[(type, name)] = found;
			return found;
		}

		/// <summary>Calls a script's method by name, with one argument when it takes one; false when it has none of that name.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null)
				return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { Convert.ChangeType(arg, ps[0].ParameterType) };
			Guard(() => m.Invoke(mb, args));
			return true;
		}

		/// <summary>A script's exception is printed and the frame goes on, as in the player.</summary>
		static void Guard(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null)
					e = e.InnerException;
				Console.WriteLine(e.GetType().Name + ": " + e.Message);
			}
		}
	}

	class Routine
	{
		public IEnumerator body;
		public float resumeAt;
		public int frame;
	}
}
