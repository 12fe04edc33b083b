// Stand-in for the Unity engine: objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object other ? this == other : IsNull(this) && o == null; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			// Only a GameObject or a Component can be copied here, because any other Object fails
			// the cast to Component; Unity can also instantiate other Objects, such as a Material.
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = GameObject.Copy(source, null, map);
			foreach (var pair in map)
				if (pair.Value is Component c && !(c is Transform))
					Remap(c, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Activated(true);
			return (T)map[original];
		}
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			// Only references held directly in a field are pointed at the copies. A reference
			// inside a list or array still names the original, whereas Unity remaps those too.
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped))
						f.SetValue(c, mapped);
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			if (!IsNull(obj)) Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			go.transform.root.gameObject.keep = true;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.activeInHierarchy)
				{
					if (type.IsInstanceOfType(go)) found.Add(go);
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) found.Add(c);
				}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		bool activeSelfValue = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		internal static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelfValue = source.activeSelfValue;
			copy.transform.CopyLocal(source.transform, parent);
			foreach (Component c in source.components)
				if (!(c is Transform))
				{
					Component clone = c.Clone();
					clone.gameObject = copy;
					copy.components.Add(clone);
					map[c] = clone;
				}
			foreach (Transform child in source.transform.children.ToArray())
				Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		public bool activeSelf { get { return activeSelfValue; } }
		public bool active { get { return activeSelfValue; } set { SetActive(value); } }
		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value)
		{
			if (value == activeSelfValue) return;
			bool before = activeInHierarchy;
			activeSelfValue = value;
			if (before != activeInHierarchy) Activated(value);
		}
		// Sends Awake/OnEnable or OnDisable down the hierarchy after its active state changed.
		internal void Activated(bool nowActive)
		{
			if (nowActive && !activeInHierarchy) return;
			foreach (Component c in components.ToArray())
				if (c is Behaviour b)
				{
					if (nowActive) b.Wake();
					else if (b.enabled) Engine.Send(b, "OnDisable");
				}
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject.activeSelfValue) child.gameObject.Activated(nowActive);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is Behaviour b && activeInHierarchy) b.Wake();
			return c;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in components)
				if (c is T t && !c.destroyed) list.Add(t);
			return list.ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// Any tag string is accepted, and an unknown tag simply finds nothing; Unity throws
			// for a tag that is not defined in the project.
			return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		/// <summary>
		/// The shallow copy takes every field, private ones included, and shares lists and arrays
		/// with the original. Unity copies only serialized fields and gives the clone its own lists
		/// and arrays.
		/// </summary>
		internal virtual Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;
		internal bool awake, started;
		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (value == enabledValue) return;
				enabledValue = value;
				if (gameObject != null && gameObject.activeInHierarchy)
				{
					if (value) Wake(); else Engine.Send(this, "OnDisable");
				}
			}
		}
		internal void Wake()
		{
			if (!awake) { awake = true; Engine.Send(this, "Awake"); }
			if (enabledValue && gameObject.activeInHierarchy) Engine.Send(this, "OnEnable");
		}
		internal override Component Clone()
		{
			var b = (Behaviour)base.Clone();
			b.awake = b.started = false;
			return b;
		}
	}

	// A yield of null resumes in the next frame after the one it yielded in.
	public class Coroutine { internal IEnumerator routine; internal MonoBehaviour owner; internal int frame; }

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Timer { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}
		public void CancelInvoke() { Engine.invokes.RemoveAll(t => t.owner == this); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(t => t.owner == this && t.method == methodName); }
		public bool IsInvoking(string methodName) { return Engine.invokes.Exists(t => t.owner == this && t.method == methodName); }
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { routine = routine, owner = this, frame = Engine.frameCount };
			if (routine.MoveNext()) Engine.coroutines.Add(c);
			return c;
		}
		public void StopAllCoroutines() { Engine.coroutines.RemoveAll(c => c.owner == this); }
	}
}
