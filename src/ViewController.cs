using UnityEngine;

/// <summary>
/// A screen of the UI, with the title that the navigation bar shows.
/// </summary>
public class ViewController : MonoBehaviour
{
	public virtual string Title
	{
		get {
			return "";
		}
	}
}
