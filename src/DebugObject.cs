/*
 * Draws an in-game debug menu with immediate-mode GUI once OpenDebugWindow sets isEnableMenu. The
 * menu reads and writes the shared WaterGameSystemData singleton: it can open currencies and shop
 * items in bulk, add game points, switch BGM and the ad banner, and open or close single shop
 * items. It also runs AppearChara.Simulate for a chosen currency and counts, then lists the
 * resulting temporary points. Flush copies each item's open state from save data into two checkbox
 * arrays, and drawMenu compares them so only boxes the user changed write to save data.
 */
#define DEBUG_MENU_ENABLE
using UnityEngine;
using System.Diagnostics;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class DebugObject : MonoBehaviour
{
	[SerializeField]
	private AppearChara appearChara;

	private bool isEnableMenu = false;
	/// <summary>
	/// Indexed in step with shopItemData.list. checkBoxList is what the GUI shows and
	/// checkBoxListLast is the value from the previous pass, so a difference between them means the
	/// user clicked that box.
	/// </summary>
	private bool[] checkBoxList = new bool[100];
	private bool[] checkBoxListLast = new bool[100];
	private Vector2 scrollPos = new Vector2();
	private int addPoint = 10;
	private int playCount = 100;
	private int stageCount = 10;
	private bool toggleYen = true;
	private bool toggleDollar = false;
	private bool toggleEuro = false;
	private Texture2D m_texture;

	// Use this for initialization
	void Start () 
	{
		Flush();

		CreateTexture();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnGUI()
	{
		
		drawMenu();
	}

	/// <summary>
	/// Conditional drops calls to this method unless DEBUG_MENU_ENABLE is defined where the call is
	/// compiled; the define at the top of this file keeps the calls here. Builds a 16x16 solid gray
	/// menu background, and Apply pushes the SetPixel changes to the texture.
	/// </summary>
	[Conditional("DEBUG_MENU_ENABLE")]
	private void CreateTexture(){
		this.m_texture = new Texture2D(16,16);

		for(int y=0; y < this.m_texture.height; y++) {
			for(int x=0; x < this.m_texture.width; x++) {
				this.m_texture.SetPixel(x, y, Color.gray);
			}
		}
		this.m_texture.Apply();
	}

	/// <summary>
	/// Re-reads the open state from save data. It is called after every bulk change so that the
	/// per-item loop in drawMenu does not treat those items as user clicks and write them back.
	/// </summary>
	[Conditional("DEBUG_MENU_ENABLE")]
	private void Flush()
	{
		for (int i = 0; i < WaterGameSystemData.Instance.shopItemData.list.Count; i++)
		{
			if (WaterGameSystemData.Instance.saveData.GetOpenElement(WaterGameSystemData.Instance.shopItemData.list[i]) != null)
			{
				checkBoxList[i] = true;
			}
			else
			{
				checkBoxList[i] = false;
			}
			checkBoxListLast[i] = checkBoxList[i];
		}
	}

	[Conditional("DEBUG_MENU_ENABLE")]
	private void drawMenu()
	{
		if (isEnableMenu)
		{
			GUIUtility.ScaleAroundPivot(new Vector2(1.3f, 1.3f), Vector2.zero);

			GUIStyle rootStyle = new GUIStyle();
			rootStyle.normal.background	 = m_texture;
			GUILayout.BeginVertical(rootStyle);

			scrollPos = GUILayout.BeginScrollView(scrollPos); 

			GUILayout.Space (10);

			// 閉じるボタン
			if (GUILayout.Button("CLOSE"))
			{
				isEnableMenu = false;
			}

			GUILayout.BeginHorizontal();
			{
				if (GUILayout.Button("通貨フルオープン"))
				{
					WaterGameSystemData.Instance.saveData.OpenElement(WaterGameSystemData.Instance.shopItemData.GetParamFromType("Available_Yen"));
					WaterGameSystemData.Instance.saveData.OpenElement(WaterGameSystemData.Instance.shopItemData.GetParamFromType("Available_Dollar"));
					WaterGameSystemData.Instance.saveData.OpenElement(WaterGameSystemData.Instance.shopItemData.GetParamFromType("Available_Euro"));

					Flush();
				}

				if (GUILayout.Button("アイテムフルオープン"))
				{
					foreach (ShopItemData.Param item in WaterGameSystemData.Instance.shopItemData.list)
					{
						WaterGameSystemData.Instance.saveData.OpenElement(item);

						WaterGameSystemData.Instance.saveData.AddGamePoint(item.elementID, 0, WaterGameSystemData.Instance.gamePointData.GetPriorityFromType(item.elementID));
					}

					Flush();
				}

				if (GUILayout.Button("幸せポイント+10000"))
				{
					WaterGameSystemData.Instance.saveData.AddGamePoint("Point", 10000, WaterGameSystemData.Instance.gamePointData.GetPriorityFromType("Point"));

					Flush();
				}
			}
			GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal();
			{
				// Parsed on every pass. Text that is not an integer, including an empty field,
				// sets addPoint to 0, so the field redraws as 0.
				string strPoint = GUILayout.TextField(addPoint.ToString(), GUILayout.Width (100));

				int parsePoint = addPoint;
				if (int.TryParse(strPoint, out parsePoint) == true)
				{
					addPoint = parsePoint;
				}
				else
				{
					addPoint = 0;
				}

				if (GUILayout.Button("←個すべてのアイテムを足す"))
				{
					foreach (GamePointData.Param param in WaterGameSystemData.Instance.gamePointData.list)
					{
						WaterGameSystemData.Instance.saveData.AddGamePoint(param.type, addPoint, WaterGameSystemData.Instance.gamePointData.GetPriorityFromType(param.type));
					}

					Flush();
				}
			}
			GUILayout.EndHorizontal();

			GUILayout.BeginVertical(GUI.skin.box);
			GUILayout.Label("デバッグ機能");

			GUILayout.BeginHorizontal();
			{
				WaterGameSystemData.Instance.bgmEnable = GUILayout.Toggle(WaterGameSystemData.Instance.bgmEnable, "BGM ON/OFF");

				// The toggle is drawn from the ads manager's current state, and EnableBanner or
				// DisableBanner is called on every GUI pass while the menu is open.
				bool beforeDrawBanner = appearChara.m_adsManager.GetComponent<adsManager>().IsEnableBanner();
				bool afterDrawBanner = GUILayout.Toggle(beforeDrawBanner, "バナー表示");
				if(afterDrawBanner)
				{
					appearChara.m_adsManager.GetComponent<adsManager>().EnableBanner();
				}
				else
				{
					appearChara.m_adsManager.GetComponent<adsManager>().DisableBanner ();
				}
			}
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();

			bool isLineEnd = false;
			GUILayout.BeginVertical(GUI.skin.box);
			GUILayout.Label("個別オープン/クローズ");
			for (int i = 0; i < WaterGameSystemData.Instance.shopItemData.list.Count; i++)
			{
				// Lays the items out three per row: a row opens at indices 0, 3, 6 and closes at
				// 2, 5, 8. With 7 items, rows 0–2 and 3–5 close inside the loop, item 6 leaves
				// isLineEnd false, and the check after the loop closes that last row.
				if ((i % 3) == 0)
				{
					isLineEnd = false;
					GUILayout.BeginHorizontal();
				}
				checkBoxList[i] = GUILayout.Toggle(checkBoxList[i], WaterGameSystemData.Instance.shopItemData.list[i].nameJpn);
				if ((i % 3) == 2)
				{
					isLineEnd = true;
					GUILayout.EndHorizontal();
				}

				// Only a changed box writes to save data: checking it opens the element and adds
				// zero points under its elementID, and unchecking it closes the element.
				if (checkBoxListLast[i]  != checkBoxList[i])
				{
					if (checkBoxList[i] == true)
					{
						WaterGameSystemData.Instance.saveData.OpenElement(WaterGameSystemData.Instance.shopItemData.list[i]);

						WaterGameSystemData.Instance.saveData.AddGamePoint(WaterGameSystemData.Instance.shopItemData.list[i].elementID, 0, WaterGameSystemData.Instance.gamePointData.GetPriorityFromType(WaterGameSystemData.Instance.shopItemData.list[i].elementID));
					}
					else
					{
						WaterGameSystemData.Instance.saveData.CloseElement(WaterGameSystemData.Instance.shopItemData.list[i]);
					}
				}
				checkBoxListLast[i] = checkBoxList[i];
			}
			if (isLineEnd == false)
			{
				GUILayout.EndHorizontal();
			}
			GUILayout.EndVertical();


			GUILayout.BeginVertical(GUI.skin.box);
			GUILayout.Label("シミュレータ");

			GUILayout.BeginHorizontal();
			// These work as radio buttons. A toggle that is true clears the other two before they
			// are drawn, so clicking dollar while yen is on sets dollar true and then clears yen
			// and euro.
			toggleYen = GUILayout.Toggle(toggleYen, "円");
			if (toggleYen)
			{
				toggleDollar = false;
				toggleEuro = false;
			}
			toggleDollar = GUILayout.Toggle(toggleDollar, "ドル");
			if (toggleDollar)
			{
				toggleYen = false;
				toggleEuro = false;
			}
			toggleEuro = GUILayout.Toggle(toggleEuro, "ユーロ");
			if (toggleEuro)
			{
				toggleDollar = false;
				toggleYen = false;
			}
			GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal();
			GUILayout.Label("プレイ回数");
			string strPlayCount = GUILayout.TextField(playCount.ToString(), GUILayout.Width (250));

			int parsePlayCount = playCount;
			// Unparsable text falls back to 1 here and for the stage count below, unlike addPoint,
			// which falls back to 0.
			if (int.TryParse(strPlayCount, out parsePlayCount) == true)
			{
				playCount = parsePlayCount;
			}
			else
			{
				playCount = 1;
			}
			GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal();
			GUILayout.Label("ステージクリア数");
			string strStageCount = GUILayout.TextField(stageCount.ToString(), GUILayout.Width (250));

			int parseStageCount = playCount;
			if (int.TryParse(strStageCount, out parseStageCount) == true)
			{
				stageCount = parseStageCount;
			}
			else
			{
				stageCount = 1;
			}
			GUILayout.EndHorizontal();

			if (GUILayout.Button("シミュレート"))
			{
				// The currency is Yen if that toggle is on, else Dollar if that one is on, else
				// Euro, so Euro is also used when all three are off.
				appearChara.Simulate(playCount, stageCount, toggleYen ? CurrencyType.Yen : (toggleDollar ? CurrencyType.Dollar : CurrencyType.Euro));
				WaterGameSystemData.Instance.SortTmpGamePoint();
			}

			for (int i = 0; i < WaterGameSystemData.Instance.tmpGamePoint.Count; i++)
			{
				GUILayout.BeginHorizontal();
				GUILayout.Label(WaterGameSystemData.Instance.tmpGamePoint[i].pointName);
				// The return value of this text field is ignored, so typed edits are discarded on
				// the next pass.
				GUILayout.TextField(WaterGameSystemData.Instance.tmpGamePoint[i].pointNum.ToString(), GUILayout.Width(200));
				GUILayout.EndHorizontal();
			}


			GUILayout.EndVertical();

			GUILayout.EndScrollView();

			GUILayout.EndVertical();
		}
	}

	public void OpenDebugWindow()
	{
		isEnableMenu = true;
	}
}
