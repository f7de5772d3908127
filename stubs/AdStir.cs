// Stand-in for the AdStir plug-in's interstitial: showing it logs, and its dialog answers yes at once.
using UnityEngine;

public class AdstirInterstitialOption
{
	public System.Action adStir_OnDialogPositiveButtonClick;
}

public class AdstirInterstitial
{
	readonly string media;
	readonly int spot;

	public AdstirInterstitial(string media, int spot)
	{
		this.media = media;
		this.spot = spot;
	}

	public void Show(AdstirInterstitialOption option)
	{
		Debug.Log("AdstirInterstitial.Show " + media + " " + spot);
		if (option != null && option.adStir_OnDialogPositiveButtonClick != null) { option.adStir_OnDialogPositiveButtonClick(); }
	}
}
