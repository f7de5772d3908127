// Stand-in for Unity's UnityEngine.EventSystems pointer interfaces and event data.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Built without an EventSystem, unlike Unity's constructor.
	/// </summary>
	public class PointerEventData
	{
		public bool dragging { get; set; }
		public GameObject pointerDrag { get; set; }
	}

	public interface IDropHandler { void OnDrop(PointerEventData eventData); }
	public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}
