using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// The banner and the interstitial ads.
/// </summary>
public class adsManager : MonoBehaviour
{
	[SerializeField]
	private string bannerUnitId = "YOUR_BANNER_UNIT_ID";
	[SerializeField]
	private string adstirMedia = "YOUR_ADSTIR_MEDIA_ID";
	[SerializeField]
	private int adstirSpot = 1;

	private BannerView bannerView;
	private AdstirInterstitial interstitial;
	private bool isEnableBanner;

	public void RequestBanner()
	{
		bannerView = new BannerView(bannerUnitId, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd(new AdRequest.Builder().Build());
		EnableBanner();
	}

	public void EnableBanner()
	{
		bannerView.Show();
		isEnableBanner = true;
	}

	public void DisableBanner()
	{
		bannerView.Hide();
		isEnableBanner = false;
	}

	public bool IsEnableBanner()
	{
		return isEnableBanner;
	}

	/// <summary>
	/// The option's positive-button delegate runs when the ad's dialog answers yes.
	/// </summary>
	public void ShowInterstitial(AdstirInterstitialOption option)
	{
		if (interstitial == null) {
			interstitial = new AdstirInterstitial(adstirMedia, adstirSpot);
		}
		interstitial.Show(option);
	}
}
