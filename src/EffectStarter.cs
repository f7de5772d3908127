using UnityEngine;

/// <summary>
/// Makes a copy of the effect prefab at a fountain, scaled by its rate.
/// </summary>
public class EffectStarter : MonoBehaviour
{
	[SerializeField]
	private GameObject effectPrefab;

	public void CallEffect(Transform t, float rate)
	{
		GameObject effect = Instantiate(effectPrefab, t.position, Quaternion.identity);
		effect.transform.localScale = Vector3.one * rate;
	}
}
