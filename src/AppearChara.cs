/*
 * Runs the coin-fountain play loop for the GameObject this component sits on. Start handles the
 * sign-in prompt, background music and title buttons; StartStage and StartNextStage spawn coins as
 * children of this transform; Update watches the timer. Coins that leave a ±7 local box are
 * destroyed by CheckStageOut, which lowers itemCount through DecrementCharaCount. When the count
 * reaches zero, the timer stops and the next stage begins half a second later with more coins and
 * less time. When the timer runs out, Update runs the result step once, guarded by gameoverFlg,
 * and most shared state is read from and written to the WaterGameSystemData singleton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AppearChara : MonoBehaviour {
    [SerializeField]
    private PcSetting setting;

    [SerializeField]
    private GameObject[] yenPrefabs;

    [SerializeField]
    private GameObject[] dollarPrefabs;

    [SerializeField]
    private GameObject[] euroPrefabs;

    [SerializeField]
    private FountainManager fountainManager;

    //アプリケーション終了確認が表示されているか
    private bool isConfirmQuit = false;

    //このステージで登場するアイテム数
    private int itemCount;

    //最大でステージに配置可能なアイテム数
    private int itemMax;

    //何ステージ目（UI表示用）
    private int periodCount = 0;

    [SerializeField]
    private Score score;

    [SerializeField]
    private Timer timer;

    [SerializeField]
    private GameObject resultScreen;

    [SerializeField]
    private GameObject resultList;

    //BGM
    public AudioClip audioBgm;

    //タイマー終了時の音
    public AudioClip audioClip1;

    //ゲーム設定用BGM管理クラス
    private AudioSource audioSource;

    //広告画面と、広告取得用スクリプト
    [SerializeField]
    private GameObject tabCotents;
    [SerializeField]
    private ControlTab3 controlTab3;
    [SerializeField]
    private GameObject m_adsManagerPrefab;
    /// <summary>
    /// Created from m_adsManagerPrefab in Awake. The retry, title and shop buttons route through
    /// its interstitial, so those handlers must not run before Awake.
    /// </summary>
    public GameObject m_adsManager;

    //フェードインマネージャー
    [SerializeField]
    private GameObject m_fadeManager;
    //プレイヤー情報（クリア回数、スコア）
    [SerializeField]
    private GameObject m_playerInfo;


    //TitleFrame用
    [SerializeField]
    private UnityEngine.UI.Button playYen;
    [SerializeField]
    private UnityEngine.UI.Button playDollar;
    [SerializeField]
    private UnityEngine.UI.Button playEuro;
    [SerializeField]
    private UnityEngine.UI.Button playQuit;
    [SerializeField]
    private UnityEngine.GameObject m_titleLogoJpn;
    [SerializeField]
    private UnityEngine.GameObject m_titleLogoEng;
    [SerializeField]
    private UnityEngine.GameObject m_iconRating;
    [SerializeField]
    private UnityEngine.GameObject m_iconPower;
    [SerializeField]
    private UnityEngine.GameObject m_iconTime;
    [SerializeField]
    private UnityEngine.UI.Text versionText;

    /// <summary>
    /// Filled by SetupMoneyPrefabs as two parallel lists, so index i in extraPrefabs and index i in
    /// extraPrefabsInfo describe the same unlocked item. SelectExtraFromRarity and RandomAppear
    /// rely on this pairing.
    /// </summary>
    private List<GameObject> extraPrefabs = new List<GameObject>();
    private List<ShopItemData.Param> extraPrefabsInfo = new List<ShopItemData.Param>();
    
    //パーティクルの生成時の速度
    private float power = 1f;

    #region ステージ調整用パラメータ

    //ステージクリア時に減る秒数
    [SerializeField, Header("--------ステージ調整パラメータ--------"), Tooltip("ステージクリア時に減る秒数")]
    private float timeCoefficient = -3f;

    //開始時の制限プレイ時間
    [SerializeField, Tooltip("開始時の制限プレイ時間")]
    private float baseTime = 60f;

    //最小制限プレイ時間（これより短くなりません）
    [SerializeField, Tooltip("最小制限プレイ時間（これより短くなりません）")]
    private float minTime = 10f;

    //開始時コイン数
    [SerializeField, Tooltip("開始時コイン数"), Space(15f)]
    private int defaultItemMax = 8;
    //ステージクリア時に減増えるコインの数
    [SerializeField, Tooltip("ステージクリア時に減増えるコインの数")]
    private int addItemCount = 1;

    //最小コイン数。
    [SerializeField, Tooltip("最小コイン数。")]
    private int itemLimitMin = 8;

    //最大コイン数
    [SerializeField, Tooltip("最大コイン数")]
    private int itemLimitMax = 30;

    //最大制限プレイ時間
    private float maxTime = 60f;

    #endregion
    

    /// <summary>
    /// Static, so it is shared by every instance. It is set when the result step runs, and it is
    /// cleared only after a stage has finished spawning its coins. While it is true,
    /// DecrementCharaCount ignores removals, so coins falling off-screen after time-over cannot
    /// trigger a next stage.
    /// </summary>
    public static bool gameoverFlg = false;

    // Use this for initialization
    void Awake() {
        //Mobile版はフルスクリーンにしない方がいい感じ。
        //（この処理入れておかないとエディタでおかしなことが起きる）
        Screen.fullScreen = false;

        //バナー広告の生成
        m_adsManager = Instantiate(m_adsManagerPrefab);
        // The banner is requested on the freshly instantiated ads object, which stays referenced
        // in m_adsManager for the later interstitials.
        m_adsManager.GetComponent<adsManager>().RequestBanner();

        //フェードイン用オブジェクトの生成
        Instantiate(m_fadeManager);
        // Shows the build version from Application.version, for example "Ver 1.2".
        versionText.text = "Ver " + Application.version;
    }

    // Use this for initialization
    void Start () {
        //----ここからゲームをスタート---

        //GooglePlayGameServices認証処理
        if (!Social.localUser.authenticated) {
            // Asks the player only when the local user is not yet signed in. Yes enables the
            // service flag and authenticates, then syncs progress on success. No just turns the
            // flag off, so later leaderboard reporting in Update is skipped.
            AlertViewController.Show(
                    SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("COMFO"),
                    SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("GPGS_CHECK2"),
                    new AlertViewOptions() {
                        okButtonTitle = SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("YES"),
                        okButtonDelegate = () => {
                            SingletonMonoBehaviour<WaterGameSystemData>.Instance.enableGPGS = true;
                            GPGSUtility.Authenticate(new GPGSUtilityOptions() {
                                successDelegate = () => {
                                    SingletonMonoBehaviour<WaterGameSystemData>.Instance.CheckProgress();
                               }
                            });
                        },
                        cancelButtonTitle = SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("NO"),
                        cancelButtonDelegate = () => {
                            SingletonMonoBehaviour<WaterGameSystemData>.Instance.enableGPGS = false;
                        }
                    }
                );
        } else {
            // The player is already signed in, so the flag is enabled without asking, and
            // authentication runs again only to reach CheckProgress on success.
            SingletonMonoBehaviour<WaterGameSystemData>.Instance.enableGPGS = true;
            GPGSUtility.Authenticate(new GPGSUtilityOptions() {
                successDelegate = () => {
                    SingletonMonoBehaviour<WaterGameSystemData>.Instance.CheckProgress();
                }
            });
        }

        // audioSource is assigned only here. StartBgm, StopBgm and the result step all use it, so
        // none of them can run before Start.
        audioSource = this.gameObject.GetComponent<AudioSource>();
        audioSource.clip = audioBgm;
        audioSource.volume = 0.5f;
        audioSource.loop = true;

        //BGM開始処理
        StartBgm();

        //ゲームで登場するコインの数の初期値
        itemMax = defaultItemMax;


        //ゲームクリア回数（ゲームオーバーでクリアされます）
        periodCount = 0;

        // Orders and labels the title buttons before the first fountain layout is built.
        FlushButtonState();

        //噴水の生成等
        fountainManager.SetupFountains(0);
    }

    /// <summary>
    /// Orders the title buttons by the saved default region. Japan puts yen first, EU puts euro
    /// first, and any other target puts dollar first; quit always takes sibling index 3. Each
    /// currency button is then shown only if its matching open element exists in the save data, and
    /// the labels and logo follow the current text data and system language.
    /// </summary>
    public void FlushButtonState() {
        if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.defaultTarget == WaterGameSystemData.Target.Japan) {
            playYen.transform.SetSiblingIndex(0);
            playDollar.transform.SetSiblingIndex(1);
            playEuro.transform.SetSiblingIndex(2);
            playQuit.transform.SetSiblingIndex(3);
        } else if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.defaultTarget == WaterGameSystemData.Target.EU) {
            playEuro.transform.SetSiblingIndex(0);
            playDollar.transform.SetSiblingIndex(1);
            playYen.transform.SetSiblingIndex(2);
            playQuit.transform.SetSiblingIndex(3);
        } else {
            playDollar.transform.SetSiblingIndex(0);
            playEuro.transform.SetSiblingIndex(1);
            playYen.transform.SetSiblingIndex(2);
            playQuit.transform.SetSiblingIndex(3);
        }

        // GetOpenElement returning non-null is treated as the currency being unlocked; otherwise
        // the button is hidden, not disabled.
        if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetOpenElement("Available_Yen") != null) {
            playYen.gameObject.SetActive(true);
        } else {
            playYen.gameObject.SetActive(false);
        }
        if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetOpenElement("Available_Dollar") != null) {
            playDollar.gameObject.SetActive(true);
        } else {
            playDollar.gameObject.SetActive(false);
        }
        if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetOpenElement("Available_Euro") != null) {
            playEuro.gameObject.SetActive(true);
        } else {
            playEuro.gameObject.SetActive(false);
        }

        playYen.GetComponentInChildren<Text>().text = SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("P_YEN");
        playDollar.GetComponentInChildren<Text>().text = SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("P_DOL");
        playEuro.GetComponentInChildren<Text>().text = SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("P_EUR");
        playQuit.GetComponentInChildren<Text>().text = SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("QUIT");
        // Only Japanese system language gets the Japanese logo; every other language shows the
        // English one.
        if (Application.systemLanguage == SystemLanguage.Japanese) {
            m_titleLogoJpn.SetActive(true);
            m_titleLogoEng.SetActive(false);
        } else {
            m_titleLogoJpn.SetActive(false);
            m_titleLogoEng.SetActive(true);
        }

    }

    /// <summary>
    /// Rebuilds the unlockable extra-coin pool from scratch on each call. Both lists are cleared
    /// first, so repeated calls do not duplicate entries.
    /// </summary>
    public void SetupMoneyPrefabs() {
        extraPrefabs.Clear();
        extraPrefabsInfo.Clear();

        foreach (WaterGameOpenElement element in SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.openElementList) {
            ShopItemData.Param param = SingletonMonoBehaviour<WaterGameSystemData>.Instance.shopItemData.GetParamFromType(element.elementID);

            // Open elements with an empty prefab name, such as rate upgrades, add nothing to the
            // pool. This keeps the two lists the same length and in the same order.
            if (param.prefabName.Length > 0) {
                GameObject obj = Resources.Load("Balls/" + param.prefabName) as GameObject;
                extraPrefabs.Add(obj);
                extraPrefabsInfo.Add(param);
            }
        }
    }

    //通貨タイプごとのゲーム開始
    public void StartStage(int mode) {
        // The button's integer is cast straight to CurrencyType, so it must match that enum's
        // values.
        SingletonMonoBehaviour<WaterGameSystemData>.Instance.currencyType = (CurrencyType)mode;
        this.StartStage();
    }

    //ゲーム開始（ステージリセット。UIの更新。
    public void StartStage() {
        // The order here matters. SetupMoneyPrefabs must fill the extra pool before RandomAppear
        // draws from it, and ResetStage sets itemMax to 0, so itemMax has to be restored after it.
        m_playerInfo.gameObject.SetActive(true);

        SetupMoneyPrefabs();

        ResetStage();

        itemMax = defaultItemMax;
        periodCount = 0;

        // Each rate combines 1 with the upgrade total from the save. For example, a ScoreRate add
        // of 0.5 gives 1.5, and a TimeRate add of 0.2 gives 0.8, because time is subtracted.
        SingletonMonoBehaviour<WaterGameSystemData>.Instance.baseScoreRate = 1f + SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetElementAddParam("ScoreRate");
        SingletonMonoBehaviour<WaterGameSystemData>.Instance.baseTimeRate = 1f - SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetElementAddParam("TimeRate");
        SingletonMonoBehaviour<WaterGameSystemData>.Instance.basePowerRate = 1f + SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetElementAddParam("PowerRate");

        //メニューにアイコン表示
        if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.baseScoreRate > 1f) {
            // With a score rate of 1.5, the icon reads "x1.5". F1 keeps one decimal place, while
            // the power icon below uses F2.
            m_iconRating.SetActive(true);
            m_iconRating.GetComponentInChildren<Text>().text = "x" + SingletonMonoBehaviour<WaterGameSystemData>.Instance.baseScoreRate.ToString("F1");
        } else {
            m_iconRating.SetActive(false);
        }
        if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.basePowerRate > 1f) {
            m_iconPower.SetActive(true);
            m_iconPower.GetComponentInChildren<Text>().text = "x" + SingletonMonoBehaviour<WaterGameSystemData>.Instance.basePowerRate.ToString("F2");
        } else {
            m_iconPower.SetActive(false);
        }
        // The time icon shows only when a time reduction is active, meaning the rate is below 1.
        // It has no text.
        if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.baseTimeRate < 1f) {
            m_iconTime.SetActive(true);
        } else {
            m_iconTime.SetActive(false);
        }


        // periodCount was just set to 0, so the first stage always uses the stage-0 fountain
        // layout.
        fountainManager.SetupFountains(periodCount);
        
        // Switches the tab animator to its Options state as the game enters Playing.
        tabCotents.GetComponent<Animator>().SetTrigger("Options");
        SingletonMonoBehaviour<WaterGameSystemData>.Instance.state = GameState.Playing;

        // itemCount must be zeroed before spawning, because RandomAppear refuses to spawn once
        // itemCount reaches itemMax. This loop therefore creates exactly itemMax coins, 8 with the
        // default settings.
        itemCount = 0;
        for (int i = 0; i < itemMax; i++) {
            RandomAppear();
        }

        // Cleared only after all coins exist, so removals during spawning are not counted as
        // clears.
        gameoverFlg = false;

        PlayOneShotSe(0);

        // The first-stage tutorial appears once. Its flag is set only when the player presses OK.
        if (!SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.viewTutorial1) {
            StartCoroutine(RequestTutorial1());
        }
    }

    /// <summary>
    /// The time is computed from periodCount before it is incremented. With -3 per stage and 60
    /// base time, stage 0 gives 60, stage 5 gives 45, and stage 17 would give 9, which is clamped
    /// to the 10-second minimum. maxTime is not serialized, so it stays at 60.
    /// </summary>
    public void StartNextStage() {
        //ステージ経過に応じたプレイ時間に
        float time = timeCoefficient * periodCount + baseTime;
        time = Mathf.Clamp(time, minTime, maxTime);

        //タイマーのセット
        timer.SetTime(Mathf.Round(time));
        // Reverses the SetStop(true) made in DecrementCharaCount when the previous stage was
        // cleared.
        timer.SetInfinity(false);
        timer.SetStop(false);

        //ステージ経過に応じたコインの出現数。（回数が増えるほど数排出数判定）
        itemMax = Mathf.Clamp(itemMax + addItemCount, itemLimitMin, itemLimitMax);
        // itemMax grows by addItemCount and is clamped to 8..30. Starting from 8 with +1 per
        // clear, it reaches 30 after 22 clears and stays there. periodCount is capped at 999.
        periodCount = Mathf.Clamp((periodCount + 1), 0, 999);

        //噴水の切り替え
        fountainManager.SetupFountains(periodCount);

        //次のステージに行く場合は、各変数を更新する。

        itemCount = 0;
        //次ステージのアイテムを投入。
        for (int i = 0; i < itemMax; i++) {
            RandomAppear();
        }

        gameoverFlg = false;

        PlayOneShotSe(0);

        if (!SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.viewTutorial2) {
            StartCoroutine(RequestTutorial2());
        }
    }
    /// <summary>
    /// Waits half a second so the stage can appear before pausing. The game is unpaused and the
    /// tutorial marked as seen only when OK is pressed, so dismissing it another way leaves the
    /// game paused.
    /// </summary>
    private IEnumerator RequestTutorial1() {
        yield return new WaitForSeconds(0.5f);

        SingletonMonoBehaviour<WaterGameSystemData>.Instance.Pause(true);

        AlertViewController.Show(
                SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("TUTORIAL"),
                SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("TUT01"),
                new AlertViewOptions() {
                    okButtonTitle = SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("OK"),
                    okButtonDelegate = () => {
                        SingletonMonoBehaviour<WaterGameSystemData>.Instance.Pause(false);
                        SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.viewTutorial1 = true;
                    }
                }
            );
    }
    private IEnumerator RequestTutorial2() {
        yield return new WaitForSeconds(0.5f);

        SingletonMonoBehaviour<WaterGameSystemData>.Instance.Pause(true);

        AlertViewController.Show(
                SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("TUTORIAL"),
                SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("TUT02"),
                new AlertViewOptions() {
                    okButtonTitle = SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("OK"),
                    okButtonDelegate = () => {
                        SingletonMonoBehaviour<WaterGameSystemData>.Instance.Pause(false);
                        SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.viewTutorial2 = true;
                    }
                }
            );
    }
    /// <summary>
    /// Unlike the other two tutorials, this one sets no save flag. Update sets viewTutorial3 before
    /// starting it.
    /// </summary>
    private IEnumerator RequestTutorial3() {
        yield return new WaitForSeconds(0.5f);

        SingletonMonoBehaviour<WaterGameSystemData>.Instance.Pause(true);

        AlertViewController.Show(
                SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("TUTORIAL"),
                SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("TUT03"),
                new AlertViewOptions() {
                    okButtonTitle = SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("OK"),
                    okButtonDelegate = () => {
                        SingletonMonoBehaviour<WaterGameSystemData>.Instance.Pause(false);
                    }
                }
            );
    }

    /// <summary>
    /// Destroys every spawned child and resets the shared stage data, the timer and the score.
    /// Destroying children here does not go through DecrementCharaCount, so no stage clear is
    /// triggered. itemMax is left at 0, and callers that start play set it again.
    /// </summary>
    public void ResetStage() {

        //出現オブジェクトを削除
        foreach (Transform data in transform) {
            Destroy(data.gameObject);
        }

        itemMax = 0;

        //ステージ情報・プレイタイマーのリセット
        SingletonMonoBehaviour<WaterGameSystemData>.Instance.Reset();
        timer.Reset();
        score.ResetScore();
    }

    /// <summary>
    /// Plays only when the saved sound mode is 0 and the system's bgmEnable flag is set. The clip,
    /// volume and looping were configured in Start.
    /// </summary>
    public void StartBgm() {
        if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.soundMode == 0 && SingletonMonoBehaviour<WaterGameSystemData>.Instance.bgmEnable) {
            audioSource.Play();
        }
    }
    public void StopBgm() {
        audioSource.Stop();
    }

    // Update is called once per frame
    void Update() {
        // Stage processing runs in both Playing and Result, so coins still leaving the screen
        // after time-over keep being removed while the result screen shows.
        if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.state == GameState.Playing || SingletonMonoBehaviour<WaterGameSystemData>.Instance.state == GameState.Result) {
            //画面外に出たキャラを削除する
            CheckStageOut();

            //タイムオーバーになっているか
            if (timer.IsTimeOver()) {


                // The first frame after time-over does the whole result step and sets gameoverFlg.
                // Every later frame in Result takes the else branch instead.
                if (gameoverFlg == false) {
                    m_playerInfo.gameObject.SetActive(false);

                    gameoverFlg = true;

                    // Music stops even when sound is off; the time-up clip plays only when sound
                    // mode is 0.
                    audioSource.Stop();
                    if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.soundMode == 0) {
                        audioSource.PlayOneShot(audioClip1, 1f);
                    }

                    SingletonMonoBehaviour<WaterGameSystemData>.Instance.state = GameState.Result;

                    // The currency enum value is used directly as an index into currencyList, so
                    // the list order must follow the enum.
                    int type = (int)SingletonMonoBehaviour<WaterGameSystemData>.Instance.currencyType;
                    SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.currencyList[type].total += score.GetScore();

                    if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.currencyList[type].best < score.GetScore()) {
                        SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.currencyList[type].best = score.GetScore();
                    }

                    // Divisor that converts the score into reward points per currency. Yen uses
                    // 1030, dollar 950, euro 1060, and any other type 1000.
                    uint rate = 1000;
                    if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.currencyType == CurrencyType.Yen) {
                        rate = 1030;
                    } else if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.currencyType == CurrencyType.Dollar) {
                        rate = 950;
                    } else if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.currencyType == CurrencyType.Euro) {
                        rate = 1060;
                    }

                    // Integer division. For example, a yen score of 51,500 gives 51500 / 1030 = 50
                    // points, and a score of 5,000 gives 4, which is raised to the minimum of 10.
                    uint pt = score.GetScore() / rate;
                    if (pt < 10) {
                        pt = 10;
                    } else if(pt > int.MaxValue) {
                        // uint can exceed int.MaxValue, so larger values are clamped before the
                        // int cast below.
                        pt = 2000000000;
                    }

                    // The point result is written into the temporary "Point" entry, so the result
                    // list built next can display it before FlushTmpGamePoint commits the
                    // temporary points.
                    SingletonMonoBehaviour<WaterGameSystemData>.Instance.GetTmpGamePoint("Point").pointNum = (int)pt;

                    // Old point rows are removed before the score row and result rows are rebuilt,
                    // so replays do not stack up rows.
                    ResultListController list = resultList.GetComponent<ResultListController>();
                    list.DeletePointTextAll();

                    list.CreateScoreText(score.GetScore());
                    list.CreateResultTextAll();

                    SingletonMonoBehaviour<WaterGameSystemData>.Instance.FlushTmpGamePoint();

                    // The flag is set before the coroutine starts, so the third tutorial is
                    // recorded as seen even before it is shown.
                    if(!SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.viewTutorial3) {
                        SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.viewTutorial3 = true;
                        StartCoroutine(RequestTutorial3());
                    }

                    // A large activity indicator and a screen cover stay up until RequestSave
                    // calls back. The callback removes both, whatever its bool result.
                    Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
                    Handheld.StartActivityIndicator();
                    SingletonMonoBehaviour<ScreenCover>.Instance.Cover(true);
                    SingletonMonoBehaviour<WaterGameSystemData>.Instance.RequestSave((bool b) => {
                        Handheld.StopActivityIndicator();
                        SingletonMonoBehaviour<ScreenCover>.Instance.Cover(false);
                    });

                    // Reporting is attempted only if the player accepted sign-in or was already
                    // signed in at Start.
                    if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.enableGPGS) {
                        // The score is copied into a local before the asynchronous authentication,
                        // so the reported value is the score at time-over. The board used depends
                        // on the current currency.
                        uint thisResult = score.GetScore();
                        GPGSUtility.Authenticate(new GPGSUtilityOptions() {
                            successDelegate = () => {
                                Debug.Log(thisResult);
                                if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.currencyType == CurrencyType.Yen) {
                                    Social.ReportScore(thisResult, "YOUR_LEADERBOARD_ID_YEN", (bool success) => { });
                                } else if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.currencyType == CurrencyType.Dollar) {
                                    Social.ReportScore(thisResult, "YOUR_LEADERBOARD_ID_DOLLAR", (bool success) => { });
                                } else if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.currencyType == CurrencyType.Euro) {
                                    Social.ReportScore(thisResult, "YOUR_LEADERBOARD_ID_EURO", (bool success) => { });
                                }
                                SingletonMonoBehaviour<WaterGameSystemData>.Instance.CheckProgress();
                            }
                        });
                    }

                    resultScreen.GetComponent<ResultScreen>().FixButtonText();
                    resultScreen.SetActive(true);

                } else {
                    // Reached on every Result frame after the first, and starts a coroutine that
                    // only waits five seconds.
                    StartCoroutine(RequestStopRecording());
                }
            }
        }
        // On Android, holding Escape, Menu or Home opens the quit dialog. GetKey stays true while
        // held, so QuitApplication relies on isConfirmQuit to show only one dialog.
        if (Application.platform == RuntimePlatform.Android) {
            if (Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Menu)  || Input.GetKey(KeyCode.Home)) {
                QuitApplication();
                return;
            }
        }
    }
    IEnumerator RequestStopRecording() {
        yield return new WaitForSeconds(5f);
    }

    /// <summary>
    /// Checks this transform and all its descendants in local coordinates. Anything outside -7..7
    /// on x, or otherwise outside -7..7 on y, is destroyed and counted once through
    /// DecrementCharaCount.
    /// </summary>
    public void CheckStageOut() {
        Transform[] children = gameObject.GetComponentsInChildren<Transform>();

        foreach (Transform child in children) {
            Vector3 pos = child.localPosition;

            //-7より小さいか7より大きくなったら削除
            //左右
            if (-7f > pos.x || pos.x > 7f) {
                Destroy(child.gameObject);
                DecrementCharaCount();
            }
            else
                //上下
            if (-7f > pos.y || pos.y > 7f) {
                Destroy(child.gameObject);
                DecrementCharaCount();
            }
        }
    }

    /// <summary>
    /// Re-entry is blocked while the dialog is open. isConfirmQuit is cleared on cancel, or after
    /// the save completes on OK.
    /// </summary>
    public void QuitApplication() {
        if (this.isConfirmQuit) {return;}
        isConfirmQuit = true;

        // The pause state is recorded before pausing, so both buttons unpause only if this dialog
        // caused the pause. A game that was already paused stays paused.
        bool isPause = SingletonMonoBehaviour<WaterGameSystemData>.Instance.IsPause();
        if (!isPause) {
            SingletonMonoBehaviour<WaterGameSystemData>.Instance.Pause(true);
        }
        AlertViewController.Show(
            SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("EXIT"),
            SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("EXMES01"),
            new AlertViewOptions() {
                cancelButtonTitle = SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("CANCEL"),
                cancelButtonDelegate = () => {
                    if (!isPause) {
                        SingletonMonoBehaviour<WaterGameSystemData>.Instance.Pause(false);
                    }
                    isConfirmQuit = false;
                },
                okButtonTitle = SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("OK"),
                okButtonDelegate = () => {
                    // On OK, music stops if sound is on, the screen is covered, and the save is
                    // requested. Application.Quit runs only in the save callback, so data is
                    // written before exit.
                    if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.soundMode == 0)
                    {
                        audioSource.Stop();
                    }
                    if (!isPause) {
                        SingletonMonoBehaviour<WaterGameSystemData>.Instance.Pause(false);
                    }
                    SingletonMonoBehaviour<ScreenCover>.Instance.Cover(true);
                    SingletonMonoBehaviour<WaterGameSystemData>.Instance.RequestSave((bool b) => {
                        SingletonMonoBehaviour<ScreenCover>.Instance.Cover(false);
                        Application.Quit();
                        isConfirmQuit = false;
                    });
                }
            }
        );
    }

    /// <summary>
    /// Spawns at most one coin per call, and only while itemCount is below itemMax. Every tenth
    /// spawn, where itemCount is 9, 19 or 29, takes an extra item if any are unlocked. Otherwise
    /// the coin comes from the current currency's prefab array, with any currency other than yen or
    /// dollar using the euro array.
    /// </summary>
    public void RandomAppear() {
        //アイテム生成時だけ使用する。それ以外はしない。

        if (itemCount < itemMax) {
            GameObject obj = null;
            GameObject charaPrefab = null;
            float width = 2f;
            float height = 0;
            //ノーマルコイン以外を引くか判定するフラグ
            int replaceScore = -1;

            //10番目の出現オブジェクトは拡張アイテムを出させる。
            if (itemCount % 10 == 9 && extraPrefabs.Count > 0) {
                // Extra items use the shop price as their score through replaceScore, instead of
                // the prefab's own score.
                int index = SelectExtraFromRarity(extraPrefabs, extraPrefabsInfo, SingletonMonoBehaviour<WaterGameSystemData>.Instance.currencyType);
                charaPrefab = extraPrefabs[index];
                replaceScore = extraPrefabsInfo[index].gettingPrice;
                // Extra items start one unit lower than normal coins, which start at height 0.
                // Both spread randomly across x in -2..2.
                height = -1f;
            } else if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.currencyType == CurrencyType.Yen) {
                charaPrefab = SelectFromRarity(yenPrefabs, SingletonMonoBehaviour<WaterGameSystemData>.Instance.currencyType);
            } else if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.currencyType == CurrencyType.Dollar) {
                charaPrefab = SelectFromRarity(dollarPrefabs, SingletonMonoBehaviour<WaterGameSystemData>.Instance.currencyType);
            } else {
                charaPrefab = SelectFromRarity(euroPrefabs, SingletonMonoBehaviour<WaterGameSystemData>.Instance.currencyType);
            }


            obj = CreateCharacter(charaPrefab, replaceScore);

            // Each axis is random in -1..1 and then normalized, so every coin gets the same speed,
            // power, in a random direction. A zero vector would normalize to zero and leave the
            // coin still.
            Vector2 direction = new Vector2(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f));
            Vector2 position = new Vector2(Random.Range(-width, width), height);

            obj.transform.localPosition = position;
            obj.GetComponent<Rigidbody2D>().velocity = direction.normalized * power;
            // Random spin around the z axis only, since this is a 2D scene.
            obj.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, Random.Range(0f, 360f)));

            itemCount++;
        }
    }

    //通貨のレア度で抽選。
    public GameObject SelectFromRarity(GameObject[] charaPrefab, CurrencyType type) {
        // Weighted draw. Each prefab's weight is its Rarity plus the currency bonus, clamped to
        // 1..1000, so no entry is impossible and none dominates past 1000. A random value in
        // 0..total is then located by walking the running sums.
        float[] rarityLists = new float[charaPrefab.Length];
        float totalRarity = 0;

        //リストに存在するアイテム含めた有りうる全アイテムのレアリティを足し合わせる
        for (int i = 0; i < charaPrefab.Length; i++) {
            CharacterParameter chara = charaPrefab[i].GetComponent<CharacterParameter>();
            rarityLists[i] = chara.Rarity + chara.GetRarityBonus(type);
            rarityLists[i] = Mathf.Clamp(rarityLists[i], 1, 1000);
            totalRarity += rarityLists[i];
        }

        //ランダムの描画位置を決める
        float random = Random.Range(0, totalRarity);

        //足し算をしていき、レアリティを確認する
        int index = 0;
        float sumRarity = 0; //レアリティの合計
        for (int i = 0; i < charaPrefab.Length; i++) {
            // For weights 10, 30 and 60, the total is 100. A draw of 35 skips the first interval,
            // 0..10, and the running sum becomes 10. It then lands in the second interval, 10..40,
            // so index 1 is chosen.
            if (sumRarity <= random && random < sumRarity + rarityLists[i]) {
                index = i;
                break;
            } else {
                sumRarity += rarityLists[i];
            }
        }

        // index starts at 0, so the first prefab is returned if no interval contains the draw. An
        // empty array would fail on this access.
        return charaPrefab[index];
    }
    /// <summary>
    /// Same weighted draw as SelectFromRarity, but it returns the index rather than the prefab. The
    /// caller can then read the matching shop entry's price from the parallel info list.
    /// </summary>
    public int SelectExtraFromRarity(List<GameObject> charaPrefab, List<ShopItemData.Param> prefabsInfo, CurrencyType type) {
        float[] rarityLists = new float[charaPrefab.Count];
        float totalRarity = 0;

        for (int i = 0; i < charaPrefab.Count; i++) {
            CharacterParameter chara = charaPrefab[i].GetComponent<CharacterParameter>();
            // The rarity comes from the prefab's CharacterParameter, but the currency bonus comes
            // from the shop data, not from the character.
            rarityLists[i] = chara.Rarity + prefabsInfo[i].GetRarityBonus(type);
            rarityLists[i] = Mathf.Clamp(rarityLists[i], 1, 1000);
            totalRarity += rarityLists[i];
        }
        //ランダムの描画位置を決める
        float random = Random.Range(0, totalRarity);

        //足し算をしていき、レアリティを確認する
        int index = 0;
        float sumRarity = 0; //レアリティの合計
        for (int i = 0; i < charaPrefab.Count; i++) {
            if (sumRarity <= random && random < sumRarity + rarityLists[i]) {
                index = i;
                break;
            } else {
                sumRarity += rarityLists[i];
            }
        }

        return index;
    }

    /// <summary>
    /// Instantiates the prefab as a child of this transform, which is what lets CheckStageOut and
    /// ResetStage find it. The local position is reset to the origin, and RandomAppear repositions
    /// it afterwards.
    /// </summary>
    public GameObject CreateCharacter(GameObject charaPrefab, int replaceScore = -1) {
        GameObject character = Instantiate(charaPrefab);
        character.transform.parent = transform;
        character.transform.localPosition = Vector3.zero;

        // The default of -1 keeps the prefab's own score, and any value of 0 or more overrides it.
        // Extra items pass their shop price here.
        if (replaceScore >= 0) {
            CharacterParameter chara = character.GetComponent<CharacterParameter>();
            chara.SetScore(replaceScore);
        }

        return character;
    }

    /// <summary>
    /// Called once per destroyed coin. itemCount never goes below 0, and it is ignored entirely
    /// after time-over. When the count reaches zero, the timer is frozen so the remaining time does
    /// not run out during the half-second delay before the next stage.
    /// </summary>
    public void DecrementCharaCount() {
        //ゲームオーバー時はなし
        if (gameoverFlg == false) {
            if (itemCount > 0) {
                itemCount -= 1;
            }

            // Each removal that leaves the count at zero starts its own RequestNextStage
            // coroutine.
            if (IsAllClear()) {
                timer.SetStop(true);
                StartCoroutine(RequestNextStage());
            }
        } 
    }

    /// <summary>
    /// The half-second delay lets the last coin's destruction finish before the next stage
    /// repopulates the stage.
    /// </summary>
    private IEnumerator RequestNextStage() {
        yield return new WaitForSeconds(0.5f);
        StartNextStage();
    }

    //生成オブジェクトがすべて削除されているか。
    public bool IsAllClear() {
        // Based on the counter, not on the children still present, so coins removed by other means
        // do not count unless they go through DecrementCharaCount.
        return itemCount == 0;
    }

    /// <summary>
    /// The stage restarts only from the interstitial's positive-button callback. The music is
    /// stopped and then started so it begins from its start.
    /// </summary>
    public void OnRetryButton() {
        m_adsManager.GetComponent<adsManager>().ShowInterstitial(
            new AdstirInterstitialOption {
                adStir_OnDialogPositiveButtonClick = () => {
                    resultScreen.SetActive(false);
                    StartStage();
                    audioSource.Stop();
                    StartBgm();
                }
            }
        );
    }

    /// <summary>
    /// Hides the player info and result screen, clears the stage, and sets the state to Title.
    /// Title is not Playing or Result, so Update stops stage processing.
    /// </summary>
    public void PrepareGoTitle() {
        m_playerInfo.gameObject.SetActive(false);
        resultScreen.SetActive(false);
        ResetStage();
        SingletonMonoBehaviour<WaterGameSystemData>.Instance.state = GameState.Title;

    }


    /// <summary>
    /// Same ad-gated pattern as retry, but it returns to the title and fires the Home animator
    /// trigger instead of restarting.
    /// </summary>
    public void OnGoTitleButton() {
        m_adsManager.GetComponent<adsManager>().ShowInterstitial(
            new AdstirInterstitialOption {
                adStir_OnDialogPositiveButtonClick = () => {
                    PrepareGoTitle();
                    tabCotents.GetComponent<Animator>().SetTrigger("Home");
                    audioSource.Stop();
                    StartBgm();
                }
            }
        );
    }

    /// <summary>
    /// Ad-gated like the other result buttons, but it opens the shop through controlTab3 rather
    /// than changing the game state here.
    /// </summary>
    public void OnGoShopButton() {
        m_adsManager.GetComponent<adsManager>().ShowInterstitial(
            new AdstirInterstitialOption {
                adStir_OnDialogPositiveButtonClick = () => {
                    resultScreen.SetActive(false);
                    controlTab3.StartShopMenu();
                    audioSource.Stop();
                    StartBgm();
                }
            }
        );
    }

    /// <summary>
    /// Plays only when sound mode is 0. It does nothing if the GameObject has no OneShotSound
    /// component.
    /// </summary>
    public  void PlayOneShotSe(int index) {
        if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.soundMode == 0) {
            OneShotSound oneshot = this.gameObject.GetComponent<OneShotSound>();
            if (oneshot != null) {
                oneshot.PlaySe(index);
            }
        }
    }

    /// <summary>
    /// Because of the Conditional attribute, calls to Simulate are compiled only when UNITY_EDITOR
    /// is defined. It estimates reward points without spawning anything, by repeating the spawn
    /// selection, scoring and itemMax growth of real play for playCount runs of clearCount stages
    /// each.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    public void Simulate(int playCount, int clearCount, CurrencyType type) {
        SetupMoneyPrefabs();

        SingletonMonoBehaviour<WaterGameSystemData>.Instance.Reset();
        uint pointTotal = 0;
        this.itemCount = 0;

        //繰り返し回数
        for (int p = 0; p < playCount; p++) {
            // Each run restarts from the default coin count and clears its own point total, but
            // the "Point" entry below accumulates across all runs.
            this.itemMax = defaultItemMax;
            this.periodCount = 0;
            pointTotal = 0;

            //クリア回数
            for (int c = 0; c < clearCount; c++) {

                this.itemCount = 0;

                for (int i = 0; i < itemMax; i++) {
                    if (this.itemCount < this.itemMax) {
                        GameObject charaPrefab = null;
                        int replaceScore = -1;

                        if (itemCount % 10 == 9 && extraPrefabs.Count >0) {
                            int index = SelectExtraFromRarity(extraPrefabs, extraPrefabsInfo, type);
                            charaPrefab = extraPrefabs[index];
                            replaceScore = extraPrefabsInfo[index].gettingPrice;
                        } else if(type == CurrencyType.Yen) {
                            charaPrefab = this.SelectFromRarity(yenPrefabs, type);
                        } else if (type == CurrencyType.Dollar) {
                            charaPrefab = this.SelectFromRarity(dollarPrefabs, type);
                        } else {
                            charaPrefab = this.SelectFromRarity(euroPrefabs, type);
                        }

                        CharacterParameter chara = charaPrefab.GetComponent<CharacterParameter>();

                        float rate = 1f;
                        // Random.Range with integers excludes the maximum, so it returns 0..99.
                        // Values 81..99 double the score, which is a 19 in 100 chance per coin.
                        if (Random.Range(0, 100) > 80) {
                            rate = 2f;
                        }
                        // For example, a 500-point coin doubled with a score rate of 1.5 adds
                        // 1500. The result is truncated to uint.
                        pointTotal += (uint)(((replaceScore >= 0 ? replaceScore : chara.GetScore()) * rate) * SingletonMonoBehaviour<WaterGameSystemData>.Instance.baseScoreRate);

                        // Characters with a non-empty type also add the multiplier, 1 or 2, to
                        // that type's temporary point counter.
                        if (chara.GetCharacterType().Length > 0) {
                            SingletonMonoBehaviour<WaterGameSystemData>.Instance.GetTmpGamePoint(chara.GetCharacterType()).pointNum += (int)rate;
                        }

                        this.itemCount++;
                    }
                }

                // Grows itemMax exactly as StartNextStage does, so later simulated stages hold
                // more coins, up to 30.
                this.itemMax = Mathf.Clamp(this.itemMax + this.addItemCount, this.itemLimitMin, this.itemLimitMax);
            }

                // The same currency rates as at game over are used here.
                uint rateTotal = 1000;
                // Uses the same per-currency divisors and the same 10 minimum and upper clamp as
                // the real result step, applied to this run's total.
                if (type == CurrencyType.Yen) {
                    rateTotal = 1030;
                } else if (type == CurrencyType.Dollar) {
                    rateTotal = 950;
                } else if (type == CurrencyType.Euro) {
                    rateTotal = 1060;
                }

                uint pt = pointTotal / rateTotal;
                if (pt < 10) {
                    pt = 10;
                } else if (pt > int.MaxValue) {
                    pt = 2000000000;
                }

                // Added with += rather than set, so after the loop the "Point" entry holds the sum
                // over all runs.
                SingletonMonoBehaviour<WaterGameSystemData>.Instance.GetTmpGamePoint("Point").pointNum += (int)pt;

        }
        
        // Left at zero after simulating, matching an empty stage.
        this.itemCount = 0;
    }
}
