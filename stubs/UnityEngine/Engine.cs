// Stand-in for the Unity engine (not rebuilt): the scene, the frame loop, coroutines and message calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's side of the engine: levels and prefabs it registers, and the frames it runs.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();

		/// <summary>Destroys every object, persistent ones too, and sets the clock back to 0.</summary>
		public static void Reset()
		{
			foreach (GameObject tRoot in roots.ToArray()) tRoot.DestroyNow();
			coroutines.Clear();
			Time.frameCount = 0;
			Time.time = 0f;
			Application.loadedLevelName = null;
			Input.Reset();
		}

		public static void Run(float pSeconds)
		{
			for (int i = 0; i < Math.Round(pSeconds / Time.deltaTime); i++) Frame();
		}

		public static void Frame()
		{
			Time.frameCount++;
			// The clock moves a fixed 1/60 second per frame, whatever real time has passed, so
			// frame 1 is at 0 and frame 61 is at 1.
			Time.time = (float)((Time.frameCount - 1) / 60.0);
			MonoBehaviour[] tBehaviours = AllObjects(false).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour tBehaviour in tBehaviours)
			{
				if (!tBehaviour.started && IsLive(tBehaviour)) { tBehaviour.started = true; Call(tBehaviour, "Start"); }
			}
			CallAll(tBehaviours, "Update");
			foreach (Coroutine tCoroutine in coroutines.ToArray())
			{
				if (!coroutines.Contains(tCoroutine)) continue;
				// Only WaitForSeconds waits for its time; any other yielded value, a nested
				// Coroutine included, resumes on the next frame, unlike Unity, where yielding a
				// Coroutine waits until that one ends.
				if (tCoroutine.owner.destroyed || !tCoroutine.owner.gameObject.activeInHierarchy) coroutines.Remove(tCoroutine);
				else if (tCoroutine.routine.Current is WaitForSeconds ? Time.time >= tCoroutine.resumeAt - 1e-4f : Time.frameCount > tCoroutine.frame) Advance(tCoroutine);
			}
			CallAll(tBehaviours, "LateUpdate");
			// OnGUI runs once per frame here, while Unity calls it once for each GUI event, often
			// several times a frame.
			CallAll(tBehaviours, "OnGUI");
			Input.EndFrame();
		}

		static void CallAll(MonoBehaviour[] pBehaviours, string pMethodName)
		{
			foreach (MonoBehaviour tBehaviour in pBehaviours) if (tBehaviour.started && IsLive(tBehaviour)) Call(tBehaviour, pMethodName);
		}

		static bool IsLive(MonoBehaviour pBehaviour) { return !pBehaviour.destroyed && pBehaviour.enabled && pBehaviour.gameObject.activeInHierarchy; }

		internal static Coroutine StartCoroutine(MonoBehaviour pOwner, IEnumerator pRoutine)
		{
			if (pRoutine == null) return null;
			Coroutine tCoroutine = new Coroutine { owner = pOwner, routine = pRoutine };
			coroutines.Add(tCoroutine);
			Advance(tCoroutine);
			return tCoroutine;
		}

		static void Advance(Coroutine pCoroutine)
		{
			bool tMore;
			try { tMore = pCoroutine.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); tMore = false; }
			if (!tMore) { coroutines.Remove(pCoroutine); return; }
			pCoroutine.frame = Time.frameCount;
			if (pCoroutine.routine.Current is WaitForSeconds tWait) pCoroutine.resumeAt = Time.time + tWait.seconds;
		}

		internal static void Wake(MonoBehaviour pBehaviour)
		{
			pBehaviour.awake = true;
			Call(pBehaviour, "Awake");
			if (pBehaviour.enabled && !pBehaviour.destroyed) Call(pBehaviour, "OnEnable");
		}

		internal static void ActivationChanged(GameObject pGameObject, bool pActive)
		{
			foreach (GameObject tGameObject in Hierarchy(pGameObject).Where(g => g.activeSelf || !pActive).ToArray())
			{
				if (tGameObject.activeInHierarchy != pActive) continue;
				foreach (MonoBehaviour tBehaviour in tGameObject.GetComponents<MonoBehaviour>())
				{
					if (pActive && !tBehaviour.awake) Wake(tBehaviour);
					else if (tBehaviour.enabled && tBehaviour.awake) Call(tBehaviour, pActive ? "OnEnable" : "OnDisable");
					if (!pActive) coroutines.RemoveAll(c => c.owner == tBehaviour);
				}
			}
		}

		/// <summary>Calls a method by name, private ones included: exact parameter count first, then fewer, then
		/// missing ones filled. An exception is printed and the caller goes on, as in Unity.</summary>
		public static object Call(object pTarget, string pMethodName, params object[] pArgs)
		{
			string tKey = pTarget.GetType().FullName + "." + pMethodName + "/" + pArgs.Length;
			if (!methods.TryGetValue(tKey, out MethodInfo tMethod))
			{
				MethodInfo[] tMethods = pTarget.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(m => m.Name == pMethodName).OrderBy(m => m.GetParameters().Length).ToArray();
				methods[tKey] = tMethod = tMethods.FirstOrDefault(m => m.GetParameters().Length == pArgs.Length)
					?? tMethods.LastOrDefault(m => m.GetParameters().Length < pArgs.Length) ?? tMethods.FirstOrDefault();
			}
			if (tMethod == null) return null;
			ParameterInfo[] tParameters = tMethod.GetParameters();
			object[] tArgs = new object[tParameters.Length];
			for (int i = 0; i < tArgs.Length; i++)
			{
				tArgs[i] = i < pArgs.Length ? pArgs[i] : tParameters[i].HasDefaultValue ? tParameters[i].DefaultValue : null;
			}
			try { return tMethod.Invoke(pTarget, tArgs); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}

		internal static IEnumerable<GameObject> Hierarchy(GameObject pGameObject)
		{
			yield return pGameObject;
			foreach (Transform tChild in pGameObject.transform.children.ToArray())
				foreach (GameObject tGameObject in Hierarchy(tChild.gameObject)) yield return tGameObject;
		}

		internal static List<GameObject> AllObjects(bool pIncludeInactive)
		{
			return roots.ToArray().SelectMany(Hierarchy).Where(g => pIncludeInactive || g.activeInHierarchy).ToList();
		}

		/// <summary>"/A/B" starts at a root object; "A/B" starts at any object named A.</summary>
		public static GameObject Find(string pPath, bool pIncludeInactive)
		{
			string[] tParts = pPath.TrimStart('/').Split(new[] { '/' }, 2);
			IEnumerable<GameObject> tFirst = pPath.StartsWith("/") ? roots.ToArray() : AllObjects(true);
			foreach (GameObject tGameObject in tFirst.Where(g => g.name == tParts[0]))
			{
				Transform tFound = tParts.Length > 1 ? tGameObject.transform.Find(tParts[1]) : tGameObject.transform;
				if (tFound != null && (pIncludeInactive || tFound.gameObject.activeInHierarchy)) return tFound.gameObject;
			}
			return null;
		}
	}
}
