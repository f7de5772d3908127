using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A number shown for displayTime seconds; m_isEnableDraw is set while it shows.
/// </summary>
public class NumberEffectControl : MonoBehaviour
{
	public bool m_isEnableDraw = false;

	[SerializeField]
	private float displayTime = 1.0f;

	private float elapsed;

	public void StartEffect(string str, Vector3 pos)
	{
		transform.position = pos;
		GetComponent<Text>().text = str;
		gameObject.SetActive(true);
		elapsed = 0.0f;
		m_isEnableDraw = true;
	}

	void Update()
	{
		if (!m_isEnableDraw) {
			return;
		}
		elapsed += Time.deltaTime;
		if (elapsed >= displayTime) {
			m_isEnableDraw = false;
			gameObject.SetActive(false);
		}
	}
}
