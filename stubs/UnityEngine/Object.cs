// Stand-in for the Unity engine (UnityEngine): objects, components and the frame step, only what
// the game's scripts call. It is not Unity; the host (example/) plays the engine's part with it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";

		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null);
		}

		/// <summary>
		/// A deep copy of a GameObject, with its components and children, in the loaded scene.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)(Object)((GameObject)(Object)original).Copy();
		}

		/// <summary>
		/// Called on textures only; they hold nothing outside managed memory here, so nothing is released.
		/// </summary>
		public static void Destroy(Object obj) { }

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}
	}

	public class GameObject : Object
	{
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Self first, then the children depth first; inactive objects are left out.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found)
		{
			if (!activeInHierarchy)
				return;
			found.AddRange(components.OfType<T>());
			foreach (Transform child in transform)
				child.gameObject.Collect(found);
		}

		/// <summary>
		/// The first active object of the loaded scene with that name.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(obj => obj.name == name && obj.activeInHierarchy);
		}

		internal GameObject Copy()
		{
			GameObject copy = new GameObject(name);
			copy.active = active;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in components.Where(c => !(c is Transform)))
			{
				Component clone = component.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in transform)
				child.gameObject.Copy().transform.SetParent(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>
		/// Runs the coroutine through at once, nested ones too: the whole scheduler.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			while (routine.MoveNext())
				if (routine.Current is IEnumerator nested)
					StartCoroutine(nested);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } }

		public void SetParent(Transform newParent)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add(this);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return children.GetEnumerator();
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = point - position;
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}
	}

	/// <summary>
	/// Stand-in only, for the host: the loaded scene's objects and the frame step.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();

		/// <summary>
		/// Awake once for each new component, all before any Start, then Start once, Update and
		/// LateUpdate, on active objects; then the one-frame input flags clear.
		/// </summary>
		public static void Frame()
		{
			Each("Awake", b => !b.awoken, b => b.awoken = true);
			Each("Start", b => b.enabled && !b.started, b => b.started = true);
			Each("Update", b => b.enabled, b => { });
			Each("LateUpdate", b => b.enabled, b => { });
			Input.mouseUp = false;
			Input.keyDown = KeyCode.None;
		}

		static void Each(string method, Func<MonoBehaviour, bool> due, Action<MonoBehaviour> mark)
		{
			foreach (MonoBehaviour behaviour in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
			{
				if (!behaviour.gameObject.activeInHierarchy || !due(behaviour))
					continue;
				mark(behaviour);
				MethodInfo call = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				try
				{
					if (call != null)
						call.Invoke(behaviour, null);
				}
				catch (TargetInvocationException e)
				{
					// As the engine does, a script's exception is logged and the frame goes on.
					Debug.LogError(e.InnerException);
				}
			}
		}
	}
}
