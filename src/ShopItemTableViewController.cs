/*
 * Lists shop items in a scrolling table and opens the detail view for a tapped cell. FlushTable
 * rebuilds itemList from the shop data, keeping only items whose point types exist in save data
 * (both types when price2 is positive), then assigns the list to tableData and redraws. The
 * confirmation view calls FlushTable after a purchase so the rows reflect new balances and opened
 * items.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class ShopItemTableViewController : TableViewController<ShopItemData.Param>
{
	[SerializeField]
	private ShopItemData shopItemData;

	[SerializeField]
	private NavigationViewController navigationView;
	[SerializeField]
	private ShopDetailViewController detailView;

	private List<ShopItemData.Param> itemList = new List<ShopItemData.Param>();

	void LoadData ()
	{
		FlushTable();
	}

	public void FlushTable ()
	{
		// tableData holds this same list, so it is cleared and refilled in place.
		itemList.Clear();
		foreach (ShopItemData.Param param in shopItemData.list) {
			if (param.price2 > 0) {
				if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetGamePointObj(param.type) != null
						&& SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetGamePointObj(param.type2) != null) {
					itemList.Add(param);
				}
			} else {
				if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetGamePointObj(param.type) != null) {
					itemList.Add(param);
				}
			}
		}

		tableData = itemList;
		UpdateContents();
	}

	protected override float CellHeightAtIndex (int index)
	{
		// Every row has the same fixed height.
		return 200.0f;
	}

	protected override void Awake ()
	{
		base.Awake ();
		// Loads the atlas in Awake, before any cell asks it for sprites.
		SpriteSheetManager.Load("UI/IconAtlas");
	}

	public override string Title
	{
		get {
			return "SHOP";
		}
	}

	protected override void Start ()
	{
		base.Start ();
		LoadData();

		// 描画を切り替える
		if (navigationView != null) {
			// The table pushes itself as the first view of the navigation stack.
			navigationView.Push(this);
		}
	}

	public void OnPressCell (ShopItemTableViewCell cell)
	{
		if (navigationView != null) {
			// DataIndex indexes the filtered tableData, not shopItemData.list.
			detailView.UpdateContent(tableData[cell.DataIndex]);
			navigationView.Push(detailView);
		}
	}

}
