/*
 * Shows the remaining time in a UI Text, or an infinity sign while infinity is set; Reset and
 * Start turn infinity on. The countdown runs only when infinity is off, the game is not over, the
 * state is Playing and the timer is not stopped. Each step is scaled by baseTimeRate and clamped
 * to 0–999.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour 
{
	private bool stopFlg;
	private bool infinity = true;
	public float time = 60.0f;
	public float timeLimit = 60.0f;

	public void Reset()
	{
		this.infinity = true;
		this.stopFlg = false;
		this.timeLimit = 60.0f;
		time = this.timeLimit;
	}

	// Use this for initialization
	void Start () 
	{
		Reset ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		Text text = GetComponent<Text>();

		string textHead = WaterGameSystemData.Instance.gameTextData.GetText("TIME");
		if (this.infinity)
		{
			text.text = textHead + " " + "∞";
		}
		else
		{
			if (AppearChara.gameoverFlg == false)
			{
				// ゲーム中でないと動作させない
				if ((WaterGameSystemData.Instance.state == GameState.Playing) && (stopFlg == false))
				{
					time = Mathf.Clamp(time - Time.deltaTime * WaterGameSystemData.Instance.baseTimeRate, 0, 999);
				}
			}
			text.text = textHead + " " + time.ToString ("f2");
		}
	}

	public void SetTime(float nexttime)
	{
		this.timeLimit = nexttime;
		this.time = this.timeLimit;
	}

	public void SetStop(bool stop)
	{
		this.stopFlg = stop;
	}

	public bool IsTimeOver()
	{
		if (this.infinity) return false;

        // The exact comparison works because the clamp sets time to exactly 0 once it would go
        // negative.
        return (this.time == 0);
	}

	public void SetInfinity(bool flg)
	{
        this.infinity = flg;
	}
}
