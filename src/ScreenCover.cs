using UnityEngine;

/// <summary>
/// A full-screen cover that blocks input while it is shown.
/// </summary>
public class ScreenCover : SingletonMonoBehaviour<ScreenCover>
{
	[SerializeField]
	private GameObject coverObject;

	public void Cover(bool cover = true)
	{
		coverObject.SetActive(cover);
	}
}
