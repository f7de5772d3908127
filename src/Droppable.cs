/*
 * Drop target that tints its icon while a dragged pointer hovers over it, then takes the dragged
 * object's sprite when it is dropped.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Droppable : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
	[SerializeField]  private	Image	iconImage;
	[SerializeField]  private	Color	highLightedColor;
	/// <summary>
	/// Captured in Start from the icon's initial color and restored on pointer exit and on drop.
	/// </summary>
	private Color defaultColor;

	void Start()
	{
		this.defaultColor = this.iconImage.color;
	}

	void Update()
    {

    }

	public void OnPointerEnter(PointerEventData eventData)
	{
		// Tints only during a drag, so plain hovering leaves the icon unchanged.
		if (eventData.dragging == true)
		{
			this.iconImage.color = this.highLightedColor;
		}
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		if (eventData.dragging == true)
		{
			this.iconImage.color = this.defaultColor;
		}
	}

	public void OnDrop(PointerEventData eventData)
	{
		Image item = eventData.pointerDrag.GetComponent<Image>();

		this.iconImage.sprite = item.sprite;
		this.iconImage.color = this.defaultColor;

	}
}
