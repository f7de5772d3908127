/*
 * Fires a water shot when a touch begins, or when the mouse is clicked with no touches, at a point
 * covered by a collider on the UI layer.
 */
using UnityEngine;

public class TouchArea : MonoBehaviour 
{
	[SerializeField]
	private WaterShooter waterShooterObject;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		int layerMask = 1 << LayerMask.NameToLayer("UI");
		// Only the first two touches are read.
		int touchCountNow = Mathf.Clamp(Input.touchCount, 0, 2);
		for (int i = 0; i < touchCountNow; ++i)
		{
			Touch touch = Input.GetTouch(i);

			if(touch.phase == TouchPhase.Began)
			{
				Vector2 point = Camera.main.ScreenToWorldPoint(touch.position);
				Collider2D hit = Physics2D.OverlapPoint (point, layerMask);
				if(hit)
				{
					Vector3 target = point;
					// The shot target keeps the tap's x but takes this object's y, with z set to
					// 0.
					target.y = this.gameObject.transform.position.y;
					target.z = 0;
					waterShooterObject.ShootWaterFlow(target);
				}
			}
			else if(touch.phase == TouchPhase.Moved)
			{
			}
			else if(touch.phase == TouchPhase.Ended)
			{
			}
		}

		if (Input.touchCount == 0)
		{
			// Mouse clicks count only when there are no touches.
			if(Input.GetMouseButtonDown(0))
			{
				Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				Collider2D hit = Physics2D.OverlapPoint (point, layerMask);
				if(hit)
				{
					Vector3 target = point;
					target.y = this.gameObject.transform.position.y;
					target.z = 0;
					waterShooterObject.ShootWaterFlow(target);
				}
			}
		}
	}
}
