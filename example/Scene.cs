/*
 * Builds the game's object tree in code. Helpers create objects and components, and Add writes
 * serialized fields through Host.Set. Build loads the data assets and registers sprites, prefabs
 * and resources. It then makes the play field, fountains, touch area, tabs, result screen,
 * options, shop, cover and debug objects, and wires AppearChara to them last. Objects that refer
 * to each other get one reference when they are created and the other later through Host.Set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene as the engine would load it: its objects, their serialized fields, the prefabs,
/// the resources and each button's handler. The example and the tests both use it.
/// </summary>
public class Scene
{
	public AppearChara appearChara;
	public Score score;
	public Timer timer;
	public FountainManager fountainManager;
	public List<Fountain> fountains = new List<Fountain>();
	public Button playYen, playDollar, playEuro, playQuit;
	public GameObject iconRating, iconPower, iconTime, titleLogoJpn, titleLogoEng;
	public GameObject resultScreen, playerInfo, pauseLayout, screenCover;
	public Button retryButton, titleButton, shopButton, buyButton, confirmButton, debugButton;
	public ResultListController resultList;
	public NavigationViewController navigation;
	public Text navigationTitle;
	public ShopItemTableViewController shopList;
	public ShopDetailViewController shopDetail;
	public ShopConfirmationViewController shopConfirmation;
	public Toggle homeTab, shopTab, optionsTab, pauseToggle, soundToggle, rankingToggle, trophyToggle;
	public DebugObject debugObject;
	public Dictionary<string, GameObject> extraItems = new Dictionary<string, GameObject>();

	/// <summary>
	/// A new device with the given language and save folder, the scene built and loaded (Awake).
	/// </summary>
	public static Scene Load(string persistentDataPath, SystemLanguage language)
	{
		// Host is reset before any object is made, so the new objects belong to a fresh device
		// with this folder and language.
		Host.Reset(persistentDataPath, language);
		Scene scene = new Scene();
		scene.Build();
		// Runs only after Build has set every field.
		Host.LoadScene();
		return scene;
	}

	/// <summary>
	/// Active by default; pass false for screens that start hidden.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.SetParent(parent);
		}
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Fields come in name/value pairs: Add&lt;CharacterParameter&gt;(go, "score", 1, "rarity",
	/// 400) makes two Host.Set calls. A trailing value without a pair is ignored, because the loop
	/// needs i + 1 &lt; Length.
	/// </summary>
	static T Add<T>(GameObject go, params object[] fields) where T : Component
	{
		T c = go.AddComponent<T>();
		for (int i = 0; i + 1 < fields.Length; i += 2) {
			Host.Set(c, (string)fields[i], fields[i + 1]);
		}
		return c;
	}

	static Text Label(string name, Transform parent, string text = "")
	{
		Text label = Add<Text>(Obj(name, parent));
		label.text = text;
		return label;
	}

	/// <summary>
	/// The caption is a child Text named "Text", empty at first, so Program.Print reports it under
	/// the button's name and Program.Click can match it. A null onClick adds no listener; the alert
	/// buttons rely on this, because AlertViewController adds their listeners itself.
	/// </summary>
	static Button MakeButton(string name, Transform parent, UnityEngine.Events.UnityAction onClick)
	{
		GameObject go = Obj(name, parent);
		Add<Image>(go);
		Button button = Add<Button>(go);
		Label("Text", go.transform);
		if (onClick != null) {
			button.onClick.AddListener(onClick);
		}
		return button;
	}

	/// <summary>
	/// The listener ignores the new value, so the action runs on every change, whether the toggle
	/// turns on or off.
	/// </summary>
	static Toggle MakeToggle(string name, string caption, Transform parent, UnityEngine.Events.UnityAction onChange)
	{
		Toggle toggle = Add<Toggle>(Obj(name, parent));
		Label("Text", toggle.transform, caption);
		toggle.onValueChanged.AddListener(isOn => onChange());
		return toggle;
	}

	/// <summary>
	/// Returns whatever Host.MakePrefab gives for the configured object, and callers keep that.
	/// </summary>
	static GameObject Body(string name, string tag, int score, int rarity, string charaType)
	{
		GameObject go = Obj(name);
		go.tag = tag;
		Add<Collider2D>(go).size = new Vector2(0.5f, 0.5f);
		Add<Rigidbody2D>(go);
		Add<CharacterParameter>(go, "score", score, "rarity", rarity, "charaType", charaType);
		return Host.MakePrefab(go);
	}

	static GameObject[] Coins(params object[] scoreAndRarity)
	{
		// Takes (name, score, rarity) triples and gives every coin an empty type. Twelve arguments
		// make four prefabs, and an incomplete triple at the end is dropped.
		GameObject[] coins = new GameObject[scoreAndRarity.Length / 3];
		for (int i = 0; i < coins.Length; i++) {
			coins[i] = Body((string)scoreAndRarity[i * 3], "Ball", (int)scoreAndRarity[i * 3 + 1], (int)scoreAndRarity[i * 3 + 2], "");
		}
		return coins;
	}

	static AudioClip Clip(string name, float length)
	{
		return new AudioClip { name = name, length = length };
	}

	void Build()
	{
		// These four assets are loaded first because the icons, the prefabs and several components
		// below take them as fields.
		ShopItemData shopItemData = Resources.Load<ShopItemData>("Data/ShopItemData");
		GamePointData gamePointData = Resources.Load<GamePointData>("Data/GamePointData");
		GameTextData gameTextData = Resources.Load<GameTextData>("Data/GameTextData");
		FountainLayoutData fountainLayoutData = Resources.Load<FountainLayoutData>("Data/FountainLayoutData");

		// Blank placeholder sprites for every icon name.
		List<string> iconNames = shopItemData.list.ConvertAll(p => p.iconName);
		iconNames.AddRange(gamePointData.list.ConvertAll(p => p.iconName));
		// The HashSet keeps each icon name once, so a name used by both a shop item and a point
		// type is registered only once.
		foreach (string iconName in new HashSet<string>(iconNames)) {
			Host.RegisterResource("UI/IconAtlas", new Sprite { name = iconName });
		}

		GameObject cameraObject = Obj("Main Camera");
		// The MainCamera tag makes this the scene's main camera.
		cameraObject.tag = "MainCamera";
		Add<Camera>(cameraObject);
		Transform canvas = Add<Canvas>(Obj("Canvas")).transform;

		// Prefabs.
		GameObject adsPrefab = Host.MakePrefab(Obj("AdsManager"));
		Add<adsManager>(adsPrefab);
		GameObject fadePrefab = Host.MakePrefab(Obj("FadeManager"));
		Add<ScreenFadeManager>(fadePrefab, "fadeImage", Add<Image>(Obj("FadeImage", fadePrefab.transform)));
		GameObject alertPrefab = Host.MakePrefab(Obj("AlertView"));
		Add<AlertViewController>(alertPrefab,
			"titleLabel", Label("AlertTitle", alertPrefab.transform),
			"messageLabel", Label("AlertMessage", alertPrefab.transform),
			"cancelButton", MakeButton("CancelButton", alertPrefab.transform, null),
			"okButton", MakeButton("OKButton", alertPrefab.transform, null));
		// Registered under the path that AlertViewController.Show loads.
		Host.RegisterResource("Prefabs/AlertView", alertPrefab);
		GameObject effectPrefab = Host.MakePrefab(Obj("Splash"));
		Add<ParticleAutoDeleter>(effectPrefab).lifetimeMax = 1.0f;
		GameObject waterFlowPrefab = Host.MakePrefab(Obj("WaterFlow"));
		Add<Collider2D>(waterFlowPrefab);
		Add<Rigidbody2D>(waterFlowPrefab);
		Add<WaterFlow>(waterFlowPrefab, "lifetimeMax", 1.0f);
		// Each shop item with a prefab name becomes a ball prefab with score 0, rarity 100 and the
		// item's elementID as its type. It is stored in extraItems and registered under "Balls/"
		// plus its name; a repeated name replaces the earlier entry.
		foreach (ShopItemData.Param param in shopItemData.list) {
			if (param.prefabName.Length > 0) {
				extraItems[param.prefabName] = Body(param.prefabName, "Ball", 0, 100, param.elementID);
				Host.RegisterResource("Balls/" + param.prefabName, extraItems[param.prefabName]);
			}
		}

		// The play field: coins appear under AppearChara, made before WaterGameSystemData so that the
		// fade manager it creates is awake first.
		GameObject appearObject = Obj("AppearChara");
		appearChara = appearObject.AddComponent<AppearChara>();
		Add<AudioSource>(appearObject);
		Add<OneShotSound>(appearObject, "audioClips", new List<AudioClip> { Clip("StageStart", 1.0f), Clip("Buy", 0.5f) });

		// PlayerInfo starts hidden, and Score and Timer sit on labels under it.
		playerInfo = Obj("PlayerInfo", canvas, false);
		score = Add<Score>(Label("Score", playerInfo.transform).gameObject);
		score.transTime = 0.5f;
		timer = Add<Timer>(Label("Timer", playerInfo.transform).gameObject);

		fountainManager = Add<FountainManager>(Obj("FountainManager"), "fountainLayout", fountainLayoutData);
		List<GameObject> fountainObjects = new List<GameObject>();
		// Makes Fountain1 to Fountain3 under FountainManager, each with two damage-text templates
		// on the canvas.
		for (int i = 1; i <= 3; i++) {
			GameObject f = Obj("Fountain" + i, fountainManager.transform);
			Add<Collider2D>(f).size = new Vector2(1.5f, 1.0f);
			GameObject text = Label("MoneyText" + i, canvas).gameObject;
			GameObject textX2 = Label("MoneyTextX2_" + i, canvas).gameObject;
			Add<DamageText>(text);
			Add<DamageText>(textX2);
			// The arguments are evaluated first, so EffectStarter and DamageTextManager are added
			// before Fountain. Only Fountain2 gets pointRate 2.0; the others get 1.0.
			fountains.Add(Add<Fountain>(f,
				"effectStarter", Add<EffectStarter>(f, "effectPrefab", effectPrefab),
				"appearCharaObj", appearChara,
				"score", score,
				"damageManager", Add<DamageTextManager>(f, "parentCanvas", canvas.GetComponent<Canvas>(), "baseTextObject", text, "baseTextX2Object", textX2),
				"pointRate", i == 2 ? 2.0f : 1.0f));
			fountainObjects.Add(f);
		}
		// Set after the loop so the list holds all three fountains.
		Host.Set(fountainManager, "fountains", fountainObjects);

		GameObject touchObject = Obj("TouchArea");
		touchObject.layer = LayerMask.NameToLayer("UI");
		touchObject.transform.position = new Vector3(0.0f, -3.0f, 0.0f);
		// The 7.2 by 12.8 collider is offset 3 units up from the object, which sits at y -3.
		Add<Collider2D>(touchObject, "size", new Vector2(7.2f, 12.8f), "offset", new Vector2(0.0f, 3.0f));
		Add<TouchArea>(touchObject, "waterShooterObject", Add<WaterShooter>(touchObject, "waterFlowPrefab", waterFlowPrefab));

		// The tab contents show one of Home (the title), Shop and Options at a time; the tab bar
		// switches them.
		Animator tabContents = Add<Animator>(Obj("TabContents", canvas));
		ControlTab3 controlTab3 = Add<ControlTab3>(Obj("ControlTab3", canvas), "tabContents", tabContents.gameObject);
		GameObject tabBar = Obj("TabBar", canvas);
		ToggleController tabController = Add<ToggleController>(tabBar, "tabContentController", tabContents.gameObject, "appearChara", appearChara);
		// Each toggle passes "Home", "Shop" or "Options" to ChangeTabContents; these match the
		// names of the children under TabContents.
		homeTab = MakeToggle("HomeTab", "Home", tabBar.transform, () => tabController.ChangeTabContents("Home"));
		shopTab = MakeToggle("ShopTab", "Shop", tabBar.transform, () => tabController.ChangeTabContents("Shop"));
		optionsTab = MakeToggle("OptionsTab", "Options", tabBar.transform, () => tabController.ChangeTabContents("Options"));
		Transform title = Obj("Home", tabContents.transform).transform;
		titleLogoJpn = Obj("TitleLogoJpn", title);
		titleLogoEng = Obj("TitleLogoEng", title);
		Transform titleButtons = Obj("TitleButtons", title).transform;
		// The yen, dollar and euro buttons start stages 0, 1 and 2.
		playYen = MakeButton("PlayYen", titleButtons, () => appearChara.StartStage(0));
		playDollar = MakeButton("PlayDollar", titleButtons, () => appearChara.StartStage(1));
		playEuro = MakeButton("PlayEuro", titleButtons, () => appearChara.StartStage(2));
		playQuit = MakeButton("PlayQuit", titleButtons, () => appearChara.QuitApplication());
		iconRating = Obj("IconRating", canvas, false);
		Label("Rate", iconRating.transform);
		iconPower = Obj("IconPower", canvas, false);
		Label("Rate", iconPower.transform);
		iconTime = Obj("IconTime", canvas, false);
		Add<Image>(iconTime);

		resultScreen = Obj("ResultScreen", canvas, false);
		// The row is made before the list because ResultListController takes it as textBase. It is
		// then moved under the list and deactivated, so the template row is never shown.
		GameObject row = Label("ResultRow", null).gameObject;
		Add<BitmapFontScaler>(row);
		resultList = Add<ResultListController>(Obj("ResultList", resultScreen.transform), "gamePointData", gamePointData, "textBase", row);
		row.transform.SetParent(resultList.transform);
		row.SetActive(false);
		retryButton = MakeButton("RetryButton", resultScreen.transform, () => appearChara.OnRetryButton());
		titleButton = MakeButton("TitleButton", resultScreen.transform, () => appearChara.OnGoTitleButton());
		shopButton = MakeButton("ShopButton", resultScreen.transform, () => appearChara.OnGoShopButton());
		Add<ResultScreen>(resultScreen, "retryButton", retryButton, "titleButton", titleButton, "shopButton", shopButton);

		Transform options = Obj("Options", tabContents.transform, false).transform;
		pauseLayout = Obj("PauseLayout", canvas, false);
		Label("PauseText", pauseLayout.transform, "PAUSE");
		// The lambda looks up pauseButton only when the toggle changes, so adding that component
		// on the next line is early enough. The sound, ranking and trophy toggles work the same
		// way.
		pauseToggle = MakeToggle("PauseToggle", "Pause", options, () => pauseToggle.GetComponent<pauseButton>().Pause());
		Add<pauseButton>(pauseToggle.gameObject, "pauseLayout", pauseLayout);
		soundToggle = MakeToggle("SoundToggle", "Sound", options, () => soundToggle.GetComponent<soundButton>().ChangeSoundMode());
		Add<soundButton>(soundToggle.gameObject, "appearCharaobj", appearChara);
		rankingToggle = MakeToggle("RankingToggle", "Ranking", options, () => rankingToggle.GetComponent<RankingButton>().DisplayRanking());
		Add<RankingButton>(rankingToggle.gameObject);
		trophyToggle = MakeToggle("TrophyToggle", "Trophy", options, () => trophyToggle.GetComponent<TrophyButton>().DisplayTrophy());
		Add<TrophyButton>(trophyToggle.gameObject);
		Text versionText = Label("Version", canvas);

		// The shop: a navigation stack over the list, the detail and the confirmation.
		Transform shop = Obj("Shop", tabContents.transform, false).transform;
		navigationTitle = Label("NavigationTitle", shop);
		navigation = Add<NavigationViewController>(Obj("ShopNavigation", shop), "titleLabel", navigationTitle);
		GameObject listObject = Obj("ShopList", shop);
		// This single cell, with an icon, a name and two price pairs, becomes the table's
		// cellBase.
		GameObject cell = Obj("ShopCell", listObject.transform);
		Add<Image>(cell);
		Add<Button>(cell);
		Add<ShopItemTableViewCell>(cell,
			"iconImage", Add<Image>(Obj("Icon", cell.transform)),
			"nameLabel", Label("Name", cell.transform),
			"priceIcon", Add<Image>(Obj("PriceIcon", cell.transform)),
			"priceLabel", Label("Price", cell.transform),
			"priceIcon2", Add<Image>(Obj("PriceIcon2", cell.transform)),
			"priceLabel2", Label("Price2", cell.transform));

		// The confirmation and detail views start hidden, and each has its own FlickChecker.
		GameObject confirmationObject = Obj("ShopConfirmation", shop, false);
		Add<FlickChecker>(confirmationObject);
		shopConfirmation = Add<ShopConfirmationViewController>(confirmationObject);
		confirmButton = MakeButton("ConfirmButton", confirmationObject.transform, () => shopConfirmation.OnPressConfirmButton());

		GameObject detailObject = Obj("ShopDetail", shop, false);
		Add<FlickChecker>(detailObject);
		shopDetail = Add<ShopDetailViewController>(detailObject);
		// The buy button is made before the detail's fields are set, because the detail's
		// buttonLabel is this button's caption.
		buyButton = MakeButton("BuyButton", detailObject.transform, () => shopDetail.OnPressBuyButton());
		Host.Set(shopDetail, "navigationView", navigation);
		Host.Set(shopDetail, "iconImage", Add<Image>(Obj("Icon", detailObject.transform)));
		Host.Set(shopDetail, "nameLabel", Label("Name", detailObject.transform));
		Host.Set(shopDetail, "descriptionLabel", Label("Description", detailObject.transform));
		Host.Set(shopDetail, "priceIcon", Add<Image>(Obj("PriceIcon", detailObject.transform)));
		Host.Set(shopDetail, "priceLabel", Label("Price", detailObject.transform));
		Host.Set(shopDetail, "priceIcon2", Add<Image>(Obj("PriceIcon2", detailObject.transform)));
		Host.Set(shopDetail, "priceLabel2", Label("Price2", detailObject.transform));
		Host.Set(shopDetail, "buttonLabel", buyButton.GetComponentInChildren<Text>());
		Host.Set(shopDetail, "baseColor", Color.white);
		Host.Set(shopDetail, "confirmaitonView", shopConfirmation);

		// Made after the detail view because it takes that view. The confirmation view and
		// ControlTab3 receive the list afterwards, which completes the circle of references.
		shopList = Add<ShopItemTableViewController>(listObject, "cellBase", cell, "shopItemData", shopItemData, "navigationView", navigation, "detailView", shopDetail);
		Host.Set(shopConfirmation, "shopItemTable", shopList);
		Host.Set(controlTab3, "shopItemTable", shopList);
		Host.Set(shopConfirmation, "navigationView", navigation);
		Host.Set(shopConfirmation, "messageLabel", Label("Message", confirmationObject.transform));
		Host.Set(shopConfirmation, "buttonLabel", confirmButton.GetComponentInChildren<Text>());
		Host.Set(shopConfirmation, "appearChara", appearChara);

		GameObject coverObject = Obj("ScreenCover", canvas);
		// The cover starts hidden, so nothing is covered when the scene loads.
		screenCover = Obj("Cover", coverObject.transform, false);
		Add<Image>(screenCover);
		Add<ScreenCover>(coverObject, "coverObject", screenCover);

		debugObject = Add<DebugObject>(Obj("DebugObject"), "appearChara", appearChara);
		debugButton = MakeButton("DebugButton", canvas, () => debugObject.OpenDebugWindow());

		GameObject systemObject = Obj("WaterGameSystemData");
		Add<WaterGameSystemData>(systemObject, "shopItemData", shopItemData, "gamePointData", gamePointData, "gameTextData", gameTextData);

		// Four coin prefabs per currency, given as (name, score, rarity); rarity falls as score
		// rises, from Yen1 with 1 and 400 down to Yen500 with 500 and 50.
		Host.Set(appearChara, "yenPrefabs", Coins("Yen1", 1, 400, "Yen10", 10, 300, "Yen100", 100, 200, "Yen500", 500, 50));
		Host.Set(appearChara, "dollarPrefabs", Coins("Cent1", 1, 400, "Cent10", 10, 300, "Cent25", 25, 200, "Dollar1", 100, 50));
		Host.Set(appearChara, "euroPrefabs", Coins("EuroCent10", 10, 400, "EuroCent50", 50, 300, "Euro1", 100, 200, "Euro2", 200, 50));
		appearChara.audioBgm = Clip("BGM", 120.0f);
		appearChara.audioClip1 = Clip("TimeUp", 2.0f);
		// PcSetting goes on AppearChara's own object and is then passed back to AppearChara as its
		// setting.
		Add<PcSetting>(appearObject);
		Host.Set(appearChara, "setting", appearObject.GetComponent<PcSetting>());
		// Wired last, once every object it refers to exists. Field names such as tabCotents must
		// match AppearChara's serialized fields exactly as spelled.
		Host.Set(appearChara, "fountainManager", fountainManager);
		Host.Set(appearChara, "score", score);
		Host.Set(appearChara, "timer", timer);
		Host.Set(appearChara, "resultScreen", resultScreen);
		Host.Set(appearChara, "resultList", resultList.gameObject);
		Host.Set(appearChara, "tabCotents", tabContents.gameObject);
		Host.Set(appearChara, "controlTab3", controlTab3);
		Host.Set(appearChara, "m_adsManagerPrefab", adsPrefab);
		Host.Set(appearChara, "m_fadeManager", fadePrefab);
		Host.Set(appearChara, "m_playerInfo", playerInfo);
		Host.Set(appearChara, "playYen", playYen);
		Host.Set(appearChara, "playDollar", playDollar);
		Host.Set(appearChara, "playEuro", playEuro);
		Host.Set(appearChara, "playQuit", playQuit);
		Host.Set(appearChara, "m_titleLogoJpn", titleLogoJpn);
		Host.Set(appearChara, "m_titleLogoEng", titleLogoEng);
		Host.Set(appearChara, "m_iconRating", iconRating);
		Host.Set(appearChara, "m_iconPower", iconPower);
		Host.Set(appearChara, "m_iconTime", iconTime);
		Host.Set(appearChara, "versionText", versionText);
	}
}
