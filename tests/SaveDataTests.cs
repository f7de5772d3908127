using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveDataTests : System.IDisposable
{
	readonly string dir = Path.Combine(Path.GetTempPath(), "wf-save-" + System.Guid.NewGuid().ToString("N"));

	public void Dispose()
	{
		Assert.Empty(Host.exceptions);
		if (Directory.Exists(dir)) { Directory.Delete(dir, true); }
	}

	static WaterGameSystemData NewSystem()
	{
		GameObject go = new GameObject("WaterGameSystemData");
		go.SetActive(false);
		WaterGameSystemData sys = go.AddComponent<WaterGameSystemData>();
		sys.shopItemData = Resources.Load<ShopItemData>("Data/ShopItemData");
		sys.gamePointData = Resources.Load<GamePointData>("Data/GamePointData");
		sys.gameTextData = Resources.Load<GameTextData>("Data/GameTextData");
		go.SetActive(true);
		return sys;
	}

	void Boot(SystemLanguage language)
	{
		Host.Reset(dir, language);
		GameObject fade = new GameObject("Fade");
		Host.Set(fade.AddComponent<ScreenFadeManager>(), "fadeImage", new GameObject("FadeImage").AddComponent<Image>());
		NewSystem();
		Host.LoadScene();
	}

	[Theory]
	[InlineData(SystemLanguage.Japanese, "Available_Yen")]
	[InlineData(SystemLanguage.French, "Available_Euro")]
	[InlineData(SystemLanguage.English, "Available_Dollar")]
	public void WithoutASaveFileTheDefaultSaveOpensTheLanguagesCurrency(SystemLanguage language, string element)
	{
		Boot(language);
		WaterGameData save = WaterGameSystemData.Instance.saveData;
		Assert.Equal(new[] { CurrencyType.Yen, CurrencyType.Dollar, CurrencyType.Euro }, save.currencyList.ConvertAll(c => c.type));
		Assert.Equal("Point", Assert.Single(save.pointList).pointName);
		Assert.Equal(element, Assert.Single(save.openElementList).elementID);
	}

	[Fact]
	public void SavedDataIsLoadedByANewSystemAndByRequestLoad()
	{
		Boot(SystemLanguage.English);
		WaterGameSystemData sys = WaterGameSystemData.Instance;
		sys.saveData.AddGamePoint("Point", 123, 0);
		sys.saveData.currencyList[1].best = 4567;
		sys.saveData.OpenElement(sys.shopItemData.GetParamFromType("ScoreUp"));
		bool? saved = null;
		sys.RequestSave(ok => saved = ok);
		Host.Frame();
		Assert.True(saved);
		Assert.True(File.Exists(Path.Combine(dir, sys.saveDataFileName)));

		WaterGameSystemData loaded = NewSystem();
		Assert.Same(loaded, WaterGameSystemData.Instance);
		Assert.Equal(123, loaded.saveData.GetGamePoint("Point"));
		Assert.Equal(4567ul, loaded.saveData.GetCurrency(CurrencyType.Dollar).best);
		Assert.Equal(0.5f, loaded.saveData.GetElementAddParam("ScoreRate"));

		loaded.saveData.AddGamePoint("Point", 1, 0);
		loaded.RequestLoad(null);
		Host.Frame();
		Assert.Equal(123, loaded.saveData.GetGamePoint("Point"));
	}
}
