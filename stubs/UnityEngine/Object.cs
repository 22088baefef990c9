// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, Behaviour, MonoBehaviour): the members the game's scripts call, run for real by
// EngineHost. Not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		internal virtual bool IsDestroyed()
		{
			return destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.IsDestroyed();
			bool bNull = ReferenceEquals(b, null) || b.IsDestroyed();
			if (aNull || bNull) return aNull && bNull;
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
			return other is Object ? this == (Object)other : other == null && this == null;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in EngineHost.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				Component c = go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}

		/// <summary>
		/// Only a GameObject or a Component can be copied here. Any other Object fails the cast to
		/// Component, while Unity also clones assets such as materials.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			if (go == null) go = ((Component)original).gameObject;
			GameObject clone = EngineHost.Clone(go);
			return original is Component ? (Object)clone.GetComponent(original.GetType()) : clone;
		}

		/// <summary>
		/// Unity waits until after the current frame's updates to destroy the target. Here a
		/// component or other non-GameObject target is flagged at once, so it already compares
		/// equal to null on the next line of the caller.
		/// </summary>
		public static void Destroy(Object target)
		{
			GameObject go = target as GameObject;
			if (go != null) EngineHost.DestroyObject(go);
			else if (target != null) target.destroyed = true;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeFlag = true;
		internal bool prefab;
		internal bool keptOnLoad;
		public string tag = "Untagged";
		public bool isStatic;
		public readonly Transform transform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.owner = this;
			components.Add(transform);
			EngineHost.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeFlag; } }

		public bool activeInHierarchy
		{
			get { return activeFlag && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		/// <summary>
		/// A tag that was never defined simply finds nothing and gives null in this stub, unlike
		/// Unity, which throws for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in EngineHost.LiveObjects())
			{
				if (go.activeInHierarchy && go.tag == tag) return go;
			}
			return null;
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			bool was = activeInHierarchy;
			if (was) EngineHost.Deactivate(this);
			activeFlag = value;
			if (!was && activeInHierarchy) EngineHost.Activate(this);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			}
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		private static void Collect<T>(GameObject go, List<T> found)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components)
			{
				if (c is T && !c.destroyed) found.Add((T)(object)c);
			}
			foreach (Transform child in go.transform) Collect(child.gameObject, found);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.owner = this;
			components.Add(c);
			if (activeInHierarchy && !EngineHost.Loading && !prefab) EngineHost.Awaken(c);
			return c;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!EngineHost.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver && activeInHierarchy)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			for (Transform t = transform; t != null; t = t.parent)
			{
				received |= EngineHost.Send(t.gameObject, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver && activeInHierarchy)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options)
		{
			SendMessageUpwards(methodName, null, options);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.collider; } }
		public AudioSource audio { get { return owner.audio; } }

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		internal override bool IsDestroyed()
		{
			return destroyed || owner == null || owner.destroyed;
		}

		public bool CompareTag(string tag) { return owner.CompareTag(tag); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			owner.SendMessage(methodName, value, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			owner.SendMessage(methodName, null, options);
		}

		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			owner.SendMessageUpwards(methodName, value, options);
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options)
		{
			owner.SendMessageUpwards(methodName, null, options);
		}
	}

	/// <summary>
	/// Position only: position is the parent's position plus localPosition, with no rotation or
	/// scale in it. Setting parent keeps the world position.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}

		public Transform root
		{
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		/// <summary>
		/// Unity moves along the object's own rotated axes by default. Here the offset is added to
		/// localPosition unrotated.
		/// </summary>
		public void Translate(float x, float y, float z)
		{
			localPosition += new Vector3(x, y, z);
		}

		/// <summary>
		/// Unity composes the turn as a rotation, so its result differs from this plain addition of
		/// angles whenever more than one axis turns.
		/// </summary>
		public void Rotate(Vector3 eulerAngles)
		{
			localEulerAngles += eulerAngles;
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(children).GetEnumerator();
		}
	}

	public class Behaviour : Component
	{
		private bool enabledFlag = true;
		internal bool awoken;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (awoken && gameObject.activeInHierarchy) EngineHost.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StartCoroutine(routine, null);
		}

		private Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			Coroutine co = new Coroutine(routine, methodName);
			coroutines.Add(co);
			co.Step();
			return co;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = EngineHost.FindMethod(GetType(), methodName);
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
			return StartCoroutine((IEnumerator)m.Invoke(this, args), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in coroutines)
			{
				if (co.methodName == methodName) co.done = true;
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in coroutines) co.done = true;
		}

		internal void StepCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!co.done && co.Ready()) co.Step();
			}
			coroutines.RemoveAll(co => co.done);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is dropped, so adding a script here never adds the component it requires,
		/// whereas Unity adds it.
		/// </summary>
		public RequireComponent(Type type)
		{
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// Runs to its first yield when started; null waits a frame, WaitForSeconds scaled time, a WWW
	/// until it is done, a Coroutine until it ends.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		private readonly IEnumerator routine;
		internal readonly string methodName;
		internal bool done;
		private object waitingOn;
		private float resumeAt;
		private int frameStepped;

		internal Coroutine(IEnumerator routine, string methodName)
		{
			this.routine = routine;
			this.methodName = methodName;
		}

		internal bool Ready()
		{
			if (frameStepped == EngineHost.frameCount) return false;
			if (waitingOn is WaitForSeconds) return Time.time >= resumeAt;
			if (waitingOn is WWW) return ((WWW)waitingOn).WaitDone();
			if (waitingOn is Coroutine) return ((Coroutine)waitingOn).done;
			return true;
		}

		internal void Step()
		{
			frameStepped = EngineHost.frameCount;
			bool more;
			try
			{
				more = routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more)
			{
				done = true;
				return;
			}
			waitingOn = routine.Current;
			if (waitingOn is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)waitingOn).seconds;
		}
	}
}
