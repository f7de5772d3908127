using UnityEngine;

/// <summary>
/// Holds a tab content object and a character reference.
/// </summary>
public class ToggleController : MonoBehaviour {

	[SerializeField] private GameObject tabContentController;

	[SerializeField] AppearChara appearChara;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void ChangeTabContents (string animName)
	{
		tabContentController.GetComponent<Animator>().SetTrigger(animName);
    }
}
