using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using LitJson;
using System;


/// <summary>
/// Water game system data. This component is Singleton.
/// </summary>
public class WaterGameSystemData : SingletonMonoBehaviour<WaterGameSystemData>
{
    /// <summary>
    /// Game state.
    /// </summary>
    public GameState state = GameState.Playing;

    // The state that Pause(false) goes back to.
    private GameState pausedState = GameState.Playing;

    /// <summary>
    /// Shop Item Data
    /// </summary>
    [SerializeField]
    public ShopItemData shopItemData;

    /// <summary>
    /// Game Point Data
    /// </summary>
    [SerializeField]
    public GamePointData gamePointData;

    /// <summary>
    /// Game text.
    /// </summary>
    [SerializeField]
    public GameTextData gameTextData;

    /// <summary>
    /// Currency type.
    /// </summary>
    public CurrencyType currencyType;

    /// <summary>
    /// Last score.
    /// </summary>
    public int playScore;

    /// <summary>
    /// Total time.
    /// </summary>
    public int playTimeSum;

	public enum Target
	{
		Japan,
		EU,
		USA
	}

	public Target defaultTarget;
	public SystemLanguage systemLanguage;


    /// <summary>
    /// The base score rate.
    /// </summary>
    public float baseScoreRate = 1f;

    /// <summary>
    /// The base time rate.
    /// </summary>
    public float baseTimeRate = 1f;

    /// <summary>
    /// The base power rate.
    /// </summary>
    public float basePowerRate = 1f;

    /// <summary>
    /// BGM flag.
    /// </summary>
    public bool bgmEnable = true;

    /// <summary>
    /// GPGS service flag.
    /// </summary>
    public bool enableGPGS = true;


	[SerializeField]
	public EveryplayController everyPlayController;

    /// <summary>
    /// Temporary game points of a current game. when the current game is over, points will be added.
    /// </summary>
    public List<WaterGamePoint> tmpGamePoint = new List<WaterGamePoint>();

    /// <summary>
    /// Save data of this game.
    /// </summary>
    public WaterGameData saveData = new WaterGameData();

    /// <summary>
    /// Save data manager to save. 
    /// </summary>
    public SaveDataUtility saveDataManager = new SaveDataUtility();

    /// <summary>
    /// Name of data to load and save.
    /// </summary>
    public readonly string saveDataFileName = "savedata.bin";

    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);

		// Must run before InitializeSaveData, which chooses the default shop item from
		// defaultTarget.
		CheckTargetArea();

        // Defaults are built first, then replaced wholesale if a saved file loads; a null result
        // keeps the defaults.
        InitializeSaveData();
        WaterGameData loaded = saveDataManager.Load<WaterGameData>(saveDataFileName);

        if (loaded != null)
        {
            saveData = loaded;
        }

        // Runs after loading so an older save lacking a currency type gets zero entries for types
        // 0 to 2.
        FixSaveData();

        ScreenFadeManager.Instance.FadeIn(0.5f, Color.black, null);
    }

    /// <summary>
    /// Requests to load data file.
    /// </summary>
    /// <param name="callback">Callback.</param>
    public void RequestLoad(Action<bool> callback)
    {
        if (!saveDataManager.IsLoading())
        {
            // The callback learns whether a saved file was loaded.
            StartCoroutine(saveDataManager.Load<WaterGameData>(saveDataFileName, data => {
                OnCompleteLoad(data);
                if (callback != null)
                {
                    callback(data != null);
                }
            }));
        }
    }

    /// <summary>
    /// Raises the complete load event.
    /// </summary>
    /// <param name="data">Data.</param>
    public void OnCompleteLoad(WaterGameData data)
    {
        // Without a saved file, the data in use stays, as in Awake.
        if (data != null)
        {
            saveData = data;
        }
    }

    /// <summary>
    /// Requests to save data file.
    /// </summary>
    /// <param name="callback">Callback.</param>
    public void RequestSave(Action<bool> callback)
    {
        if (!saveDataManager.IsSaving())
        {
            // A request made while a save is still running is dropped, and its callback is never
            // called.
            StartCoroutine(saveDataManager.Save<WaterGameData>(saveData, saveDataFileName, callback));
        }
    }

    /// <summary>
    /// Initializes the data of this game.
    /// </summary>
    public void InitializeSaveData()
    {
        saveData.soundMode = 0;

        // Creates entries for currency types 0, 1 and 2; it appends without clearing, so calling
        // this twice gives duplicates that GetCurrency resolves to the first match.
        for (int i = 0; i < 3; i++)
        {
            CurrencyParameter param = new CurrencyParameter();
            param.best = 0;
            param.total = 0;
            param.type = (CurrencyType)i;

            saveData.currencyList.Add(param);
        }

        WaterGamePoint point = new WaterGamePoint();
        // Assumes gamePointData.list has at least one entry; the first type becomes the starting
        // point.
        point.pointName = gamePointData.list[0].type;
        point.pointNum = 0;

        saveData.pointList.Add(point);


        // Only the open elements are cleared, so exactly one default currency item is open after
        // this.
        saveData.openElementList.Clear();

		// Select a shop item to open as default.
		if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.defaultTarget == Target.Japan)
		{
			saveData.OpenElement(shopItemData.GetParamFromType("Available_Yen"));
			
		}else if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.defaultTarget == Target.EU){
			saveData.OpenElement(shopItemData.GetParamFromType("Available_Euro"));
		}else{
			saveData.OpenElement(shopItemData.GetParamFromType("Available_Dollar"));
		}
    }

    /// <summary>
    /// Fixes the save data.
    /// </summary>
    public void FixSaveData()
    {
        for (int i = 0; i < 3; i++)
        {
            saveData.GetCurrency((CurrencyType)i);
        }
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        state = GameState.Title;

    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
    }

    void OnApplicationPause()
    {
        // Re-reads the device language whenever the app pauses or resumes, so defaultTarget
        // follows a language change; existing save data is not altered.
        CheckTargetArea();
    }

	private void CheckTargetArea()
	{
		systemLanguage = Application.systemLanguage;

		// Languages not listed here, including English, fall to the USA target.
		switch (systemLanguage)
		{
		case SystemLanguage.Japanese:
			{
				defaultTarget = Target.Japan;
				break;
			}
		case SystemLanguage.Dutch:
		case SystemLanguage.Finnish:
		case SystemLanguage.French:
		case SystemLanguage.German:
		case SystemLanguage.Greek:
		case SystemLanguage.Italian:
		case SystemLanguage.Latvian:
		case SystemLanguage.Lithuanian:
		case SystemLanguage.Portuguese:
		case SystemLanguage.Slovak:
		case SystemLanguage.Slovenian:
		case SystemLanguage.Spanish:
			{
				defaultTarget = Target.EU;
				break;
			}
		default:
			{
				defaultTarget = Target.USA;
				break;
			}
		}

	}

    /// <summary>
    /// Reset this instance.
    /// </summary>
    public void Reset()
    {
        playScore = 0;
        playTimeSum = 0;
        // The "Point" entry is recreated right after clearing so it always exists during a game,
        // with the priority from gamePointData.
        tmpGamePoint.Clear();
        GetTmpGamePoint("Point").pointNum = 0;
    }

    /// <summary>
    /// Gets the temporary data of a game point by the point name.
    /// </summary>
    /// <returns>The temporary data of a game point.</returns>
    /// <param name="name">Name of a point.</param>
    public WaterGamePoint GetTmpGamePoint(string name)
    {
        WaterGamePoint param = null;

        foreach (WaterGamePoint p in tmpGamePoint)
        {
            if (p.pointName == name)
            {
                param = p;
                break;
            }
        }

        if (param == null)
        {
            param = new WaterGamePoint();
            param.pointName = name;
            param.pointNum = 0;
            param.sortPriority = gamePointData.GetPriorityFromType(name);
            tmpGamePoint.Add(param);
        }

        return param;
    }

    /// <summary>
    /// Flushs data of a temporary point to the save data.
    /// </summary>
    public void FlushTmpGamePoint()
    {
        // Adds every temporary point into the save; the temporary list is not cleared here, so
        // flushing twice adds the points twice.
        foreach (WaterGamePoint p in tmpGamePoint)
        {
            saveData.AddGamePoint(p.pointName, p.pointNum, p.sortPriority);
        }
    }

    /// <summary>
    /// Sort the data of a temporary game point.
    /// </summary>
    public void SortTmpGamePoint()
    {
        tmpGamePoint.Sort(new WaterGameData.ParamCompare());
    }

    /// <summary>
    /// Pause this instance.
    /// </summary>
    public void Pause()
    {
        // Toggles between Playing and Pause; in any other state, such as Title, it does nothing.
        if (state == GameState.Playing)
        {
            Pauser.Pause();
            state = GameState.Pause;
        }
        else if (state == GameState.Pause)
        {		
            Pauser.Resume();
            state = GameState.Playing;
        }
    }

    /// <summary>
    /// Determines whether this game pausing.
    /// </summary>
    /// <returns><c>true</c> if this instance is pause; otherwise, <c>false</c>.</returns>
    public bool IsPause()
    {
        return state == GameState.Pause;
    }

    /// <summary>
    /// Pause this instance.
    /// </summary>
    /// <param name="pause">Pause flag.</param>
    public void Pause(bool pause)
    {
        // Unlike the toggle, this sets the state regardless of the current one.
        if (pause)
        {
            Pauser.Pause();
            pausedState = state;
            state = GameState.Pause;
        }
        else
        {		
            Pauser.Resume();
            state = pausedState;
        }
    }

    /// <summary>
    /// Checks the progress of Game Service.
    /// </summary>
    /// <returns><c>true</c>, if progress was checked, <c>false</c> otherwise.</returns>
    public bool CheckProgress()
    {
        // True when at least one achievement was reported; results of the reports are ignored.
        bool reported = false;
        if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetOpenElement("PowerD") != null)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_POWERD", 100.0f, (success) =>
            {
            });
            reported = true;
        }
        if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetOpenElement("WorldPiece") != null)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_WORLDPIECE", 100.0f, (success) =>
            {
            });
            reported = true;
        }

        if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetGamePoint("Book") > 0)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_BOOK", 100.0f, (success) =>
            {
            });
            reported = true;
        }
        if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetGamePoint("CarSports") > 0)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_CARSPORTS", 100.0f, (success) =>
            {
            });
            reported = true;
        }
        if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetGamePoint("Diamond") > 0)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_DIAMOND", 100.0f, (success) =>
            {
            });
            reported = true;
        }
        if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetGamePoint("Partner") > 0)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_PARTNER", 100.0f, (success) =>
            {
            });
            reported = true;
        }
        if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetGamePoint("Tank") > 0)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_TANK", 100.0f, (success) =>
            {
            });
            reported = true;
        }
        if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetGamePoint("SpaceShuttle") > 0)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_SPACESHUTTLE", 100.0f, (success) =>
            {
            });
            reported = true;
        }
        if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetGamePoint("Earth") > 0)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_EARTH", 100.0f, (success) =>
            {
            });
            reported = true;
        }
        return reported;
    }
}
