// Stand-in for the game engine's object model (UnityEngine.Object, GameObject, Component,
// MonoBehaviour, Transform): plain C# that keeps the engine rules the game's scripts rely on.
// It is not the engine; PlayerLoop.Frame is the frame step that a host calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_bDestroyed;

		public string name;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.m_bDestroyed;
			bool bNull = ReferenceEquals(b, null) || b.m_bDestroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override bool Equals(object other)
		{
			return (other is Object o) ? this == o : (other == null && m_bDestroyed);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>Takes effect at the end of the current frame.</summary>
		public static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null))
			{
				PlayerLoop.s_destroyQueue.Add(obj);
			}
		}

		/// <summary>Copies a whole game object with its components and children; references inside the
		/// copy point into the copy.</summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject goOriginal = original as GameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			// Only a GameObject can be copied here: given a component, goOriginal is null and this
			// call throws, unlike Unity, which copies the component's game object and returns the
			// copied component.
			GameObject goCopy = CloneHierarchy(goOriginal, null, map);
			foreach (Object copy in map.Values)
			{
				if (copy is Component c && !(copy is Transform))
				{
					RemapFields(c, map);
				}
			}
			goCopy.SetActive(goOriginal.activeSelf);
			return (T)map[original];
		}

		static GameObject CloneHierarchy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name);
			copy.activeSelf = false;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.m_listComponents)
			{
				if (c is Transform)
				{
					continue;
				}
				Component cc = (Component)c.MemberwiseClone();
				cc.m_gameObject = copy;
				if (cc is MonoBehaviour mb)
				{
					mb.m_bAwakened = false;
					mb.m_bStarted = false;
				}
				copy.m_listComponents.Add(cc);
				map[c] = cc;
			}
			if (parent != null)
			{
				copy.transform.SetParent(parent, false);
			}
			foreach (Transform child in original.transform.m_listChildren)
			{
				GameObject childCopy = CloneHierarchy(child.gameObject, copy.transform, map);
				childCopy.activeSelf = child.gameObject.activeSelf;
			}
			return copy;
		}

		static void RemapFields(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					if (value is Object o && map.TryGetValue(o, out Object mapped))
					{
						f.SetValue(c, mapped);
					}
					else if (value is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
					{
						Array copy = (Array)arr.Clone();
						for (int i = 0; i < copy.Length; i++)
						{
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m))
							{
								copy.SetValue(m, i);
							}
						}
						f.SetValue(c, copy);
					}
				}
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_listComponents = new List<Component>();
		internal bool m_bAsset;

		public bool activeSelf { get; internal set; } = true;

		public Transform transform { get; private set; }

		public GameObject gameObject { get { return this; } }

		public GameObject(string sName = "GameObject")
		{
			name = sName;
			// Every object gets a RectTransform here, unlike Unity, where only UI objects have one
			// and others a plain Transform.
			transform = new RectTransform();
			transform.m_gameObject = this;
			m_listComponents.Add(transform);
			PlayerLoop.s_listObjects.Add(this);
		}

		public bool activeInHierarchy
		{
			get
			{
				return !m_bDestroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool bValue)
		{
			if (bValue == activeSelf)
			{
				return;
			}
			bool bWasActive = activeInHierarchy;
			activeSelf = bValue;
			if (bWasActive != activeInHierarchy)
			{
				PlayerLoop.ActiveChanged(this, activeInHierarchy);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.m_gameObject = this;
			m_listComponents.Add(c);
			if (activeInHierarchy && c is MonoBehaviour mb)
			{
				PlayerLoop.Activate(mb);
			}
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in m_listComponents)
			{
				if (c is T found && !c.m_bDestroyed)
				{
					return found;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>Active objects only, depth first, this object included.</summary>
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> list = new List<T>();
			Collect(this, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> list) where T : class
		{
			if (!go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go.m_listComponents)
			{
				if (c is T found)
				{
					list.Add(found);
				}
			}
			foreach (Transform child in go.transform.m_listChildren)
			{
				Collect(child.gameObject, list);
			}
		}

		/// <summary>Calls the named method on every script of this active object; logs an error
		/// when none has it.</summary>
		public void SendMessage(string sMethodName, object value = null)
		{
			bool bReceived = false;
			if (activeInHierarchy)
			{
				foreach (Component c in m_listComponents.ToArray())
				{
					if (c is MonoBehaviour mb)
					{
						bReceived |= PlayerLoop.Call(mb, sMethodName, value);
					}
				}
			}
			if (!bReceived)
			{
				Debug.LogError("SendMessage " + sMethodName + " has no receiver!");
			}
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }

		public Transform transform { get { return m_gameObject.transform; } }

		public T GetComponent<T>() where T : class
		{
			return m_gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : class
		{
			return m_gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			return m_gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;

		public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class Coroutine
	{
		internal IEnumerator m_routine;
		internal MonoBehaviour m_owner;
		internal float m_fResumeTime;
		internal int m_iStartFrame;
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_fSeconds;

		public WaitForSeconds(float seconds)
		{
			m_fSeconds = seconds;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_bAwakened;
		internal bool m_bStarted;

		/// <summary>Runs at once up to the first yield, then after each frame's Update.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine { m_routine = routine, m_owner = this, m_iStartFrame = PlayerLoop.frameCount };
			if (PlayerLoop.Advance(co))
			{
				PlayerLoop.s_listCoroutines.Add(co);
			}
			return co;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
	}

	public enum Space
	{
		World,
		Self
	}

	public class Transform : Component
	{
		internal List<Transform> m_listChildren = new List<Transform>();
		Transform m_parent;

		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localPosition;
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value); }
		}

		public int childCount { get { return m_listChildren.Count; } }

		public Transform GetChild(int index)
		{
			return m_listChildren[index];
		}

		/// <summary>
		/// worldPositionStays is ignored and local values stay as they are, unlike Unity, which by
		/// default changes them to keep the world position.
		/// </summary>
		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			bool bWasActive = gameObject.activeInHierarchy;
			if (m_parent != null)
			{
				m_parent.m_listChildren.Remove(this);
			}
			m_parent = newParent;
			if (newParent != null)
			{
				newParent.m_listChildren.Add(this);
			}
			if (bWasActive != gameObject.activeInHierarchy)
			{
				PlayerLoop.ActiveChanged(gameObject, gameObject.activeInHierarchy);
			}
		}

		/// <summary>
		/// Rotate and Translate ignore relativeTo and simply add to the local values, unlike Unity,
		/// which applies them along the object's own or the world axes.
		/// </summary>
		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			localEulerAngles = localEulerAngles + eulers;
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			localPosition = localPosition + translation;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		/// <summary>
		/// Always the whole screen here, unlike Unity, which works out the rect from anchors and
		/// size.
		/// </summary>
		public Rect rect { get { return new Rect(0, 0, Screen.width, Screen.height); } }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The required type is ignored, so AddComponent adds nothing for it, unlike Unity, which
		/// adds the required component.
		/// </summary>
		public RequireComponent(Type requiredComponent)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string itemName)
		{
		}
	}
}
