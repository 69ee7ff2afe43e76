// Stand-in for UnityEngine's object model: Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour, and the plain components the game's scripts hold (Camera, Animator, AudioSource,
// MeshRenderer, BoxCollider). Renderer and sound are not rebuilt: they keep their state only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			if (!a && !b)
				return true;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Only a GameObject can be cloned in this stub, and any other Object throws
		/// InvalidCastException, while Unity clones any Object and returns the clone.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = Copy(source, null, map);
			foreach (object o in map.Values)
				if (o is Component c)
					Repoint(c, map);
			Engine.Awaken(copy);
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = (GameObject)Instantiate(original);
			// The rotation is ignored here, whereas Unity sets it on the clone.
			copy.transform.position = position;
			return copy;
		}

		/// <summary>
		/// Anything but a GameObject is ignored in this stub, while Unity also destroys components
		/// and assets.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
				Engine.Destroy(go);
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name, null);
			go.tag = source.tag;
			go.activeSelf = source.activeSelf;
			map[source] = go;
			foreach (Component c in source.components)
			{
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = go;
				if (copy is Transform t)
				{
					go.transform = t;
					t.children = new List<Transform>();
					t.parentT = null;
					t.parent = parent;
				}
				if (copy is MonoBehaviour mb)
				{
					mb.awoken = false;
					mb.started = false;
					mb.routines = new List<Routine>();
				}
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>References inside the copied hierarchy point at the copy, as Instantiate does.</summary>
		static void Repoint(Component c, Dictionary<object, object> map)
		{
			// Only single Object fields and Object arrays are repointed. A List of objects keeps
			// pointing into the original and is shared with it, unlike Unity, which remaps
			// references in serialized lists too.
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					if (value is Object && map.TryGetValue(value, out object mapped))
						f.SetValue(c, mapped);
					else if (value is Object[] array)
					{
						Object[] copy = (Object[])array.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy[i] is Object o && map.TryGetValue(o, out object m))
								copy[i] = (Object)m;
						f.SetValue(c, copy);
					}
				}
			}
		}
	}

	public sealed class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool prefab;

		public GameObject(string name)
			: this(name, null)
		{
			transform = AddComponent<Transform>();
		}

		internal GameObject(string name, object unused)
		{
			this.name = name;
			Engine.objects.Add(this);
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !prefab && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// No OnEnable or OnDisable is called when the active state changes here, unlike Unity.
			if (activeSelf == value)
				return;
			activeSelf = value;
			if (value)
				Engine.Awaken(this);
			else
				foreach (GameObject go in Tree())
					foreach (Component c in go.components)
						if (c is MonoBehaviour mb)
							mb.routines.Clear();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour)
				Engine.Awaken(this);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			foreach (GameObject go in Tree())
				if (go.activeInHierarchy && go.GetComponent<T>() is T found)
					return found;
			return default(T);
		}

		/// <summary>Calls the method on every script of this object; with no script that has it, an error is printed.</summary>
		public void SendMessage(string method, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && Engine.Call(mb, method, value))
					received = true;
			if (!received)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject go in child.gameObject.Tree())
					yield return go;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.objects)
				if (go.tag == tag && go.activeInHierarchy)
					found.Add(go);
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public void SendMessage(string method, object value = null)
		{
			gameObject.SendMessage(method, value);
		}
	}

	/// <summary>Positions are kept in world space; moving a parent does not carry its children.</summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentT; }
			set
			{
				if (parentT != null)
					parentT.children.Remove(this);
				parentT = value;
				if (value != null)
					value.children.Add(this);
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
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting it only changes the flag, while Unity also calls OnEnable or OnDisable.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal List<Routine> routines = new List<Routine>();

		public void Invoke(string methodName, float time)
		{
			Engine.Invoke(this, methodName, time);
		}

		/// <summary>
		/// Returns nothing here, while Unity returns a Coroutine that StopCoroutine can take.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Start(this, routine);
		}

		public void StopAllCoroutines()
		{
			routines.Clear();
		}

		public void StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.Method(GetType(), methodName);
			Engine.Start(this, (IEnumerator)m.Invoke(this, null));
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject[] cameras = GameObject.FindGameObjectsWithTag("MainCamera");
				// The Camera's enabled state is not checked, and if the first tagged object has no
				// Camera the result is null. Unity returns the first enabled Camera tagged
				// MainCamera.
				return cameras.Length > 0 ? cameras[0].GetComponent<Camera>() : null;
			}
		}
	}

	public class Animator : Behaviour
	{
		public string state;

		public void Play(string stateName)
		{
			// Only records the state name. Nothing animates and no animation events fire, unlike
			// Unity.
			state = stateName;
		}
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1;
		public bool isPlaying;

		public void Play()
		{
			// isPlaying stays true until Stop, because no clip plays to its end here, unlike
			// Unity.
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class MeshRenderer : Behaviour
	{
	}

	public class BoxCollider : Behaviour
	{
	}
}
