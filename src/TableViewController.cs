using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A list with one row per tableData item, each a copy of the cell template. Pressing a row calls
/// OnPressCell on this object with the row's cell.
/// </summary>
public class TableViewController<T> : ViewController
{
	[SerializeField]
	private GameObject cellBase;

	protected List<T> tableData = new List<T>();

	private List<GameObject> cells = new List<GameObject>();

	protected virtual float CellHeightAtIndex(int index)
	{
		return 0.0f;
	}

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
		cellBase.SetActive(false);
	}

	protected void UpdateContents()
	{
		foreach (GameObject cell in cells) {
			Destroy(cell);
		}
		cells.Clear();

		float y = 0.0f;
		for (int i = 0; i < tableData.Count; i++) {
			GameObject obj = Instantiate(cellBase);
			obj.transform.SetParent(cellBase.transform.parent);
			obj.transform.localPosition = new Vector3(0.0f, -y, 0.0f);
			obj.SetActive(true);
			y += CellHeightAtIndex(i);

			TableViewCell<T> cell = obj.GetComponent<TableViewCell<T>>();
			cell.DataIndex = i;
			cell.UpdateContent(tableData[i]);
			obj.GetComponent<Button>().onClick.AddListener(() => SendMessage("OnPressCell", cell));
			cells.Add(obj);
		}
	}
}
