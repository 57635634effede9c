// Stand-in for the Unity engine (not rebuilt): objects, game objects, components and transforms.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public static implicit operator bool(Object o) { return o != null; }
		public override string ToString() { return name + " (" + base.GetType().Name + ")"; }

		/// <summary>
		/// Destroys at once, unlike Unity, which waits until the end of the current frame, so code
		/// after this call already sees the object as null.
		/// </summary>
		public static void Destroy(Object pObject) { DestroyImmediate(pObject); }

		public static void DestroyImmediate(Object pObject)
		{
			if (pObject is GameObject tGameObject) tGameObject.DestroyNow();
			else if (pObject is Component tComponent && !tComponent.destroyed) tComponent.gameObject.RemoveComponent(tComponent);
			else if (pObject != null) pObject.destroyed = true;
		}

		/// <summary>Prefabs are builders registered by the host: instantiating one builds a fresh copy in the scene.</summary>
		public static Object Instantiate(Object pOriginal)
		{
			GameObject tGameObject = pOriginal as GameObject ?? ((Component)pOriginal).gameObject;
			// Only objects built from a registered prefab can be copied here, while Unity clones
			// any object or component.
			if (tGameObject.prefab == null) throw new NotSupportedException("Instantiate: only registered prefabs can be instantiated");
			GameObject tCopy = tGameObject.prefab();
			tCopy.name = tGameObject.name + "(Clone)";
			return pOriginal is GameObject ? tCopy : tCopy.GetComponent(pOriginal.GetType());
		}
		public static T Instantiate<T>(T pOriginal) where T : Object { return (T)Instantiate((Object)pOriginal); }

		public static void DontDestroyOnLoad(Object pObject)
		{
			GameObject tGameObject = pObject as GameObject ?? ((Component)pObject).gameObject;
			// The root is marked even when a child is passed, unlike Unity, which only keeps root
			// objects and warns for the others.
			tGameObject.transform.root.gameObject.persistent = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.AllObjects(false).SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Func<GameObject> prefab;
		internal bool persistent;
		internal bool inScene;
		bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string pName = "New Game Object") : this(pName, true) { }

		internal GameObject(string pName, bool pInScene)
		{
			name = pName;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			inScene = pInScene;
			if (pInScene) Engine.roots.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && inScene && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool GetActive() { return active; }

		public void SetActive(bool pValue)
		{
			if (active == pValue) return;
			bool tWas = activeInHierarchy;
			active = pValue;
			if (tWas != activeInHierarchy) Engine.ActivationChanged(this, !tWas);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type pType)
		{
			Component tComponent = (Component)Activator.CreateInstance(pType);
			tComponent.gameObject = this;
			components.Add(tComponent);
			if (activeInHierarchy && tComponent is MonoBehaviour tBehaviour) Engine.Wake(tBehaviour);
			return tComponent;
		}

		internal void RemoveComponent(Component pComponent)
		{
			if (pComponent is MonoBehaviour tBehaviour && tBehaviour.awake) Engine.Call(tBehaviour, "OnDestroy");
			pComponent.destroyed = true;
			components.Remove(pComponent);
		}

		internal void DestroyNow()
		{
			if (destroyed) return;
			foreach (Transform tChild in transform.children.ToArray()) tChild.gameObject.DestroyNow();
			// OnDestroy is called without a prior OnDisable, unlike Unity, which disables an
			// active, enabled script before destroying it.
			foreach (Component tComponent in components.ToArray()) if (tComponent is MonoBehaviour tBehaviour && tBehaviour.awake) Engine.Call(tBehaviour, "OnDestroy");
			foreach (Component tComponent in components) tComponent.destroyed = true;
			destroyed = true;
			if (transform.parent != null) transform.parent.children.Remove(transform);
			Engine.roots.Remove(this);
		}

		public Component GetComponent(Type pType) { return components.FirstOrDefault(c => pType.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool pIncludeInactive = false)
		{
			return Engine.Hierarchy(this).Where(g => pIncludeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		/// <summary>Calls the method of that name, private ones included, on every script of this object.</summary>
		public void SendMessage(string pMethodName, object pValue = null)
		{
			// A method name that no script has is ignored silently, unlike Unity, whose default
			// SendMessage logs an error when nothing receives it.
			foreach (MonoBehaviour tBehaviour in GetComponents<MonoBehaviour>()) Engine.Call(tBehaviour, pMethodName, pValue);
		}

		public static GameObject Find(string pName) { return Engine.Find(pName, false); }
		public static GameObject[] FindGameObjectsWithTag(string pTag) { return Engine.AllObjects(false).Where(g => g.tag == pTag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public Component GetComponent(Type pType) { return gameObject.GetComponent(pType); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool pIncludeInactive = false) { return gameObject.GetComponentsInChildren<T>(pIncludeInactive); }
		public void SendMessage(string pMethodName, object pValue = null) { gameObject.SendMessage(pMethodName, pValue); }
	}

	/// <summary>Positions are plain offsets: a child's world position is its parent's plus its local one.</summary>
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			// Parent rotation and localScale play no part, unlike Unity, where they turn and scale
			// the local position.
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		public Transform root { get { return parent == null ? this : parent.root; } }

		public void SetParent(Transform pParent, bool pWorldPositionStays = true)
		{
			Vector3 tPosition = position;
			if (parent != null) parent.children.Remove(this); else Engine.roots.Remove(gameObject);
			parent = pParent;
			if (parent != null) { parent.children.Add(this); gameObject.inScene = parent.gameObject.inScene; }
			else if (gameObject.inScene) Engine.roots.Add(gameObject);
			if (pWorldPositionStays) position = tPosition;
			foreach (GameObject tGameObject in Engine.Hierarchy(gameObject))
				foreach (MonoBehaviour tBehaviour in tGameObject.GetComponents<MonoBehaviour>())
					if (!tBehaviour.awake && tGameObject.activeInHierarchy) Engine.Wake(tBehaviour);
		}

		/// <summary>A path of child names; "/Name" is a root object of the scene.</summary>
		public Transform Find(string pPath)
		{
			if (pPath.StartsWith("/")) return Engine.Find(pPath, true)?.transform;
			Transform tCurrent = this;
			foreach (string tPart in pPath.Split('/'))
			{
				tCurrent = tCurrent.children.FirstOrDefault(c => c.name == tPart);
				if (tCurrent == null) return null;
			}
			return tCurrent;
		}
		public Transform FindChild(string pPath) { return Find(pPath); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour tBehaviour && tBehaviour.awake && gameObject.activeInHierarchy) Engine.Call(tBehaviour, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		public static void print(object pMessage) { Debug.Log(pMessage); }

		public Coroutine StartCoroutine(string pMethodName)
		{
			return StartCoroutine((System.Collections.IEnumerator)Engine.Call(this, pMethodName));
		}
		public Coroutine StartCoroutine(System.Collections.IEnumerator pRoutine) { return Engine.StartCoroutine(this, pRoutine); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator routine;
		internal int frame;
		internal float resumeAt;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float pSeconds) { seconds = pSeconds; }
	}
}
