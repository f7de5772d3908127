/*
 * Tests the save data across restarts: the default save made when no file exists, and a game's
 * save that a later Boot and RequestLoad read back. The load callback only runs after two frames.
 */
using UnityEngine;
using Xunit;

public class SaveDataTests : GameTest
{
	[Fact]
	public void WithoutASaveFileTheDefaultSaveOpensTheLanguagesCurrency()
	{
		// A French device gets the default save with only Available_Euro opened and the single
		// Point tally.
		Boot(SystemLanguage.French);
		bool? loaded = null;
		Sys.RequestLoad(b => loaded = b);
		Host.Frame();
		Host.Frame();
		Assert.False(loaded);
		Assert.Equal(new[] { CurrencyType.Yen, CurrencyType.Dollar, CurrencyType.Euro }, Save.currencyList.ConvertAll(c => c.type));
		Assert.Equal("Point", Assert.Single(Save.pointList).pointName);
		Assert.Equal("Available_Euro", Assert.Single(Save.openElementList).elementID);
	}

	[Fact]
	public void AGameSavedAtTimeOverIsBackAfterARestart()
	{
		Boot();
		Play(1);
		TimeOver();
		ulong total = Save.GetCurrency(CurrencyType.Dollar).total;
		Assert.True(total > 0);

		// Booting again in the same folder reads the file written at time over.
		Boot();
		Assert.Equal(total, Save.GetCurrency(CurrencyType.Dollar).total);
		Assert.Equal(total, Save.GetCurrency(CurrencyType.Dollar).best);
		Assert.Equal(10, Save.GetGamePoint("Point"));
		Assert.True(Save.viewTutorial1 && Save.viewTutorial2 && Save.viewTutorial3);

		// The changed total is reverted by RequestLoad, which reads the file again and reports
		// true.
		Save.GetCurrency(CurrencyType.Dollar).total = 0;
		bool loaded = false;
		Sys.RequestLoad(b => loaded = b);
		Host.Frame();
		Host.Frame();
		Assert.True(loaded);
		Assert.Equal(total, Save.GetCurrency(CurrencyType.Dollar).total);
	}
}
