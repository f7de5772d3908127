using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shrinks a bitmap-font row so that its text fits maxWidth.
/// </summary>
public class BitmapFontScaler : MonoBehaviour
{
	[SerializeField]
	private float maxWidth = 600.0f;
	[SerializeField]
	private float charWidth = 30.0f;

	public void UpdateScale()
	{
		float width = GetComponent<Text>().text.Length * charWidth;
		float scale = width > maxWidth ? maxWidth / width : 1.0f;
		transform.localScale = new Vector3(scale, scale, 1.0f);
	}
}
