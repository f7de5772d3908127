using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A full-screen colour overlay for fading the screen in.
/// </summary>
public class ScreenFadeManager : SingletonMonoBehaviour<ScreenFadeManager>
{
	[SerializeField]
	private Image fadeImage;

	/// <summary>
	/// The overlay goes from opaque to clear over time, then hides and calls onComplete.
	/// </summary>
	public void FadeIn(float time, Color color, Action onComplete)
	{
		StartCoroutine(Fade(time, color, onComplete));
	}

	private IEnumerator Fade(float time, Color color, Action onComplete)
	{
		fadeImage.gameObject.SetActive(true);
		for (float elapsed = 0f; elapsed < time; elapsed += Time.deltaTime) {
			fadeImage.color = new Color(color.r, color.g, color.b, 1f - elapsed / time);
			yield return null;
		}
		fadeImage.gameObject.SetActive(false);
		if (onComplete != null) {
			onComplete();
		}
	}
}
