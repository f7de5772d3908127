/*
 * Boots the game in Japanese and checks the title screen. Only the yen play button is shown, and
 * the captions and logo are Japanese. The version label reads Ver 1.0 and the state is Title. The
 * sign-in alert is open, the title music plays, the ad banner is on, and the fade image is gone
 * within half a second.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void TheTitleShowsTheLanguagesCurrencyTheSignInPromptBgmBannerAndFade()
	{
		Boot(SystemLanguage.Japanese, null);
		Assert.True(scene.playYen.gameObject.activeSelf);
		Assert.False(scene.playDollar.gameObject.activeSelf);
		Assert.False(scene.playEuro.gameObject.activeSelf);
		Assert.Equal("円であそぶ", Caption(scene.playYen));
		Assert.Equal("おわる", Caption(scene.playQuit));
		Assert.True(scene.titleLogoJpn.activeSelf && !scene.titleLogoEng.activeSelf);
		Assert.Contains(Host.Active<Text>(), t => t.name == "Version" && t.text == "Ver 1.0");
		Assert.Equal(GameState.Title, Sys.state);

		Assert.Equal("Google Play ゲームにサインインしますか？", AlertText("AlertMessage"));
		Assert.True(scene.appearChara.GetComponent<AudioSource>().isPlaying);
		Assert.True(scene.appearChara.m_adsManager.GetComponent<adsManager>().IsEnableBanner());
		Assert.Contains(Host.Active<Image>(), i => i.name == "FadeImage");
		// Half a second of frames is enough for the fade image to leave the set of active images.
		Host.Run(0.5f);
		Assert.DoesNotContain(Host.Active<Image>(), i => i.name == "FadeImage");
	}
}
