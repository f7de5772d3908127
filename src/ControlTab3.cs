using UnityEngine;

/// <summary>
/// Switches the tab contents to the shop.
/// </summary>
public class ControlTab3 : MonoBehaviour
{
	[SerializeField]
	private GameObject tabContents;

	public void StartShopMenu()
	{
		tabContents.GetComponent<Animator>().SetTrigger("Shop");
	}
}
