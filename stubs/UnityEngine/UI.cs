// Stand-in for Unity's uGUI components (UnityEngine.UI) and events (UnityEngine.Events), and the
// empty UnityEngine.SceneManagement namespace: they keep their state; the host clicks buttons and
// toggles.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T>(T arg);

	internal interface ICopied { object Copy(); }

	public class UnityEvent : ICopied
	{
		internal List<UnityAction> listeners = new List<UnityAction>();
		object ICopied.Copy() { UnityEvent e = new UnityEvent(); e.listeners.AddRange(listeners); return e; }
		public void AddListener(UnityAction call) { listeners.Add(call); }
		internal void Invoke() { foreach (UnityAction a in listeners.ToArray()) { a(); } }
	}

	public class UnityEvent<T> : ICopied
	{
		internal List<UnityAction<T>> listeners = new List<UnityAction<T>>();
		object ICopied.Copy() { UnityEvent<T> e = new UnityEvent<T>(); e.listeners.AddRange(listeners); return e; }
		public void AddListener(UnityAction<T> call) { listeners.Add(call); }
		internal void Invoke(T arg) { foreach (UnityAction<T> a in listeners.ToArray()) { a(arg); } }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public abstract class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		public UnityEvent onClick { get; set; } = new UnityEvent();
	}

	// Setting isOn in code runs no listener; a click flips it and runs them.
	public class Toggle : Selectable
	{
		public bool isOn { get; set; } = true;
		public UnityEvent<bool> onValueChanged { get; set; } = new UnityEvent<bool>();
	}

	public class ScrollRect : MonoBehaviour { }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}
