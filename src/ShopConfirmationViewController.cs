using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ShopConfirmationViewController : ViewController {

	[SerializeField] ShopItemTableViewController shopItemTable;
	[SerializeField] NavigationViewController navigationView;

	[SerializeField] Text messageLabel;
	[SerializeField] Text buttonLabel;

	[SerializeField] AppearChara appearChara;

	ShopItemData.Param param;

	void Start ()
	{
		this.GetComponent<FlickChecker>().flickRightDelegate = (Vector3 vec) => {
			navigationView.Pop();
		};
	}

	public override string Title
	{
		get {
			return SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("COMFO");
		}
	}

	public void UpdateContent (ShopItemData.Param itemData)
	{
		if (itemData.price < 0) {		// 動画リワード
			if (Application.systemLanguage==SystemLanguage.Japanese) {
				messageLabel.text = string.Format(SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("COMMES01"), itemData.nameJpn);
			} else {
				messageLabel.text = string.Format(SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("COMMES01"), itemData.nameEng);
			}
		} else {						// 普通に買う
			if (Application.systemLanguage==SystemLanguage.Japanese) {
				messageLabel.text = string.Format(SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("COMMES02"), itemData.nameJpn);
			} else {
				messageLabel.text = string.Format(SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("COMMES02"), itemData.nameEng);
			}
		}

		buttonLabel.text = SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("COMBUTTON");
		param = itemData;
	}

	public void OnPressConfirmButton () {
		// ---- 動画リワードのときの、初期化状態、準備状態チェック ----
		if (param.price < 0)
		{
			bool isReady = false;
			if (Advertisement.isInitialized && Advertisement.IsReady()) {
				isReady = true;
			}
			
			// AlertView表示
			if (!isReady) {
				AlertViewController.Show(SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("CAUTION"), 
						SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("ADS_CAUTION_MES"),
					new AlertViewOptions 
					{
						okButtonTitle = SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("OK")
					});

				return;
			}
		}
		// ---- Get出来る状態なら。---------------------------------

		SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.OpenElement(param);

#if UNITY_ANDROID
		// 解除したショップアイテムの実績解除チェック
		if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.enableGPGS) {
			if (param.elementID == "PowerD" || param.elementID == "WorldPiece") {

				GPGSUtility.Authenticate(new GPGSUtilityOptions
					{
						successDelegate = () =>
						{
							if (param.elementID == "PowerD") {
								Social.ReportProgress("ACHIEVEMENT_ID_POWERD", 100.0f, (bool success) => {});
							} else if (param.elementID == "WorldPiece") {
								Social.ReportProgress("ACHIEVEMENT_ID_WORLDPIECE", 100.0f, (bool success) => {});
							}
						}
					});
			}
		}
#endif

		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		ScreenCover.Instance.Cover();
		//   買った時の処理。
		SingletonMonoBehaviour<WaterGameSystemData>.Instance.RequestSave(b => {
			Handheld.StopActivityIndicator();
			ScreenCover.Instance.Cover(false);
			if (param.price < 0) {
				// 広告再生
				Advertisement.Show();
			} else {
				// ポイント減算
				SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.AddGamePoint(
					param.type,
					-param.price,
					SingletonMonoBehaviour<WaterGameSystemData>.Instance.gamePointData.GetPriorityFromType(param.type)
					);
				SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.AddGamePoint(
					param.type2,
					-param.price2,
					SingletonMonoBehaviour<WaterGameSystemData>.Instance.gamePointData.GetPriorityFromType(param.type2)
					);
				appearChara.PlayOneShotSe(1);
			}

			if (param.prefabName != string.Empty) {
				SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.AddGamePoint(param.elementID, 0, SingletonMonoBehaviour<WaterGameSystemData>.Instance.gamePointData.GetPriorityFromType(param.elementID));
			}
			// The save above ran before the payment; this one keeps it.
			SingletonMonoBehaviour<WaterGameSystemData>.Instance.RequestSave(null);

			shopItemTable.FlushTable();
			appearChara.FlushButtonState();

			navigationView.Reset();
		});
	}
}
