/*
 * Tests the shop tab: the item list, the detail page, buying, video rewards and what a purchase
 * changes. Points adds main points plus a tally of 5 for each named type, then opens the shop so
 * the list is built from that save. Row finds a list cell by its shown name, Open taps it, and Buy
 * goes on through the buy and confirm buttons. Flick drags across the screen: to the right it goes
 * back, to the left it buys.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
	static Text Field(Component row, string name)
	{
		return row.GetComponentsInChildren<Text>().First(t => t.name == name);
	}

	static ShopItemTableViewCell Row(string name)
	{
		// Owned items show "(GET)" after their name, so an owned row is looked up by that suffix.
		return Host.Active<ShopItemTableViewCell>().FirstOrDefault(c => Field(c, "Name").text == name);
	}

	void Points(int point, params string[] types)
	{
		Save.AddGamePoint("Point", point, 0);
		foreach (string type in types) { Save.AddGamePoint(type, 5, 1); }
		Click(scene.shopTab);
	}

	void Open(string name)
	{
		Click(Row(name).GetComponent<Button>());
		Host.Frame();
	}

	void Buy(string name)
	{
		Open(name);
		Click(scene.buyButton);
		Click(scene.confirmButton);
		Host.Frame();
	}

	static void Flick(float dx)
	{
		Host.MouseDown(new Vector2(360, 640));
		Host.Frame();
		Host.MouseUp(new Vector2(360 + dx, 640));
		Host.Frame();
	}

	[Fact]
	public void TheListShowsItemsOfHeldPointTypesWithPricesLackAndOwnedRows()
	{
		Boot();
		Points(350, "Diamond");
		// Rows appear only for point types that are held. World piece is missing without an Earth
		// tally, while Power D, priced in Diamond, is listed.
		Assert.Null(Row("World piece"));
		// Power D costs 1000 points and 5 Diamond, so 350 points show "(LACK)". Greyed text, such
		// as unaffordable or owned rows, has a red value of 0.5.
		Assert.Equal("1000(LACK)", Field(Row("Power D"), "Price").text);
		Assert.Equal("5", Field(Row("Power D"), "Price2").text);
		Assert.Equal("300", Field(Row("Money x1.5"), "Price").text);
		Assert.False(Field(Row("Money x1.5"), "Price2").enabled);
		Assert.Equal(0.5f, Field(Row("Yen coins"), "Price").color.r);
		Assert.Equal("VIDEO", Field(Row("Video bonus"), "Price").text);
		ShopItemTableViewCell owned = Row("Dollar coins(GET)");
		Assert.Equal(0.5f, Field(owned, "Name").color.r);
		Assert.False(Host.Click(owned.GetComponent<Button>()));
	}

	[Fact]
	public void ARowOpensItsDetailWhereBuyNeedsBothPricesAndFlicksGoBackOrBuy()
	{
		Boot();
		Points(1200, "Diamond");
		Open("Power D");
		Assert.False(scene.shopList.gameObject.activeSelf);
		Assert.Equal("Power D", scene.navigationTitle.text);
		Assert.Equal("The water shoots 50% stronger still.", Field(scene.shopDetail, "Description").text);
		Assert.Equal(new[] { "1000", "5" }, new[] { Field(scene.shopDetail, "Price").text, Field(scene.shopDetail, "Price2").text });
		Assert.True(scene.buyButton.interactable);
		Flick(200);
		Assert.True(scene.shopList.gameObject.activeSelf);
		Assert.Equal("SHOP", scene.navigationTitle.text);

		// With Diamond down to 4, below the 5 needed, Buy is disabled and a left flick opens no
		// confirmation. Money x1.5 needs points only and can be bought.
		Save.AddGamePoint("Diamond", -1, 1);
		Open("Power D");
		Assert.False(scene.buyButton.interactable);
		Flick(-200);
		Assert.False(scene.shopConfirmation.gameObject.activeSelf);
		Flick(200);
		Open("Money x1.5");
		Flick(-200);
		Assert.True(scene.shopConfirmation.gameObject.activeSelf);
	}

	[Fact]
	public void ConfirmingABuyOpensSavesPaysPlaysTheSoundAndRefreshesTheList()
	{
		Boot();
		Points(450);
		Open("Book");
		Click(scene.buyButton);
		Assert.Equal("Buy \"Book\"?", Field(scene.shopConfirmation, "Message").text);
		Assert.Equal("Confirm", scene.navigationTitle.text);
		Assert.True(Host.Click(scene.confirmButton));
		// During the confirm frame the screen cover and activity indicator are shown. The
		// purchase, the save and the payment are done by the next frame: the Book costs 100, so
		// 450 becomes 350.
		Assert.True(scene.screenCover.activeSelf && Handheld.activityIndicatorShown);
		Host.Frame();
		Assert.False(scene.screenCover.activeSelf || Handheld.activityIndicatorShown);
		Assert.NotNull(Save.GetOpenElement("Book"));
		Assert.True(File.Exists(Path.Combine(dir, "savedata.bin")));
		Assert.Equal(350, Save.GetGamePoint("Point"));
		Assert.NotNull(Save.GetGamePointObj("Book"));
		AudioSource buySound = scene.appearChara.GetComponents<AudioSource>().Last();
		Assert.Equal("Buy", buySound.clip.name);
		Host.Frame();
		Assert.Equal("SHOP", scene.navigationTitle.text);
		Assert.NotNull(Row("Book(GET)"));
		// The list refreshes one frame later. The new Book tally brings in the Partner row, which
		// asks for 3 and marks them as lacking.
		Assert.Equal("3(LACK)", Field(Row("Partner"), "Price2").text);
		Host.Run(0.5f);
		// The buy sound's source is destroyed within 0.5 s, and the saved file holds the purchase.
		Assert.False(buySound);
		WaterGameData saved = Sys.saveDataManager.Load<WaterGameData>(Sys.saveDataFileName);
		Assert.Equal(350, saved.GetGamePoint("Point"));
		Assert.NotNull(saved.GetGamePointObj("Book"));
	}

	[Fact]
	public void AVideoRewardNeedsAReadyAdThenOpensAndShowsIt()
	{
		Boot();
		Points(0);
		Buy("Video bonus");
		// With no ad ready, confirming shows a "Caution" alert and opens nothing. Once an ad is
		// ready, confirming opens the reward, shows the ad and takes no points.
		Assert.Equal("Caution", AlertText("AlertTitle"));
		Assert.Null(Save.GetOpenElement("VideoBonus"));
		Answer(true);
		Advertisement.SetReady(true);
		Click(scene.confirmButton);
		Assert.NotNull(Save.GetOpenElement("VideoBonus"));
		Assert.True(Logged("Advertisement.Show"));
		Assert.Equal(0, Save.GetGamePoint("Point"));
	}

	[Fact]
	public void BuyingPowerDOrWorldPieceReportsItsAchievementWhenSignedIn()
	{
		Boot(SystemLanguage.English, true);
		Points(5000, "Diamond", "Earth");
		Buy("Power D");
		Buy("World piece");
		Assert.True(Logged("Social.ReportProgress ACHIEVEMENT_ID_POWERD 100"));
		Assert.True(Logged("Social.ReportProgress ACHIEVEMENT_ID_WORLDPIECE 100"));
	}

	[Fact]
	public void ABoughtCurrencyShowsItsTitleButtonAndABoughtBonusChangesTheNextStage()
	{
		Boot();
		Points(900);
		Buy("Yen coins");
		// Buying Yen coins shows its title button at once, and Money x1.5 sets the next stage's
		// base score rate to 1.5.
		Assert.True(scene.playYen.gameObject.activeSelf);
		Buy("Money x1.5");
		Click(scene.homeTab);
		Play(0);
		Assert.Equal(1.5f, Sys.baseScoreRate);
		Assert.Equal("x1.5", Caption(scene.iconRating.transform));
	}
}
