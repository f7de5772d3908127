/*
 * Draws one row of the shop table for an item. When save data has no opened entry for the item's
 * elementID, the row has a white name and icons and a tappable button. Its price labels turn grey
 * with the LACK text appended when the matching saved points fall short. Opened items get "(GET)"
 * after the name, everything greyed and a button that cannot be tapped. Sprites come from the
 * UI/IconAtlas sheet, and the item icon is set last in both cases.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemTableViewCell : TableViewCell<ShopItemData.Param> {

	[SerializeField]
	private Image iconImage;
	[SerializeField]
	private Text nameLabel;
	[SerializeField]
	private Image priceIcon;
	[SerializeField]
	private Text priceLabel;
	[SerializeField]
	private Image priceIcon2;
	[SerializeField]
	private Text priceLabel2;

	public override void UpdateContent(ShopItemData.Param itemData)
	{
		// A null result means the item has not been opened yet.
		if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetOpenElement(itemData.elementID) == null) {
			// ---- ここからは、まだ登録解除されていないパーツのとき ----
			if (Application.systemLanguage==SystemLanguage.Japanese) {
				nameLabel.text = itemData.nameJpn;		// 日本語
			} else {
				nameLabel.text = itemData.nameEng;		// それ以外は（仮）英語
			}
        	nameLabel.color = new Color(1.0f, 1.0f, 1.0f);

			// ポイント、価格
			if (itemData.price < 0) {					// 動画リワードだけの場合（priceプロパティが、マイナス）
				priceIcon.sprite = SpriteSheetManager.GetSpriteByName("UI/IconAtlas", SingletonMonoBehaviour<WaterGameSystemData>.Instance.gamePointData.GetIconSpriteNameFromType(itemData.type));
				priceLabel.text = itemData.priceText;
				priceLabel.color = new Color(1.0f, 1.0f, 1.0f);
				priceIcon2.GetComponent<Image>().enabled = false;
				priceLabel2.GetComponent<Text>().enabled = false;
			} else {
				// Both balances are read once and used for the two slot checks below.
				int nowGamePoint = SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetGamePoint(itemData.type);
				int nowGamePoint2 = SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetGamePoint(itemData.type2);
				priceIcon.sprite = SpriteSheetManager.GetSpriteByName("UI/IconAtlas", SingletonMonoBehaviour<WaterGameSystemData>.Instance.gamePointData.GetIconSpriteNameFromType(itemData.type));
				// The second slot is shown only for a positive price2. Otherwise it is hidden, so
				// a single-price item shows only the first slot.
				if (itemData.price2 > 0) {
					priceIcon2.sprite = SpriteSheetManager.GetSpriteByName("UI/IconAtlas", SingletonMonoBehaviour<WaterGameSystemData>.Instance.gamePointData.GetIconSpriteNameFromType(itemData.type2));
					if (nowGamePoint2 >= itemData.price2) {
						priceIcon2.GetComponent<Image>().enabled = true;
						priceLabel2.GetComponent<Text>().enabled = true;
						priceLabel2.text = itemData.price2.ToString();
						priceLabel2.color = new Color(1.0f, 1.0f, 1.0f);
					} else {
						priceIcon2.GetComponent<Image>().enabled = true;
						priceLabel2.GetComponent<Text>().enabled = true;
						priceLabel2.text = itemData.price2.ToString() + SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("LACK");
						priceLabel2.color = new Color(0.5f, 0.5f, 0.5f);
					}
				} else {
					priceIcon2.GetComponent<Image>().enabled = false;
					priceLabel2.GetComponent<Text>().enabled = false;
				}

				// For example, price 50 with a balance of 30 shows "50" followed by LACK in grey.
				// A balance of 50 or more shows a plain white "50".
				if (nowGamePoint < itemData.price) {
					priceLabel.text = itemData.price.ToString() + SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("LACK");
					priceLabel.color = new Color(0.5f, 0.5f, 0.5f);
				} else {
					priceLabel.text = itemData.price.ToString();
    	   			priceLabel.color = new Color(1.0f, 1.0f, 1.0f);
				}
			}

			// Both branches set interactability and tint, so calling UpdateContent again after the
			// item is opened fully turns the row grey.
			this.GetComponent<Button>().interactable = true;		// タップできる状態。

			// GetComponentsInChildren also returns this object's own Image, so the row background
			// is tinted with the icons.
			Image[] childImageList = this.gameObject.GetComponentsInChildren<Image>();
			foreach (Image iconObj in childImageList) {
				iconObj.color = new Color(1.0f, 1.0f, 1.0f);
			}
			//---- End -----

		} else {
			// ---- ここからは、解除済みのとき----
			if (Application.systemLanguage==SystemLanguage.Japanese) {
				nameLabel.text = itemData.nameJpn + "(GET)";		// 日本語
			} else {
				nameLabel.text = itemData.nameEng + "(GET)";		// それ以外は（仮）英語
			}
        	nameLabel.color = new Color(0.5f, 0.5f, 0.5f);

			priceIcon.sprite = SpriteSheetManager.GetSpriteByName("UI/IconAtlas", SingletonMonoBehaviour<WaterGameSystemData>.Instance.gamePointData.GetIconSpriteNameFromType(itemData.type));
			if (itemData.price2 > 0) {
				priceIcon2.sprite = SpriteSheetManager.GetSpriteByName("UI/IconAtlas", SingletonMonoBehaviour<WaterGameSystemData>.Instance.gamePointData.GetIconSpriteNameFromType(itemData.type2));
				priceIcon2.GetComponent<Image>().enabled = true;
				priceLabel2.GetComponent<Text>().enabled = true;
				priceLabel2.text = itemData.price2.ToString();
				// Opened items always show grey prices, with no balance check and no LACK text.
				priceLabel2.color = new Color(0.5f, 0.5f, 0.5f);	// 解除されている時点で、おそらく足りてはいるだろうけど。
			} else {
				priceIcon2.GetComponent<Image>().enabled = false;
				priceLabel2.GetComponent<Text>().enabled = false;
			}

			if (itemData.price < 0) {					// 動画リワードだけの場合（priceプロパティが、マイナス）
				priceLabel.text = itemData.priceText;
				priceLabel.color = new Color(0.5f, 0.5f, 0.5f);
			} else {
				priceLabel.text = itemData.price.ToString();
    			priceLabel.color = new Color(0.5f, 0.5f, 0.5f);
			}

			// An opened item's row cannot be tapped.
			this.GetComponent<Button>().interactable = false;

			Image[] childImageList = this.gameObject.GetComponentsInChildren<Image>();
			foreach (Image iconObj in childImageList) {
				iconObj.color = new Color(0.5f, 0.5f, 0.5f);
			}
		}

			// 解除済みなら、グレーにする - 処理ここまで

		iconImage.sprite = SpriteSheetManager.GetSpriteByName("UI/IconAtlas", itemData.iconName);
	}
}
