using UnityEngine;

/// <summary>
/// Start overrides blankTimeMax to 0.3 seconds.
/// </summary>
public class RepeatButton : MonoBehaviour 
{
	// スイッチが押されているかどうか
	private bool push;

	//前回の処理からの経過時間
	private float blankTime = 0;

	private float blankTimeMax = 0.1f;

	// Use this for initialization
	void Start () 
	{
		blankTime = 0;
		blankTimeMax = 0.3f;
	}

	public void StartPush()
	{
		push = true;
	}
	public void StopPush()
	{
		push = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		//処理の間に経過した時間を計測
		blankTime = blankTime + Time.deltaTime;	    
			
		// While pushed, the timer restarts every 0.3 seconds.
		if (blankTime > blankTimeMax)
		{
			if(push)
			{
				blankTime = 0;
			}			
		}		
	}
}
