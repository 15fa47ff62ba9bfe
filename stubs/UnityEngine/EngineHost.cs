// Stand-in for what the Unity player does around the scripts: the scene's objects, Awake/Start/
// Update, coroutines, SendMessage, Instantiate and Destroy. EngineHost itself is not Unity API; the
// start program (host/) calls Fill, Load, Frame and Quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		const BindingFlags InstanceAll = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static readonly List<GameObject> m_roots = new List<GameObject>();
		static readonly List<Component> m_pendingStart = new List<Component>();
		static readonly List<Coroutine> m_coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<float, Action>> m_later = new List<KeyValuePair<float, Action>>();
		static bool m_bLoaded;
		static int m_nFrame;

		internal static void AddRoot(GameObject go) => m_roots.Add(go);
		internal static bool IsRoot(GameObject go) => m_roots.Contains(go);

		public static IEnumerable<GameObject> AllObjects()
		{
			foreach (GameObject root in m_roots.ToList())
			{
				foreach (GameObject go in Tree(root))
				{
					yield return go;
				}
			}
		}

		public static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.m_children.ToList())
			{
				foreach (GameObject g in Tree(child.gameObject))
				{
					yield return g;
				}
			}
		}

		// The scene gives every public field of a game script a value: a GameObject, a stand-in
		// component or an AudioClip still null becomes a child object (or placeholder) named after
		// the field, as a scene would hold it. Fields of the game's own script types are wired by the
		// host; one left null is reported.
		public static void Fill()
		{
			foreach (Component c in AllObjects().SelectMany(g => g.m_components).ToList())
			{
				if (c.GetType().Assembly == typeof(EngineHost).Assembly)
				{
					continue;
				}
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					if (f.FieldType.IsArray)
					{
						Array arr = (Array)f.GetValue(c);
						for (int i = 0; arr != null && i < arr.Length; i++)
						{
							if (arr.GetValue(i) == null)
							{
								arr.SetValue(Placeholder(c, f.FieldType.GetElementType(), f.Name + "[" + i + "]"), i);
							}
						}
					}
					else if (f.GetValue(c) == null)
					{
						f.SetValue(c, Placeholder(c, f.FieldType, f.Name));
					}
				}
			}
		}

		// The same for the named fields of one component, placed under another object of the scene.
		public static void Fill(Component owner, GameObject parent, params string[] fields)
		{
			foreach (string field in fields)
			{
				FieldInfo f = owner.GetType().GetField(field);
				if (f.FieldType.IsArray)
				{
					Array arr = (Array)f.GetValue(owner);
					for (int i = 0; i < arr.Length; i++)
					{
						arr.SetValue(Placeholder(parent.GetComponent<Transform>(), f.FieldType.GetElementType(), f.Name + "[" + i + "]"), i);
					}
				}
				else
				{
					f.SetValue(owner, Placeholder(parent.GetComponent<Transform>(), f.FieldType, f.Name));
				}
			}
		}

		static object Placeholder(Component owner, Type type, string name)
		{
			if (type == typeof(AudioClip))
			{
				return new AudioClip { name = name };
			}
			bool bStub = type.Assembly == typeof(EngineHost).Assembly;
			if (type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && bStub))
			{
				GameObject go = new GameObject(name, false);
				go.transform.SetParent(owner.transform);
				if (type == typeof(GameObject))
				{
					return go;
				}
				return type == typeof(Transform) ? go.transform : go.AddComponent(type);
			}
			if (typeof(Component).IsAssignableFrom(type))
			{
				Console.WriteLine("[Scene] unfilled field " + owner.GetType().Name + "." + name);
			}
			return null;
		}

		// Scene load: every active component gets Awake, then Start before its first Update.
		public static void Load()
		{
			m_bLoaded = true;
			List<Component> active = AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.m_components).ToList();
			foreach (Component c in active)
			{
				Awake(c);
			}
		}

		static void Awake(Component c)
		{
			if (c.m_bAwoken)
			{
				return;
			}
			c.m_bAwoken = true;
			if (c is MonoBehaviour mb)
			{
				Call(mb, "Awake", null);
			}
			m_pendingStart.Add(c);
		}

		internal static void ComponentAdded(Component c)
		{
			if (m_bLoaded && c.gameObject.activeInHierarchy)
			{
				Awake(c);
			}
		}

		internal static void ActivityChanged(GameObject go, bool bWasActive)
		{
			bool bNow = go.activeInHierarchy;
			if (bWasActive == bNow)
			{
				return;
			}
			foreach (GameObject g in Tree(go).ToList())
			{
				if (bNow && g.activeInHierarchy && m_bLoaded)
				{
					foreach (Component c in g.m_components.ToList())
					{
						Awake(c);
					}
				}
				else if (!bNow)
				{
					// A coroutine stops when its object is deactivated.
					foreach (Coroutine co in m_coroutines.Where(co => co.m_owner.gameObject == g))
					{
						co.m_bDone = true;
					}
				}
			}
		}

		internal static void Reparent(GameObject go, Transform newParent)
		{
			bool bWas = go.activeInHierarchy;
			Transform t = go.transform;
			if (t.m_parent != null)
			{
				t.m_parent.m_children.Remove(t);
			}
			m_roots.Remove(go);
			t.m_parent = newParent;
			if (newParent != null)
			{
				newParent.m_children.Add(t);
			}
			else
			{
				m_roots.Add(go);
			}
			ActivityChanged(go, bWas);
		}

		// One frame: pending Starts, Update, then the coroutines that are due.
		public static void Frame()
		{
			m_nFrame++;
			Time.deltaTime = Time.m_fFrameTime * Time.timeScale;

			foreach (Component c in m_pendingStart.ToList())
			{
				if (c.gameObject.activeInHierarchy && !c.gameObject.m_bDestroyed)
				{
					m_pendingStart.Remove(c);
					c.m_bStarted = true;
					if (c is MonoBehaviour mb && mb.enabled)
					{
						Call(mb, "Start", null);
					}
				}
			}

			foreach (MonoBehaviour mb in AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.m_components).OfType<MonoBehaviour>().ToList())
			{
				if (mb.enabled && mb.m_bStarted && mb.gameObject.activeInHierarchy)
				{
					Call(mb, "Update", null);
				}
			}

			Resume(co => !(co.m_wait is WaitForEndOfFrame) && co.m_nYieldFrame < m_nFrame && Time.time >= co.m_fResumeTime);
			Resume(co => co.m_wait is WaitForEndOfFrame);

			foreach (KeyValuePair<float, Action> answer in m_later.Where(a => Time.time >= a.Key).ToList())
			{
				m_later.Remove(answer);
				try
				{
					answer.Value();
				}
				catch (Exception e)
				{
					Report(e);
				}
			}

			Time.time += Time.deltaTime;
			Input.EndFrame();
		}

		static void Resume(Func<Coroutine, bool> due)
		{
			foreach (Coroutine co in m_coroutines.Where(due).ToList())
			{
				if (!co.m_bDone)
				{
					Step(co);
				}
			}
			m_coroutines.RemoveAll(co => co.m_bDone);
		}

		// A stand-in's answer that comes `fSeconds` of game time later, as a server's answer does.
		internal static void Later(float fSeconds, Action answer)
		{
			m_later.Add(new KeyValuePair<float, Action>(Time.time + fSeconds, answer));
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string strMethod)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.gameObject.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { m_owner = owner, m_strMethod = strMethod, m_routine = routine };
			m_coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			bool bMore;
			try
			{
				bMore = co.m_routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				bMore = false;
			}
			if (!bMore || co.m_bDone)
			{
				co.m_bDone = true;
				return;
			}
			co.m_wait = co.m_routine.Current;
			co.m_nYieldFrame = m_nFrame;
			co.m_fResumeTime = co.m_wait is WaitForSeconds w ? Time.time + w.m_fSeconds : 0f;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string strMethod)
		{
			foreach (Coroutine co in m_coroutines.Where(co => co.m_owner == owner && (strMethod == null || co.m_strMethod == strMethod)))
			{
				co.m_bDone = true;
			}
		}

		internal static void Destroy(Object obj)
		{
			if (obj is Component c)
			{
				c.gameObject.m_components.Remove(c);
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb, null);
				}
				return;
			}
			// An asset (a texture) holds nothing here to free.
			if (!(obj is GameObject go))
			{
				return;
			}
			foreach (GameObject g in Tree(go).ToList())
			{
				g.m_bDestroyed = true;
				foreach (Coroutine co in m_coroutines.Where(co => co.m_owner.gameObject == g))
				{
					co.m_bDone = true;
				}
			}
			if (go.transform.m_parent != null)
			{
				go.transform.m_parent.m_children.Remove(go.transform);
			}
			m_roots.Remove(go);
		}

		// Instantiate: a deep copy of the object and its children; fields that point inside the
		// original point inside the copy. The copy is placed at the scene root.
		internal static Object Clone(Object original)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CopyTree(src, map);
			copy.name = src.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>())
			{
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(InstanceAll | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(c);
						if (v is Object o && map.TryGetValue(o, out object mapped))
						{
							f.SetValue(c, mapped);
						}
						else if (v is Array arr && !f.IsInitOnly)
						{
							Array arrCopy = (Array)arr.Clone();
							for (int i = 0; i < arrCopy.Length; i++)
							{
								if (arrCopy.GetValue(i) is Object e && map.TryGetValue(e, out object m))
								{
									arrCopy.SetValue(m, i);
								}
							}
							f.SetValue(c, arrCopy);
						}
					}
				}
			}
			m_roots.Add(copy);
			if (m_bLoaded && copy.activeInHierarchy)
			{
				foreach (Component c in Tree(copy).SelectMany(g => g.m_components).ToList())
				{
					Awake(c);
				}
			}
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(src.name, false);
			copy.tag = src.tag;
			copy.m_bActive = src.m_bActive;
			copy.transform.localPosition = src.transform.localPosition;
			copy.transform.localRotation = src.transform.localRotation;
			copy.transform.localScale = src.transform.localScale;
			map[src] = copy;
			map[src.transform] = copy.transform;
			foreach (Component c in src.m_components.Where(c => !(c is Transform)))
			{
				Component cc = c.CloneRaw();
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in src.transform.m_children)
			{
				GameObject cg = CopyTree(child.gameObject, map);
				cg.transform.m_parent = copy.transform;
				copy.transform.m_children.Add(cg.transform);
			}
			return copy;
		}

		// SendMessage and the lifecycle: the method of that name, private too; a method without
		// parameters is called without the argument. An exception is reported and play goes on.
		internal static void Call(MonoBehaviour mb, string strMethod, object value)
		{
			MethodInfo m = FindMethod(mb.GetType(), strMethod, 1) ?? FindMethod(mb.GetType(), strMethod, 0);
			if (m == null)
			{
				return;
			}
			try
			{
				m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		internal static MethodInfo FindMethod(Type type, string strMethod, int nParams)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(InstanceAll | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == strMethod && x.GetParameters().Length == nParams);
				if (m != null)
				{
					return m;
				}
			}
			return null;
		}

		static void Report(Exception e)
		{
			Console.WriteLine("[Exception] " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// Application.Quit: OnApplicationQuit on every component, then the prefs are written.
		public static void Quit()
		{
			foreach (MonoBehaviour mb in AllObjects().SelectMany(g => g.m_components).OfType<MonoBehaviour>().ToList())
			{
				Call(mb, "OnApplicationQuit", null);
			}
			PlayerPrefs.Save();
		}
	}
}
