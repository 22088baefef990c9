// Not a Unity API: the stand-in engine's own entry for a host program. It keeps the live
// objects, registers scene builders by name, loads scenes, runs frames (lifecycle messages,
// coroutines, contacts between colliders) and holds the device state that a host sets.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static readonly List<string> sceneOrder = new List<string>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static readonly List<Action> later = new List<Action>();
		private static Dictionary<string, Collider[]> contacts = new Dictionary<string, Collider[]>();
		private static string pendingLevel;
		private static bool inFrame;

		internal static bool Loading;
		internal static int frameCount;

		/// <summary>Every error and exception logged since the launch.</summary>
		public static readonly List<string> Errors = new List<string>();
		/// <summary>Every URL that Application.OpenURL was asked to open since the launch.</summary>
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested;
		public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();

		public static void RegisterScene(string name, Action builder)
		{
			scenes[name] = builder;
			if (!sceneOrder.Contains(name)) sceneOrder.Add(name);
		}

		/// <summary>
		/// A fresh start of the program: every object goes, the clock restarts and PlayerPrefs are
		/// read back from the file at prefsPath, as after a relaunch.
		/// </summary>
		public static void Launch(string prefsPath)
		{
			foreach (GameObject go in objects.ToArray()) DestroyObject(go);
			objects.Clear();
			later.Clear();
			contacts.Clear();
			Errors.Clear();
			OpenedUrls.Clear();
			KeysDown.Clear();
			QuitRequested = false;
			pendingLevel = null;
			Time.time = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			Application.loadedLevelName = string.Empty;
			PlayerPrefs.Open(prefsPath);
		}

		public static void LoadScene(string name)
		{
			if (inFrame)
			{
				pendingLevel = name;
				return;
			}
			Action builder;
			if (!scenes.TryGetValue(name, out builder))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the host");
				return;
			}
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.transform.root.gameObject.keptOnLoad && !go.prefab) DestroyObject(go);
			}
			List<GameObject> survivors = LiveObjects();
			int before = objects.Count;
			Loading = true;
			try
			{
				builder();
			}
			finally
			{
				Loading = false;
			}
			Application.loadedLevelName = name;
			Application.loadedLevel = sceneOrder.IndexOf(name);
			Console.WriteLine("[engine] loaded scene " + name);
			foreach (GameObject go in objects.GetRange(before, objects.Count - before).ToArray())
			{
				if (!go.prefab && go.activeInHierarchy) AwakenObject(go);
			}
			foreach (GameObject go in survivors)
			{
				if (go.activeInHierarchy) Send(go, "OnLevelWasLoaded", Application.loadedLevel);
			}
		}

		/// <summary>Marks a built object and its children as a prefab: no find, frame or load sees it.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.prefab = true;
			foreach (Transform child in go.transform) Prefab(child.gameObject);
			return go;
		}

		/// <summary>Runs one frame of the given real seconds.</summary>
		public static void Frame(float seconds)
		{
			frameCount++;
			inFrame = true;
			try
			{
				Action[] due = later.ToArray();
				later.Clear();
				foreach (Action a in due) Guard(a);
				Time.deltaTime = seconds * Time.timeScale;
				Time.time += Time.deltaTime;
				List<MonoBehaviour> live = Running();
				foreach (MonoBehaviour b in live)
				{
					if (!b.started && Runs(b))
					{
						b.started = true;
						Call(b, "Start");
					}
				}
				foreach (MonoBehaviour b in live) if (Runs(b)) Call(b, "Update");
				foreach (MonoBehaviour b in live) if (Runs(b)) b.StepCoroutines();
				// No FixedUpdate is ever called. Contacts are stepped after Update and coroutines,
				// whereas Unity runs physics and its messages before Update.
				StepContacts();
				foreach (MonoBehaviour b in live) if (Runs(b)) Call(b, "LateUpdate");
				foreach (MonoBehaviour b in live) if (Runs(b)) Call(b, "OnGUI");
				KeysDown.Clear();
			}
			finally
			{
				inFrame = false;
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}

		/// <summary>Runs frames of frameSeconds until the given real seconds have passed.</summary>
		public static void Run(float seconds, float frameSeconds = 1f / 30f)
		{
			for (float t = 0; t < seconds - 0.0001f; t += frameSeconds) Frame(frameSeconds);
		}

		/// <summary>Queues an answer for the start of the next frame, as a device plugin gives it.</summary>
		public static void Later(Action answer)
		{
			later.Add(answer);
		}

		/// <summary>The live objects at the top of the hierarchy, active or not.</summary>
		public static GameObject[] Roots()
		{
			return LiveObjects().FindAll(go => go.transform.parent == null).ToArray();
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static List<GameObject> LiveObjects()
		{
			return objects.FindAll(go => !go.destroyed && !go.prefab);
		}

		private static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in LiveObjects())
			{
				foreach (Component c in go.components)
				{
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
				}
			}
			return list;
		}

		private static bool Runs(MonoBehaviour b)
		{
			return b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
		}

		internal static void Awaken(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || b.awoken) return;
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) Call(b, "OnEnable");
		}

		private static void AwakenObject(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) Awaken(c);
			foreach (Transform child in go.transform)
			{
				if (child.gameObject.activeSelf) AwakenObject(child.gameObject);
			}
		}

		internal static void Activate(GameObject go)
		{
			if (Loading || go.prefab) return;
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null) continue;
				if (!b.awoken) Awaken(b);
				else if (b.enabled) Call(b, "OnEnable");
			}
			foreach (Transform child in go.transform)
			{
				if (child.gameObject.activeSelf) Activate(child.gameObject);
			}
		}

		internal static void Deactivate(GameObject go)
		{
			if (go.prefab) return;
			foreach (Transform child in go.transform)
			{
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
			}
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || !b.awoken) continue;
				b.StopAllCoroutines();
				if (b.enabled) Call(b, "OnDisable");
			}
		}

		internal static void DestroyObject(GameObject go)
		{
			if (go.destroyed) return;
			if (go.activeInHierarchy) Deactivate(go);
			foreach (Transform child in go.transform) DestroyObject(child.gameObject);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			go.destroyed = true;
			objects.Remove(go);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
				{
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (candidate.Name == name && candidate.GetParameters().Length <= 1) m = candidate;
					}
				}
				methods[key] = m;
			}
			return m;
		}

		/// <summary>Calls a message method by name, private ones too; false when there is none.</summary>
		internal static bool Call(Component target, string name, object value = null)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			Guard(delegate { m.Invoke(target, ps.Length == 1 ? new object[] { value } : null); });
			return true;
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			if (!go.activeInHierarchy) return false;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour) received |= Call(c, name, value);
			}
			return received;
		}

		private static void Guard(Action a)
		{
			try
			{
				a();
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		/// <summary>
		/// Copies a hierarchy with its components and their fields; references inside it point at
		/// the copies.
		/// </summary>
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject clone = CloneTree(original, null, map);
			foreach (KeyValuePair<object, object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			if (!Loading && clone.activeInHierarchy) AwakenObject(clone);
			return clone;
		}

		private static GameObject CloneTree(GameObject original, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.isStatic = original.isStatic;
			copy.activeFlag = original.activeFlag;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.localEulerAngles = original.transform.localEulerAngles;
			if (parent != null)
			{
				Vector3 local = copy.transform.localPosition;
				copy.transform.parent = parent;
				copy.transform.localPosition = local;
			}
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType());
				cc.owner = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in original.transform) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.Name == "awoken" || f.Name == "started") continue;
					// Unity's Instantiate copies only serialized fields. Here every field that
					// isn't readonly is copied, private ones included, except the two lifecycle
					// flags.
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		private static object Remap(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value == null) return null;
			if (map.TryGetValue(value, out mapped)) return mapped;
			// Unity's Instantiate keeps a referenced material as the same asset; here each clone
			// gets its own copy.
			if (value is Material) return new Material((Material)value);
			Array array = value as Array;
			// Only arrays of reference types are remapped. Other collections, such as a List, stay
			// shared with the original, while Unity's Instantiate also copies serialized lists.
			if (array != null && !array.GetType().GetElementType().IsValueType)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		/// <summary>
		/// Contacts between colliders whose bounds overlap, where one side has a Rigidbody on itself
		/// or a parent: Enter, Stay and Exit, as triggers when either collider is one.
		/// </summary>
		private static void StepContacts()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject go in LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (c is Collider && ((Collider)c).enabled) colliders.Add((Collider)c);
				}
			}
			Dictionary<string, Collider[]> now = new Dictionary<string, Collider[]>();
			foreach (Collider a in colliders)
			{
				// Having a Rigidbody is all that counts; isKinematic is not checked. So two
				// kinematic bodies get collision messages here, which Unity gives them only
				// through triggers.
				if (a.attachedRigidbody == null) continue;
				foreach (Collider b in colliders)
				{
					if (a == b || a.attachedRigidbody == b.attachedRigidbody) continue;
					if (b.attachedRigidbody != null && a.GetHashCode() > b.GetHashCode()) continue;
					if (a.bounds.Intersects(b.bounds)) now[a.GetHashCode() + ":" + b.GetHashCode()] = new Collider[] { a, b };
				}
			}
			foreach (KeyValuePair<string, Collider[]> pair in now)
			{
				Contact(pair.Value[0], pair.Value[1], contacts.ContainsKey(pair.Key) ? "Stay" : "Enter");
			}
			foreach (KeyValuePair<string, Collider[]> pair in contacts)
			{
				if (!now.ContainsKey(pair.Key) && pair.Value[0] != null && pair.Value[1] != null) Contact(pair.Value[0], pair.Value[1], "Exit");
			}
			contacts = now;
		}

		/// <summary>Sends one contact message to both sides, as the physics engine does.</summary>
		public static void Contact(Collider a, Collider b, string phase)
		{
			if (a.isTrigger || b.isTrigger)
			{
				Send(a.gameObject, "OnTrigger" + phase, b);
				Send(b.gameObject, "OnTrigger" + phase, a);
				if (a.attachedRigidbody != null && a.attachedRigidbody.gameObject != a.gameObject) Send(a.attachedRigidbody.gameObject, "OnTrigger" + phase, b);
			}
			else
			{
				Send(a.gameObject, "OnCollision" + phase, new Collision(b));
				Send(b.gameObject, "OnCollision" + phase, new Collision(a));
			}
		}
	}
}
