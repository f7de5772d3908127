// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): a banner that keeps whether it is
// shown and logs when that changes; no ad is fetched.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		readonly string adUnitId;
		bool shown;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request)
		{
			Debug.Log("BannerView.LoadAd " + adUnitId);
		}
		public void Show()
		{
			if (!shown) { Debug.Log("BannerView.Show " + adUnitId); }
			shown = true;
		}
		public void Hide()
		{
			if (shown) { Debug.Log("BannerView.Hide " + adUnitId); }
			shown = false;
		}
	}
}
