using UnityEngine;

/// <summary>
/// Switches the tab contents to the shop, its list refreshed.
/// </summary>
public class ControlTab3 : MonoBehaviour
{
	[SerializeField]
	private GameObject tabContents;

	[SerializeField]
	private ShopItemTableViewController shopItemTable;

	public void StartShopMenu()
	{
		tabContents.GetComponent<Animator>().SetTrigger("Shop");
		shopItemTable.FlushTable();
	}
}
