/*
 * Tests the title screen's options, quit flow, sign-in, debug menu and tab bar. Each test calls
 * Boot on a new save folder, acts through the UI or the system singleton, and steps frames with
 * Host. The steps follow the game's own order: click, then a frame, then the asserts. Reboot keeps
 * the save folder and writes it before booting again, so a setting made in one run can be checked
 * in the next.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OptionTests : GameTest
{
	/// <summary>
	/// The background music is the AudioSource on the AppearChara object, and the sound tests read
	/// its isPlaying state.
	/// </summary>
	static AudioSource Bgm { get { return WaterGameSystemData.FindObjectOfType<AppearChara>().GetComponent<AudioSource>(); } }

	// Saves the current data, then starts the game again from that save.
	void Reboot(bool? signIn)
	{
		// The save request is only written during the following frame, so Boot would find the old
		// file, or no file, without this frame.
		Sys.RequestSave(null);
		Host.Frame();
		Boot(SystemLanguage.English, signIn);
	}

	[Fact]
	public void ThePauseToggleStopsAndRestartsAGameOnly()
	{
		// On the title screen the pause toggle has no effect: the state stays Title and the pause
		// layout stays hidden.
		Boot();
		Click(scene.optionsTab);
		Click(scene.pauseToggle);
		Assert.Equal(GameState.Title, Sys.state);
		Assert.False(scene.pauseLayout.activeSelf);

		Click(scene.homeTab);
		Play(1);
		Click(scene.pauseToggle);
		Assert.Equal(GameState.Pause, Sys.state);
		Assert.True(scene.pauseLayout.activeSelf);
		// While paused, a full second of Host.Run must leave both the coin's position and
		// Time.time exactly as they were.
		Vector3 at = Coins()[0].transform.position;
		float time = Time.time;
		Host.Run(1f);
		Assert.Equal(at, Coins()[0].transform.position);
		Assert.Equal(time, Time.time);
		Click(scene.pauseToggle);
		Assert.Equal(GameState.Playing, Sys.state);
		Assert.False(scene.pauseLayout.activeSelf);
		Assert.NotEqual(at, Coins()[0].transform.position);

		// Sys.Pause switches between the two states directly, with no UI involved, and pausing
		// sets Time.timeScale to 0.
		Sys.Pause();
		Assert.Equal(GameState.Pause, Sys.state);
		Assert.Equal(0f, Time.timeScale);
		Sys.Pause();
		Assert.Equal(GameState.Playing, Sys.state);
	}

	[Fact]
	public void TheSoundToggleSwitchesModeAndBgmAndASilentSaveStartsSilent()
	{
		Boot();
		Click(scene.optionsTab);
		Click(scene.soundToggle);
		// Turning the sound off sets soundMode to 3, and turning it back on sets 0, along with the
		// music and the toggle's isOn.
		Assert.Equal(3, Save.soundMode);
		Assert.False(Bgm.isPlaying);
		Click(scene.soundToggle);
		Assert.Equal(0, Save.soundMode);
		Assert.True(Bgm.isPlaying && scene.soundToggle.isOn);

		// This leaves the sound off, and Reboot saves that choice, so after the restart both the
		// music and the toggle must come back off.
		Click(scene.soundToggle);
		Reboot(false);
		Click(scene.optionsTab);
		Assert.False(Bgm.isPlaying);
		Assert.False(scene.soundToggle.isOn);
	}

	[Fact]
	public void QuitAsksOnceFromTheButtonOrTheBackKeyAndOkSavesThenQuits()
	{
		Boot();
		Click(scene.playQuit);
		Assert.Equal("Quit the game?", AlertText("AlertMessage"));
		Answer(false);
		Assert.Equal(GameState.Title, Sys.state);
		// On a platform other than Android the Escape key opens no quit alert.
		Host.SetPlatform(RuntimePlatform.LinuxEditor);
		Host.Key(KeyCode.Escape);
		Host.Frame();
		Assert.Null(Alert());

		Host.SetPlatform(RuntimePlatform.Android);
		Play(1);
		// During play, the Menu key and then the Home key pause the game and show an alert.
		// Cancelling it resumes play.
		Host.Key(KeyCode.Menu);
		Host.Frame();
		Host.Key(KeyCode.Home);
		Host.Frame();
		Assert.Equal(GameState.Pause, Sys.state);
		Answer(false);
		Assert.Equal(GameState.Playing, Sys.state);

		Host.Key(KeyCode.Escape);
		Host.Frame();
		// The alert's last button confirms. The music stops and the screen cover shows at once,
		// but the quit is requested only one frame later, after the save file is written.
		Assert.True(Host.Click(Alert().GetComponentsInChildren<Button>().Last()));
		Assert.False(Bgm.isPlaying);
		Assert.True(scene.screenCover.activeSelf);
		Assert.False(Host.QuitRequested);
		Host.Frame();
		Assert.True(File.Exists(Path.Combine(dir, "savedata.bin")));
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void SignInAtStartReportsOwnedAchievementsAndNoTurnsTheServiceOff()
	{
		// Turning down the first sign-in prompt leaves the service disabled. The owned PowerD
		// element and the Tank tally are then reported once the player signs in after the Reboot,
		// while the unowned Book is not reported.
		Boot(SystemLanguage.English, false);
		Assert.False(Sys.enableGPGS);
		Save.OpenElement(Sys.shopItemData.GetParamFromType("PowerD"));
		Save.AddGamePoint("Tank", 1, 5);
		Reboot(true);
		Assert.True(Social.localUser.authenticated);
		Assert.True(Sys.enableGPGS);
		Assert.True(Logged("Social.ReportProgress ACHIEVEMENT_ID_POWERD 100"));
		Assert.True(Logged("Social.ReportProgress ACHIEVEMENT_ID_TANK 100"));
		Assert.False(Logged("Social.ReportProgress ACHIEVEMENT_ID_BOOK 100"));
	}

	[Fact]
	public void RankingAndTrophyAskToSignInThenOpenTheirScreensAfterAnyReports()
	{
		Boot(SystemLanguage.English, false);
		Save.AddGamePoint("Earth", 1, 7);
		Click(scene.optionsTab);
		// Ranking asks to sign in first. Accepting reports held achievements, such as the Earth
		// tally of 7, right away, and the leaderboard opens half a second later.
		Click(scene.rankingToggle);
		Assert.Equal("Sign in to Google Play Games?", AlertText("AlertMessage"));
		Answer(true);
		Assert.True(Logged("Social.ReportProgress ACHIEVEMENT_ID_EARTH 100"));
		Assert.False(Logged("Social.ShowLeaderboardUI"));
		Host.Run(0.5f);
		Assert.True(Logged("Social.ShowLeaderboardUI"));

		Save.AddGamePoint("Earth", -1, 7);
		// Once signed in, the trophy toggle asks nothing more and opens the achievements screen.
		Click(scene.trophyToggle);
		Assert.Null(Alert());
		Assert.True(Logged("Social.ShowAchievementsUI"));
	}

	[Fact]
	public void TheDebugMenuOpensCurrenciesItemsAddsPointsTogglesAndSimulates()
	{
		Boot();
		// The debug GUI is visible at boot. Closing it leaves nothing shown until the debug button
		// opens the menu again.
		Host.GuiClick("CLOSE");
		Host.Frame();
		Assert.Empty(Host.GuiShown);
		Click(scene.debugButton);
		Assert.Contains("デバッグ機能", Host.GuiShown);

		Host.GuiClick("通貨フルオープン");
		Host.Frame();
		Assert.NotNull(Save.GetOpenElement("Available_Euro"));
		Host.GuiClick("幸せポイント+10000");
		Host.Frame();
		Assert.Equal(10000, Save.GetGamePoint("Point"));
		// Text field 0 holds the count for adding to every item. With "x", which is not a number,
		// nothing is added; with "7", each tally, Earth included, becomes 7.
		Host.GuiType(0, "x");
		Host.Frame();
		Host.GuiClick("←個すべてのアイテムを足す");
		Host.Frame();
		Assert.Equal(10000, Save.GetGamePoint("Point"));
		Host.GuiType(0, "7");
		Host.Frame();
		Host.GuiClick("←個すべてのアイテムを足す");
		Host.Frame();
		Assert.Equal(7, Save.GetGamePoint("Earth"));

		Host.GuiClick("本");
		Host.Frame();
		Assert.NotNull(Save.GetOpenElement("Book"));
		// The item's button toggles ownership, so a second click removes the Book that the first
		// click added.
		Host.GuiClick("本");
		Host.Frame();
		Assert.Null(Save.GetOpenElement("Book"));
		Host.GuiClick("アイテムフルオープン");
		Host.Frame();
		Assert.All(Sys.shopItemData.list, item => Assert.NotNull(Save.GetGamePointObj(item.elementID)));

		Host.GuiClick("BGM ON/OFF");
		Host.GuiClick("バナー表示");
		Host.Frame();
		Assert.False(Sys.bgmEnable);
		Assert.False(scene.appearChara.m_adsManager.GetComponent<adsManager>().IsEnableBanner());
		Host.GuiClick("バナー表示");
		Host.Frame();
		Assert.True(scene.appearChara.m_adsManager.GetComponent<adsManager>().IsEnableBanner());

		// Each dollar coin scores 950 cents, one point at the dollar rate, and tallies a Book once,
		// or twice when doubled; two stages have no extra item. No game has set the yen rate's
		// currency yet.
		CharacterParameter coin = Host.MakePrefab(new GameObject("Coin")).AddComponent<CharacterParameter>();
		coin.SetScore(950);
		coin.SetCharacterType("Book");
		Host.Set(scene.appearChara, "dollarPrefabs", new[] { coin.gameObject });
		Host.GuiClick("ドル");
		// Text fields 1 and 2 both get "2"; the existing comment notes that this gives two stages.
		Host.GuiType(1, "2");
		Host.GuiType(2, "2");
		Host.Frame();
		Host.GuiClick("シミュレート");
		Host.Frame();
		int points = Sys.GetTmpGamePoint("Point").pointNum;
		Assert.Equal(CurrencyType.Yen, Sys.currencyType);
		Assert.Equal(Sys.GetTmpGamePoint("Book").pointNum, points);
		Host.Frame();
		// The simulated point total appears in the GUI, inside brackets, one frame later.
		Assert.Contains("[" + points + "]", Host.GuiShown);
	}

	[Fact]
	public void TheTabBarShowsOneTabAtATimeAndPlayShowsTheOptionsOnly()
	{
		Boot();
		Assert.True(scene.playDollar.isActiveAndEnabled);
		Click(scene.shopTab);
		Assert.NotEmpty(Host.Active<ShopItemTableViewCell>());
		// The shop tab shows the item cells and hides both the play buttons and the options. The
		// options tab then shows the pause toggle and removes the cells.
		Assert.False(scene.playDollar.isActiveAndEnabled || scene.pauseToggle.isActiveAndEnabled);
		Click(scene.optionsTab);
		Assert.True(scene.pauseToggle.isActiveAndEnabled);
		Assert.Empty(Host.Active<ShopItemTableViewCell>());
		Click(scene.homeTab);
		Play(1);
		Assert.True(scene.pauseToggle.isActiveAndEnabled);
		// During play the options stay visible, while the title's play button can no longer be
		// clicked.
		Assert.False(Host.Click(scene.playDollar));
		Assert.Empty(Host.Active<ShopItemTableViewCell>());
	}
}
