/*
 * Keeps the money score as an unsigned count capped at scoreMax and animates the shown value
 * toward each new total with iTween. Update formats the score for the current currency: yen as the
 * whole number, dollar and euro as hundredths, so 1234 shows as 12.34.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour 
{
	public const uint scoreMax = 4000000000;
	public uint score;
	public uint next_score;
    public uint baseScore;
	public int addScore;
    public float transTime;

	// Use this for initialization
	void Start () 
	{
		ResetScore ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		Text textObject = GetComponent<Text>();
		string text = WaterGameSystemData.Instance.gameTextData.GetText("MONEY");
		if (WaterGameSystemData.Instance.currencyType == CurrencyType.Yen)
		{			
			textObject.text = text + " ￥" + score.ToString ();
		}
		else if (WaterGameSystemData.Instance.currencyType == CurrencyType.Dollar)
		{
			uint intPart = score / 100;
			uint decimalPart = score % 100;
			textObject.text = text + " ＄" + intPart.ToString () + "." + decimalPart.ToString("D2");
		}
		else if (WaterGameSystemData.Instance.currencyType == CurrencyType.Euro)
		{
			uint intPart = score / 100;
			uint decimalPart = score % 100;
			textObject.text = text + " €" + intPart.ToString () + "." + decimalPart.ToString("D2");
		}
	}

	public void AddScore(int add)
	{
		//加算中にもう一度加算が行われたときは、加算後の値から始める
		if (score != next_score){
			score = next_score;
		}

		// The uint plus int sum widens to long, so the cap check cannot wrap. next_score holds the
		// final target while score animates.
		next_score = (score + add) <= scoreMax ? (uint)(score + add) : scoreMax;
		baseScore = score;
		addScore = add;

		//iTween処理
		iTween.ValueTo
		(
			gameObject,
			iTween.Hash
			(
				"from", 0,
				"to", addScore,
				"time", transTime,
				"onupdate", "SetIncrementScore",
				"easeType", "linear"
			)
		);
	}

	/// <summary>
	/// Called by name from the tween on each update with a value running from 0 to addScore. It
	/// adds that value to the score at the start of the tween, capped at scoreMax.
	/// </summary>
	public void SetIncrementScore(int value)
	{
        if ((baseScore + value) <= scoreMax)
        {
			score = (uint)(baseScore + value);
        }
        else
        {
            score = scoreMax;
        }
	}

	public void ResetScore()
	{
		score = 0;
		next_score = score;
	}

	/// <summary>
	/// Returns the target rather than the animated value, so callers see the full total while the
	/// animation is still running.
	/// </summary>
	public uint GetScore()
	{
		return next_score <= scoreMax ? next_score : scoreMax;
	}
}
