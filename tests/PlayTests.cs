/*
 * Tests a running stage: the coins it spawns, scoring in fountains, the HUD and timer, water
 * shots, stage clears, and the results at time over. Own opens shop elements in the save before a
 * stage starts, and FlushButtonState then refreshes the title buttons for newly opened currencies.
 * Play and TimeOver from GameTest drive a stage through its tutorials to the result screen, and
 * Shown reads back the active Text objects by name prefix.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
	static void Own(params string[] elements)
	{
		foreach (string id in elements) { Save.OpenElement(Sys.shopItemData.GetParamFromType(id)); }
	}

	static string[] Shown(string name)
	{
		// Matching uses a name prefix, so clones such as "ResultRow(Clone)" and popups with a
		// suffix are all found.
		return Host.Active<Text>().Where(t => t.name.StartsWith(name)).Select(t => t.text).ToArray();
	}

	[Fact]
	public void AStageStartsWithTheCurrencysCoinsTheBonusIconsAndTutorialOne()
	{
		Boot();
		// Euro coins are available only because of the owned Available_Euro element, and the three
		// bonus elements bring up the x1.5, x1.25 and time icons.
		Own("Available_Euro", "ScoreUp", "PowerUp", "TimeSlow");
		scene.appearChara.FlushButtonState();
		Click(scene.playEuro);
		Assert.Equal(CurrencyType.Euro, Sys.currencyType);
		Assert.Equal(GameState.Playing, Sys.state);
		Assert.Equal(8, Coins().Length);
		Assert.All(Coins(), c => Assert.StartsWith("Euro", c.name));
		Assert.Equal("x1.5", Caption(scene.iconRating.transform));
		Assert.Equal("x1.25", Caption(scene.iconPower.transform));
		Assert.True(scene.iconTime.activeSelf);
		// TimeSlow shows the timer as infinite until tutorial 1 has been answered.
		Assert.Equal("TIME ∞", scene.timer.GetComponent<Text>().text);

		Host.Run(0.5f);
		Assert.Equal("Touch the screen to shoot water and push the coins into the fountains!", AlertText("AlertMessage"));
		Assert.Equal(GameState.Pause, Sys.state);
		Assert.Equal(0f, Time.timeScale);
		Answer(true);
		Assert.Equal(GameState.Playing, Sys.state);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Save.viewTutorial1);
	}

	[Fact]
	public void ACoinInTheDoubleFountainScoresTwiceWithTheX2PopupAndAnEffect()
	{
		Boot();
		Own("ScoreUp");
		Play(1);
		GameObject coin = Coins()[0];
		// The double fountain, at child 1, doubles the coin's score and ScoreUp multiplies it by
		// 1.5, truncated to int. For example, a score of 950 gives 2850.
		int value = (int)(coin.GetComponent<CharacterParameter>().GetScore() * 2 * 1.5f);
		Enter(1, coin);
		Host.Frame();
		Assert.False(coin);
		Assert.Equal(7, Coins().Length);
		// The popup shows cents as whole.cents, with the whole part left empty when it is 0. 2850
		// shows "28.50" and 45 shows ".45".
		Assert.Equal((value / 100 > 0 ? (value / 100).ToString() : "") + "." + (value % 100).ToString("D2"), Assert.Single(Shown("MoneyTextX2_2")));
		Text popup = Host.Active<Text>().Single(t => t.name.StartsWith("MoneyTextX2_2"));
		float y = popup.transform.position.y;
		Assert.Single(Host.Active<ParticleAutoDeleter>());
		Host.Run(0.25f);
		// After 0.25 s the popup has risen but is still fully opaque. By 0.55 s it is fading and
		// the HUD has counted up to the full value. By 0.75 s it is gone, while the particle
		// effect lasts until about 1.05 s.
		Assert.True(popup.transform.position.y > y);
		Assert.Equal(1f, popup.color.a);
		Host.Run(0.3f);
		Assert.InRange(popup.color.a, 0.01f, 0.99f);
		Assert.Equal((uint)value, scene.score.GetScore());
		Assert.Equal("MONEY ＄" + value / 100 + "." + (value % 100).ToString("D2"), scene.score.GetComponent<Text>().text);
		Host.Run(0.2f);
		Assert.False(popup);
		Assert.Single(Host.Active<ParticleAutoDeleter>());
		Host.Run(0.3f);
		Assert.Empty(Host.Active<ParticleAutoDeleter>());
	}

	[Fact]
	public void ATypedCoinAddsToItsTallyShowsYenWholeAndReportsItsAchievement()
	{
		Boot(SystemLanguage.Japanese, true);
		Play(0);
		// A Japanese boot with sign-in plays with yen. A typed CarSports item worth 20000 adds 1
		// to its tally, and the yen popup shows whole units with no decimal point.
		GameObject car = scene.appearChara.CreateCharacter(scene.extraItems["CarSports"], 20000);
		Enter(0, car);
		Host.Run(0.6f);
		Assert.Equal(1, Sys.GetTmpGamePoint("CarSports").pointNum);
		Assert.Equal(20000u, scene.score.GetScore());
		Assert.Equal(new[] { "20000" }, Shown("MoneyText1"));
		Assert.True(Logged("Social.ReportProgress ACHIEVEMENT_ID_CARSPORTS 100"));
	}

	[Fact]
	public void ClearingAStageStartsTheNextWithLessTimeMoreCoinsAnotherLayoutAndTutorialTwo()
	{
		Boot();
		Play(1);
		Transform fountain1 = scene.fountainManager.transform.GetChild(0);
		Assert.Equal(-1.5f, fountain1.localPosition.x);
		foreach (GameObject coin in Coins()) { Enter(0, coin); }
		Host.Run(0.6f);
		// Clearing stage 1 gives stage 2 one more coin (9), a time limit of 60 and fountain 1
		// moved from x -1.5 to -2.
		Assert.Equal(9, Coins().Length);
		Assert.Equal(60f, scene.timer.timeLimit);
		Assert.Equal(-2f, fountain1.localPosition.x);
		Host.Run(0.6f);
		Assert.Equal("Stage clear! The next stage is shorter and has more coins.", AlertText("AlertMessage"));
		Answer(true);

		// Coins moved below the field are removed, and that also counts as a clear. Stage 3 has 10
		// coins, a limit of 57, and fountain 1 back at -1.5.
		foreach (GameObject coin in Coins()) { coin.transform.localPosition = new Vector3(0f, -8f, 0f); }
		Host.Frame();
		Assert.Empty(Coins());
		Host.Run(0.6f);
		Assert.Equal(10, Coins().Length);
		Assert.Equal(57f, scene.timer.timeLimit);
		Assert.Equal(-1.5f, fountain1.localPosition.x);
	}

	[Fact]
	public void TheHudShowsMoneyPerCurrencyAndTheTimerCountsDownAtTheTimeRate()
	{
		Boot();
		Own("TimeSlow");
		Play(1);
		scene.score.score = 12345;
		foreach (CurrencyType type in new[] { CurrencyType.Yen, CurrencyType.Dollar, CurrencyType.Euro }) {
			Sys.currencyType = type;
			Host.Frame();
			// The array is indexed by (int)type, so Yen, Dollar and Euro must be 0, 1 and 2. 12345
			// cents shows whole for yen and as 123.45 for the other two.
			Assert.Equal(new[] { "MONEY ￥12345", "MONEY ＄123.45", "MONEY €123.45" }[(int)type], scene.score.GetComponent<Text>().text);
		}
		foreach (GameObject coin in Coins()) { Enter(0, coin); }
		Host.Run(0.6f);
		float before = scene.timer.time;
		Host.Run(0.3f);
		// With TimeSlow the timer runs at 0.8 of real time, so 0.3 s takes 0.24 off, checked to
		// three decimals.
		Assert.Equal(0.3f * 0.8f, before - scene.timer.time, 3);
		Assert.Equal("TIME " + scene.timer.time.ToString("f2"), scene.timer.GetComponent<Text>().text);
	}

	[Fact]
	public void TimeOverTotalsTheCurrencyConvertsPointsListsRowsSavesAndReportsTheScore()
	{
		Boot(SystemLanguage.English, true);
		Play(1);
		TimeOver();
		// All that was scored, the last coin's money too, though the HUD had not counted it up.
		uint money = scene.score.next_score;
		Assert.True(money > scene.score.score);
		Assert.Equal(money, Save.GetCurrency(CurrencyType.Dollar).total);
		Assert.Equal(money, Save.GetCurrency(CurrencyType.Dollar).best);
		// One game gives 10 points in the first round.
		Assert.Equal(10, Save.GetGamePoint("Point"));
		Assert.Equal(new[] { "THROWN IN ＄" + money / 100 + "." + (money % 100).ToString("D2"), "Point: 10 (+10)" }, Shown("ResultRow(Clone)"));
		Assert.Equal(new[] { "RETRY", "TITLE", "SHOP" }, new[] { scene.retryButton, scene.titleButton, scene.shopButton }.Select(Caption));
		Assert.True(File.Exists(Path.Combine(dir, "savedata.bin")));
		Assert.False(scene.screenCover.activeSelf);
		Assert.True(Logged("Social.ReportScore YOUR_LEADERBOARD_ID_DOLLAR " + money));
		Assert.Equal("Your money turns into points. Spend them in the shop!", AlertText("AlertMessage"));
		Answer(true);

		Click(scene.retryButton);
		Host.Run(0.6f);
		// The second round's Book tally of 3, added to the 2 already saved, gives the "Book: 5
		// (+3)" row. Skip(1) drops the money row, and no alert appears because the results
		// tutorial was already answered.
		Sys.GetTmpGamePoint("Book").pointNum = 3;
		Save.AddGamePoint("Book", 2, 1);
		TimeOver();
		Assert.Null(Alert());
		Assert.Equal(new[] { "Point: 20 (+10)", "Book: 5 (+3)" }, Shown("ResultRow(Clone)").Skip(1));
	}

	[Fact]
	public void PointsAreTheScoreDividedByTheCurrencyRate()
	{
		Boot();
		Own("Available_Yen", "Available_Euro");
		scene.appearChara.FlushButtonState();
		foreach (int currency in new[] { 0, 1, 2 }) {
			Play(currency);
			TimeOver(1000000);
			// Points are the final money divided by the currency's rate, as an integer. 1000000
			// gives 970 for yen (rate 1030), 1052 for dollars (950) and 943 for euros (1060).
			Assert.Equal(new[] { 1000000 / 1030, 1000000 / 950, 1000000 / 1060 }[currency], Sys.GetTmpGamePoint("Point").pointNum);
			if (Alert() != null) { Answer(true); }
			Click(scene.titleButton);
		}
	}

	[Fact]
	public void AfterTheResultsRetryTitleAndShopGoThroughTheInterstitial()
	{
		Boot();
		Click(scene.shopTab);
		Click(scene.homeTab);
		Play(1);
		TimeOver();
		Answer(true);
		Assert.Equal(GameState.Result, Sys.state);
		Click(scene.retryButton);
		Assert.False(scene.resultScreen.activeSelf);
		Assert.Equal(GameState.Playing, Sys.state);
		Assert.Equal(8, Coins().Length);

		TimeOver();
		Click(scene.titleButton);
		Assert.Equal(GameState.Title, Sys.state);
		Assert.True(scene.playDollar.isActiveAndEnabled);
		Assert.False(scene.playerInfo.activeSelf);

		Play(1);
		TimeOver();
		Save.AddGamePoint("Point", 70, 0);
		Click(scene.shopButton);
		// The list shown at the start is refreshed: the 100 points now cover the book.
		Assert.Contains("100", Shown("Price"));
		Assert.False(scene.resultScreen.activeSelf);
		// Each of the three exits from the results (retry, title and shop) shows the interstitial
		// once. Three games of 10 points plus the 70 added make the 100 points checked above.
		Assert.Equal(3, Host.Log.Count(l => l.StartsWith("AdstirInterstitial.Show")));
	}

	[Fact]
	public void ATouchOrAClickShootsWaterThatIsGoneAfterItsLifetime()
	{
		Boot();
		Own("PowerUp");
		Play(1);
		Host.Touch(new Vector2(460, 300));
		Host.Frame();
		WaterFlow flow = Assert.Single(Host.Active<WaterFlow>());
		// PowerUp scales the water's upward speed by 1.25, from 5 to 6.25. A mouse press shoots a
		// second flow, and every flow is gone 1.25 s later.
		Assert.Equal(100 * 10f / 1280, flow.transform.position.x, 3);
		Assert.Equal(5f * 1.25f, flow.GetComponent<Rigidbody2D>().velocity.y);
		Host.MouseDown(new Vector2(260, 900));
		Host.Frame();
		Assert.Equal(2, Host.Active<WaterFlow>().Count);
		Host.Run(1.25f);
		Assert.Empty(Host.Active<WaterFlow>());
	}

	[Fact]
	public void EveryTenthCoinIsAnOwnedExtraItemScoringItsGettingPrice()
	{
		Boot();
		Own("Book");
		// With defaultItemMax at 10 and Book owned, the tenth coin, at index 9, is the Book clone,
		// which scores 5000.
		Host.Set(scene.appearChara, "defaultItemMax", 10);
		Play(1);
		GameObject book = Coins()[9];
		Assert.Equal("Book(Clone)", book.name);
		Assert.Equal(5000, book.GetComponent<CharacterParameter>().GetScore());
	}
}
