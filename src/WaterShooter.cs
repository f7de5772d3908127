using UnityEngine;

/// <summary>
/// Shoots water flows upward, at their power times the shop's power rate.
/// </summary>
public class WaterShooter : MonoBehaviour
{
	[SerializeField]
	private GameObject waterFlowPrefab;
	[SerializeField]
	private float power = 5.0f;

	public void ShootWaterFlow(Vector3 target)
	{
		GameObject flow = Instantiate(waterFlowPrefab, target, Quaternion.identity);
		flow.GetComponent<Rigidbody2D>().velocity = Vector2.up * (power * WaterGameSystemData.Instance.basePowerRate);
	}
}
