// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform) and coroutines. Plain objects; EngineHost runs the lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Plain objects stand in for Unity's object model. A GameObject keeps its components in a list
	/// that starts with its own Transform. Scene roots, cloning, destruction, activity changes,
	/// reparenting, message calls and coroutines are handed to EngineHost.
	/// </summary>
	public class Object
	{
		public string name { get; set; }

		public static void Destroy(Object obj)
		{
			EngineHost.Destroy(obj);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)EngineHost.Clone(original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = EngineHost.Clone(original);
			Transform t = copy is GameObject go ? go.transform : ((Component)copy).transform;
			t.localPosition = position;
			t.localRotation = rotation;
			return copy;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return EngineHost.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.m_components).OfType<T>().ToArray();
		}

		public override string ToString()
		{
			// Gives the bare name, where Unity also adds the type in parentheses.
			return name;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_bActive = true;
		internal bool m_bDestroyed;

		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool bInScene)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			if (bInScene)
			{
				EngineHost.AddRoot(this);
			}
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			m_components.Add(c);
		}

		public bool activeSelf => m_bActive;
		public bool activeInHierarchy => m_bActive && !m_bDestroyed && (transform.parent == null ? EngineHost.IsRoot(this) : transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool bActive)
		{
			if (m_bActive == bActive)
			{
				return;
			}
			bool bWas = activeInHierarchy;
			m_bActive = bActive;
			EngineHost.ActivityChanged(this, bWas);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			EngineHost.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return m_components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return m_components.OfType<T>().ToArray();
		}

		// As in Unity, the object itself and its active children are searched depth first.
		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> list = new List<T>();
			Collect(this, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> list)
		{
			list.AddRange(go.m_components.OfType<T>());
			foreach (Transform child in go.transform.m_children.ToList())
			{
				if (child.gameObject.m_bActive)
				{
					Collect(child.gameObject, list);
				}
			}
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour mb in m_components.OfType<MonoBehaviour>().ToList())
			{
				EngineHost.Call(mb, methodName, value);
			}
		}

		public static GameObject Find(string name)
		{
			// Matches the whole name only, where Unity also accepts a path with slashes.
			return EngineHost.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return EngineHost.AllObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal bool m_bAwoken;
		internal bool m_bStarted;

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

		internal Component CloneRaw()
		{
			Component c = (Component)MemberwiseClone();
			c.m_bAwoken = false;
			c.m_bStarted = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineHost.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			var m = EngineHost.FindMethod(GetType(), methodName, 0);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name);
				return null;
			}
			return EngineHost.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			EngineHost.StopCoroutines(this, methodName);
		}
	}

	public class Transform : Component
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>
		/// Adds up the parents' positions only, where Unity also applies their rotation and scale.
		/// </summary>
		public Vector3 position => m_parent == null ? localPosition : m_parent.position + localPosition;

		public Transform parent => m_parent;

		public void SetParent(Transform newParent)
		{
			EngineHost.Reparent(gameObject, newParent);
		}

		public void Translate(Vector3 translation)
		{
			localPosition += translation;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour m_owner;
		internal string m_strMethod;
		internal IEnumerator m_routine;
		internal object m_wait;
		internal float m_fResumeTime;
		internal int m_nYieldFrame;
		internal bool m_bDone;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float m_fSeconds;

		public WaitForSeconds(float seconds)
		{
			m_fSeconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}

	public sealed class WaitForFixedUpdate
	{
	}
}
