/*
 * A MonoBehaviour with an empty virtual Start that subclasses can override.
 */
using UnityEngine;

public class PoiMonoBehaviour : MonoBehaviour
{
	public virtual void Start()
	{
	}
}
