// Stand-in for the game engine's player loop: the frame step that a host calls. Each frame runs
// Start (once), FixedUpdate, Update, the coroutines, OnGUI, then the Destroy calls and a pending
// scene load. It is not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal static List<GameObject> s_listObjects = new List<GameObject>();
		internal static List<Object> s_destroyQueue = new List<Object>();
		internal static List<Coroutine> s_listCoroutines = new List<Coroutine>();

		/// <summary>Given a scene name, the host returns the action that builds that scene, or
		/// null when it has no such scene (the current scene then stays).</summary>
		public static Func<string, Action> sceneProvider;

		public static string activeScene { get; private set; }

		internal static int frameCount;

		/// <summary>Runs one frame of the given length in seconds.</summary>
		public static void Frame(float fDeltaTime)
		{
			frameCount++;
			Time.deltaTime = fDeltaTime;
			Time.time += fDeltaTime;

			foreach (MonoBehaviour mb in Running())
			{
				if (!mb.m_bStarted && mb.isActiveAndEnabled)
				{
					mb.m_bStarted = true;
					Call(mb, "Start");
				}
			}
			ForEachStarted("FixedUpdate");
			ForEachStarted("Update");
			foreach (Coroutine co in s_listCoroutines.ToArray())
			{
				if (co.m_iStartFrame < frameCount && co.m_fResumeTime <= Time.time && s_listCoroutines.Contains(co) && !Advance(co))
				{
					s_listCoroutines.Remove(co);
				}
			}
			ForEachStarted("OnGUI");
			ProcessDestroyQueue();
			Input.s_listKeysDown.Clear();

			string sScene = SceneManager.s_sPendingScene;
			SceneManager.s_sPendingScene = null;
			if (sScene != null)
			{
				LoadSceneNow(sScene);
			}
		}

		/// <summary>Ends every object of the current scene and builds the named one at once.</summary>
		public static bool LoadSceneNow(string sScene)
		{
			Action build = sceneProvider == null ? null : sceneProvider(sScene);
			if (build == null)
			{
				return false;
			}
			Clear();
			activeScene = sScene;
			build();
			return true;
		}

		/// <summary>Ends every object (OnDestroy) and forgets all pending work.</summary>
		public static void Clear()
		{
			foreach (GameObject go in s_listObjects.ToArray())
			{
				if (go.transform.parent == null)
				{
					DestroyNow(go);
				}
			}
			ProcessDestroyQueue();
			s_listObjects.Clear();
			s_listCoroutines.Clear();
			SceneManager.s_sPendingScene = null;
		}

		/// <summary>Marks an object and its children as a prefab asset: outside the scene, never
		/// updated, only copied by Instantiate.</summary>
		public static GameObject MakeAsset(GameObject go)
		{
			go.m_bAsset = true;
			foreach (Transform child in go.transform.m_listChildren)
			{
				MakeAsset(child.gameObject);
			}
			return go;
		}

		/// <summary>Sends OnApplicationPause to every active script.</summary>
		public static void Pause(bool bPause)
		{
			foreach (MonoBehaviour mb in Running())
			{
				Call(mb, "OnApplicationPause", bPause);
			}
		}

		/// <summary>Every active script of the scene, in creation order.</summary>
		static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_listObjects.ToArray())
			{
				if (!go.m_bAsset && go.activeInHierarchy)
				{
					foreach (Component c in go.m_listComponents.ToArray())
					{
						if (c is MonoBehaviour mb && mb.m_bAwakened)
						{
							list.Add(mb);
						}
					}
				}
			}
			return list;
		}

		static void ForEachStarted(string sMethod)
		{
			foreach (MonoBehaviour mb in Running())
			{
				if (mb.m_bStarted && mb.isActiveAndEnabled)
				{
					Call(mb, sMethod);
				}
			}
		}

		internal static void ActiveChanged(GameObject go, bool bActive)
		{
			if (go.m_bAsset)
			{
				return;
			}
			if (!bActive)
			{
				s_listCoroutines.RemoveAll(co => co.m_owner.gameObject == go || !co.m_owner.gameObject.activeInHierarchy);
			}
			foreach (Component c in go.m_listComponents.ToArray())
			{
				if (c is MonoBehaviour mb)
				{
					if (bActive)
					{
						Activate(mb);
					}
					else if (mb.enabled)
					{
						Call(mb, "OnDisable");
					}
				}
			}
			foreach (Transform child in go.transform.m_listChildren.ToArray())
			{
				if (child.gameObject.activeSelf)
				{
					ActiveChanged(child.gameObject, bActive);
				}
			}
		}

		internal static void Activate(MonoBehaviour mb)
		{
			if (mb.gameObject.m_bAsset)
			{
				return;
			}
			if (!mb.m_bAwakened)
			{
				mb.m_bAwakened = true;
				Call(mb, "Awake");
			}
			if (mb.enabled)
			{
				Call(mb, "OnEnable");
			}
		}

		/// <summary>Advances a coroutine by one step; false when it has ended.</summary>
		internal static bool Advance(Coroutine co)
		{
			if (!co.m_routine.MoveNext())
			{
				return false;
			}
			co.m_fResumeTime = (co.m_routine.Current is WaitForSeconds w) ? Time.time + w.m_fSeconds : 0f;
			co.m_iStartFrame = frameCount;
			return true;
		}

		static Dictionary<(Type, string, bool), MethodInfo> s_methods = new Dictionary<(Type, string, bool), MethodInfo>();

		internal static bool Call(MonoBehaviour mb, string sMethod, object arg = null)
		{
			(Type, string, bool) key = (mb.GetType(), sMethod, arg != null);
			if (!s_methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type t = mb.GetType(); t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						int iParams = m.GetParameters().Length;
						if (m.Name == sMethod && (iParams == 0 || (iParams == 1 && arg != null)))
						{
							method = m;
						}
					}
				}
				s_methods[key] = method;
			}
			if (method == null)
			{
				return false;
			}
			object result;
			try
			{
				result = method.Invoke(mb, method.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException ex)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
				throw;
			}
			if (result is IEnumerator routine)
			{
				mb.StartCoroutine(routine);
			}
			return true;
		}

		static void ProcessDestroyQueue()
		{
			while (s_destroyQueue.Count > 0)
			{
				Object obj = s_destroyQueue[0];
				s_destroyQueue.RemoveAt(0);
				if (obj is GameObject go)
				{
					DestroyNow(go);
				}
				else if (obj is Component c)
				{
					c.m_bDestroyed = true;
					c.gameObject.m_listComponents.Remove(c);
				}
				else
				{
					obj.m_bDestroyed = true;
				}
			}
		}

		static void DestroyNow(GameObject go)
		{
			if (go.m_bDestroyed)
			{
				return;
			}
			bool bWasActive = go.activeInHierarchy;
			foreach (Transform child in go.transform.m_listChildren.ToArray())
			{
				DestroyNow(child.gameObject);
			}
			foreach (Component c in go.m_listComponents.ToArray())
			{
				if (c is MonoBehaviour mb && mb.m_bAwakened)
				{
					if (bWasActive && mb.enabled)
					{
						Call(mb, "OnDisable");
					}
					Call(mb, "OnDestroy");
				}
			}
			go.m_bDestroyed = true;
			go.transform.SetParent(null);
			foreach (Component c in go.m_listComponents)
			{
				c.m_bDestroyed = true;
			}
			s_listCoroutines.RemoveAll(co => co.m_owner.gameObject == go);
			s_listObjects.Remove(go);
		}
	}
}
