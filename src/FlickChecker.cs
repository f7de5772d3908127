using System;
using UnityEngine;

/// <summary>
/// Calls flickLeftDelegate or flickRightDelegate, with the drag, after a quick horizontal drag.
/// </summary>
public class FlickChecker : MonoBehaviour
{
	public Action<Vector3> flickLeftDelegate;
	public Action<Vector3> flickRightDelegate;

	// Pixels the drag must cover, within maxTime seconds.
	[SerializeField]
	private float minDistance = 50.0f;
	[SerializeField]
	private float maxTime = 0.5f;

	private Vector3 startPosition;
	private float startTime;
	private bool isDragging;

	void Update()
	{
		if (Input.GetMouseButtonDown(0)) {
			startPosition = Input.mousePosition;
			startTime = Time.time;
			isDragging = true;
		} else if (Input.GetMouseButtonUp(0) && isDragging) {
			isDragging = false;
			Vector3 drag = Input.mousePosition - startPosition;
			if (Time.time - startTime > maxTime || Math.Abs(drag.x) < minDistance || Math.Abs(drag.x) < Math.Abs(drag.y)) {
				return;
			}
			Action<Vector3> flick = drag.x < 0 ? flickLeftDelegate : flickRightDelegate;
			if (flick != null) {
				flick(drag);
			}
		}
	}
}
