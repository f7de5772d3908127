/*
 * Shows one shop item's detail page. UpdateContent stores the item and fills the icon, name,
 * description and price areas by system language and price kind. It then enables or disables every
 * child Button, depending on whether the saved points cover both prices. The buy button or a left
 * flick fills the confirmation view with the same item and pushes it; a right flick pops back. A
 * negative price marks a video reward item, which is always offered here.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopDetailViewController : ViewController {

	[SerializeField] private NavigationViewController navigationView;
	
	[SerializeField] private Image iconImage;
	[SerializeField] private Text nameLabel;
	[SerializeField] private Text descriptionLabel;
	[SerializeField] private Image priceIcon;
	[SerializeField] private Text priceLabel;
	[SerializeField] private Image priceIcon2;
	[SerializeField] private Text priceLabel2;
	[SerializeField] private Text buttonLabel;
	[SerializeField] private Color baseColor;

	private ShopItemData.Param itemData;
	[SerializeField] private ShopConfirmationViewController confirmaitonView;


	void Start ()
	{
		this.GetComponent<FlickChecker>().flickRightDelegate = (Vector3 vec) => {
			navigationView.Pop();
		};
		// The flick is not stopped by Button.interactable, so this handler repeats the
		// affordability test from UpdateContent itself.
		this.GetComponent<FlickChecker>().flickLeftDelegate = (Vector3 vec) => {
			// BUY処理は、ボタン押した時と同じ条件で。
			if (itemData.price >= 0) {
				int nowGamePoint = SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetGamePoint(itemData.type);
				int nowGamePoint2 = SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetGamePoint(itemData.type2);
				// Both balances must cover their prices. A price2 of 0 passes whenever the second
				// balance is zero or more.
				if (nowGamePoint >= itemData.price && nowGamePoint2 >= itemData.price2) {
					OnPressBuyButton();
				}
			} else {
				//   （動画広告の場合のAlertViewは、
				//   ConfirmationのControllerさんのほうでやっている。）
				OnPressBuyButton();
			}
		};
	}

	public override string Title
	{
		get {
			if (Application.systemLanguage==SystemLanguage.Japanese) {
				// Before any UpdateContent, itemData is null and the title is empty.
				return itemData != null ? itemData.nameJpn : string.Empty;
			} else {
				return itemData != null ? itemData.nameEng : string.Empty;
			}
		}
	}

	public void UpdateContent (ShopItemData.Param itemData)
	{
		this.itemData = itemData;
		iconImage.sprite = SpriteSheetManager.GetSpriteByName("UI/IconAtlas", itemData.iconName);
		if (Application.systemLanguage==SystemLanguage.Japanese) {
			nameLabel.text = itemData.nameJpn;
			descriptionLabel.text = itemData.descriptionJpn;
		} else {
			nameLabel.text = itemData.nameEng;
			descriptionLabel.text = itemData.descriptionEng;
		}

		// A video reward uses only the second price slot, which shows priceText; the first slot is
		// hidden.
		if (itemData.price < 0) {		// 無料で動画。
			priceIcon.GetComponent<Image>().enabled = false;
			priceLabel.GetComponent<Text>().enabled = false;
			priceIcon2.GetComponent<Image>().enabled = true;
			priceLabel2.GetComponent<Text>().enabled = true;
			priceLabel2.text = itemData.priceText;

			buttonLabel.text = "GET";
			buttonLabel.color = baseColor;
			
			Button[] childButtonList = this.gameObject.GetComponentsInChildren<Button>();
			foreach (Button obj in childButtonList) {
				obj.interactable = true;
			}

		} else {						// 有料
			// With two currencies both slots are shown. Otherwise the single price goes into the
			// second slot, and the first slot is hidden.
			if (itemData.price2 > 0) {
				priceIcon.sprite = SpriteSheetManager.GetSpriteByName("UI/IconAtlas", SingletonMonoBehaviour<WaterGameSystemData>.Instance.gamePointData.GetIconSpriteNameFromType(itemData.type));
				priceIcon2.sprite = SpriteSheetManager.GetSpriteByName("UI/IconAtlas", SingletonMonoBehaviour<WaterGameSystemData>.Instance.gamePointData.GetIconSpriteNameFromType(itemData.type2));
				priceIcon.GetComponent<Image>().enabled = true;
				priceLabel.GetComponent<Text>().enabled = true;
				priceIcon2.GetComponent<Image>().enabled = true;
				priceLabel2.GetComponent<Text>().enabled = true;
				priceLabel.text = itemData.price.ToString();
				priceLabel2.text = itemData.price2.ToString();
			} else {
				priceIcon2.sprite = SpriteSheetManager.GetSpriteByName("UI/IconAtlas", SingletonMonoBehaviour<WaterGameSystemData>.Instance.gamePointData.GetIconSpriteNameFromType(itemData.type));
				priceIcon.GetComponent<Image>().enabled = false;
				priceLabel.GetComponent<Text>().enabled = false;
				priceIcon2.GetComponent<Image>().enabled = true;
				priceLabel2.GetComponent<Text>().enabled = true;
				priceLabel2.text = itemData.price.ToString();
			}

			int nowGamePoint = SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetGamePoint(itemData.type);
			int nowGamePoint2 = SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetGamePoint(itemData.type2);
			// This is the same test as the left-flick handler. For example, price 50 with a
			// balance of 30 fails, and the buttons are disabled.
			if (nowGamePoint >= itemData.price && nowGamePoint2 >= itemData.price2) {
				buttonLabel.text = "BUY";
				buttonLabel.color = baseColor;
				Button[] childButtonList = this.gameObject.GetComponentsInChildren<Button>();
				foreach (Button obj in childButtonList) {
					obj.interactable = true;
				}
			} else {
				buttonLabel.text = "BUY";
				// Dividing a Color divides all four channels, so the label is both darker and half
				// transparent.
				buttonLabel.color = baseColor / 2.0f;
				// Every child Button is disabled, the buy button among them.
				Button[] childButtonList = this.gameObject.GetComponentsInChildren<Button>();
				foreach (Button obj in childButtonList) {
					obj.interactable = false;
				}
			}
		}
	}

	public void OnPressBuyButton ()
	{
		// The view is filled before the push, so it shows this item when it appears.
		confirmaitonView.UpdateContent(itemData);
		navigationView.Push(confirmaitonView);
	}
}
