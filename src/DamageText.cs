/*
 * Text label whose alpha is set by tween update callbacks and which destroys its own object when
 * its move tween completes.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class DamageText : MonoBehaviour 
{
	void Start()
	{
	}

	void Update() 
	{

	}

	public void SetAlpha(float value)
	{
		Color color = GetComponent<Text>().color;
		GetComponent<Text>().color = new Color(color.r, color.g, color.b, value);
	}

	// アニメーション終了時に
	public void OnComplete()
	{
		// 削除
		Destroy(gameObject);
	}
}
