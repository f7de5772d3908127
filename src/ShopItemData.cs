using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop's items. An item with a prefab name also appears in play as an extra item.
/// </summary>
public class ShopItemData : ScriptableObject
{
	public List<Param> list = new List<Param>();

	public Param GetParamFromType(string elementId)
	{
		return list.Find(param => param.elementID == elementId);
	}

	[System.Serializable]
	public class Param
	{
		public string elementID = "";
		public string nameJpn = "";
		public string nameEng = "";
		public string descriptionJpn = "";
		public string descriptionEng = "";
		public string iconName = "";
		public string prefabName = "";
		// The point types paid with; price below 0 marks a video reward.
		public string type = "";
		public int price;
		public string type2 = "";
		public int price2;
		public string priceText = "";
		// The score of the extra item.
		public int gettingPrice;
		public string addEffect = "";
		public float addEffectParam;
		public int rarityBonusYen;
		public int rarityBonusDollar;
		public int rarityBonusEuro;

		public int GetRarityBonus(CurrencyType type)
		{
			int bonus = 0;
			if (type == CurrencyType.Yen) {
				bonus = rarityBonusYen;
			} else if (type == CurrencyType.Dollar) {
				bonus = rarityBonusDollar;
			} else if (type == CurrencyType.Euro) {
				bonus = rarityBonusEuro;
			}
			return bonus;
		}
	}
}
