// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, ScriptableObject): GameObjects with components in a Transform tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null.
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) { return IsNull(a) && IsNull(b); }
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static void Destroy(Object obj) { Host.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Host.Destroy(obj, t); }
		/// <summary>
		/// Has an empty body here; in Unity it keeps the object alive through the next scene load.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static T Instantiate<T>(T original) where T : Object { return Host.Clone(original); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Host.Clone(original);
			Transform t = copy is GameObject go ? go.transform : (copy as Component).transform;
			t.position = position;
			t.localRotation = rotation;
			return copy;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Host.ActiveObjects()) {
				T c = go.GetComponent<T>();
				if (c != null) { return c; }
			}
			return null;
		}

		public override string ToString() { return name; }
	}

	public class ScriptableObject : Object
	{
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null) { owner.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so switching it runs no OnEnable or OnDisable, unlike Unity's
		/// enabled property.
		/// </summary>
		public bool enabled = true;
		public bool isActiveAndEnabled { get { return enabled && !destroyed && owner.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; internal set; } = true;
		internal bool isPrefab;

		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.owner = this;
			components.Add(transform);
			Host.Register(this);
		}

		public bool activeInHierarchy
		{
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					if (!t.gameObject.activeSelf) { return false; }
				}
				return !destroyed;
			}
		}

		/// <summary>
		/// Turning an object off only clears the flag here; Unity also calls OnDisable on its
		/// enabled behaviours.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value) { Host.AwakeTree(this); }
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true)) {
				if (GetComponent(r.type) == null) { AddComponent(r.type); }
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			if (c is MonoBehaviour mb) { Host.Awake(mb); }
			return c;
		}

		Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }

		public T GetComponent<T>()
		{
			foreach (Component c in components) {
				if (c is T t) { return t; }
			}
			return default(T);
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components) {
				if (c is T t) { list.Add(t); }
			}
			return list.ToArray();
		}
		/// <summary>
		/// Passes includeInactive as true, so inactive children are searched too; Unity's
		/// GetComponentInChildren without that argument skips inactive objects.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(true);
			return all.Length > 0 ? all[0] : default(T);
		}
		// Depth first, this object first; an inactive child, and all below it, only when
		// includeInactive is true.
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			Collect(transform, list, includeInactive);
			return list.ToArray();
		}
		static void Collect<T>(Transform t, List<T> list, bool includeInactive)
		{
			list.AddRange(t.gameObject.GetComponents<T>());
			foreach (Transform child in t.children.ToArray()) {
				if (includeInactive || child.gameObject.activeSelf) { Collect(child, list, includeInactive); }
			}
		}

		// Calls the named method on every MonoBehaviour of this object that has it.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour mb) {
					MethodInfo m = Host.FindMethod(mb.GetType(), methodName, value != null);
					// A method that no component has is skipped silently here; Unity's default
					// SendMessageOptions.RequireReceiver logs an error for it.
					if (m != null) { Host.Invoke(mb, m, value == null ? null : new object[] { Convert(value, m.GetParameters()[0].ParameterType) }); }
				}
			}
		}
		static object Convert(object value, Type type)
		{
			return type.IsInstanceOfType(value) ? value : System.Convert.ChangeType(value, type);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.ActiveObjects()) {
				if (go.name == name) { return go; }
			}
			return null;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		Vector3 Scale { get { return parentTransform == null ? localScale : Mul(parentTransform.Scale, localScale); } }
		static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static Vector3 Div(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		// Positions follow the parents' positions and scales; rotation does not move children here.
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + Mul(parentTransform.Scale, localPosition); }
			set { localPosition = parentTransform == null ? value : Div(value - parentTransform.position, parentTransform.Scale); }
		}

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }

		// Keeps the world position, as Unity does.
		public void SetParent(Transform newParent)
		{
			Vector3 world = position;
			if (parentTransform != null) { parentTransform.children.Remove(this); }
			parentTransform = newParent;
			if (newParent != null) { newParent.children.Add(this); }
			position = world;
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public void SetSiblingIndex(int index)
		{
			if (parentTransform == null) { return; }
			parentTransform.children.Remove(this);
			parentTransform.children.Insert(Math.Min(index, parentTransform.children.Count), this);
		}
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
