using UnityEngine;
using UnityEngine.UI;

public class RemainingChara : MonoBehaviour 
{
	public int remaining = 10;

	// Use this for initialization
	void Start () 
	{
		// Overrides the inspector value, so every run starts at 10.
		remaining = 10;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Text text = GetComponent<Text>();
		text.text = "Remaining: " + remaining.ToString();
	}

	public void SetCharaRemaining(int count)
	{
        remaining = count;
	}

	public void AddCharaRemaining(int count)
	{
		remaining += count;
	}
}
