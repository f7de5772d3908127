using UnityEngine;

/// <summary>
/// A row of a TableViewController, showing the item at DataIndex.
/// </summary>
public class TableViewCell<T> : MonoBehaviour
{
	public int DataIndex { get; set; }

	public virtual void UpdateContent(T itemData)
	{
	}
}
