/*
 * Handles a ball entering the fountain's 2D trigger while the game is not over. It plays an effect
 * scaled by pointRate, destroys the ball, lowers AppearChara's character count, adds score from
 * the ball's CharacterParameter, and pops up a money label near the hit. For a character with a
 * type, it also raises that type's temporary point count and, when GPGS is enabled, authenticates
 * and reports that type's achievement.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Fountain : MonoBehaviour 
{
	[SerializeField]
	private EffectStarter effectStarter;
	[SerializeField]
	private AppearChara appearCharaObj;
	[SerializeField]
	private Score score;
	[SerializeField]
	private DamageTextManager damageManager;
	[SerializeField]
	private float pointRate = 1.0f;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "Ball" && AppearChara.gameoverFlg == false)
		{
			effectStarter.CallEffect(this.transform, this.pointRate);
			Destroy(col.gameObject);
			appearCharaObj.DecrementCharaCount();
			CharacterParameter param = col.gameObject.GetComponent<CharacterParameter>();
			// The added score is the character's score times pointRate times baseScoreRate,
			// truncated to an int: a score of 50 with pointRate 2 and baseScoreRate 1.5 gives 150.
			float addScore = 0;
			if (param.GetCharacterType().Length > 0)
			{
				// Adds pointRate truncated to an int, so a rate of 1.5 counts as 1.
				WaterGameSystemData.Instance.GetTmpGamePoint(param.GetCharacterType()).pointNum += (int)this.pointRate;
				addScore = param.GetScore() * this.pointRate * WaterGameSystemData.Instance.baseScoreRate;
				score.AddScore((int)addScore);
				if (WaterGameSystemData.Instance.enableGPGS)
				{
                    // Authentication runs on every hit by a typed character. The achievement is
                    // reported only in the success callback, and types not listed report nothing.
                    GPGSUtility.Authenticate(new GPGSUtilityOptions
                    {
                        successDelegate = () =>
                        {
                            if (param.GetCharacterType() == "Book")
                                Social.ReportProgress("ACHIEVEMENT_ID_BOOK", 100, success => { });
                            else if (param.GetCharacterType() == "CarSports")
                                Social.ReportProgress("ACHIEVEMENT_ID_CARSPORTS", 100, success => { });
                            else if (param.GetCharacterType() == "Diamond")
                                Social.ReportProgress("ACHIEVEMENT_ID_DIAMOND", 100, success => { });
                            else if (param.GetCharacterType() == "Partner")
                                Social.ReportProgress("ACHIEVEMENT_ID_PARTNER", 100, success => { });
                            else if (param.GetCharacterType() == "Tank")
                                Social.ReportProgress("ACHIEVEMENT_ID_TANK", 100, success => { });
                            else if (param.GetCharacterType() == "SpaceShuttle")
                                Social.ReportProgress("ACHIEVEMENT_ID_SPACESHUTTLE", 100, success => { });
                            else if (param.GetCharacterType() == "Earth")
                                Social.ReportProgress("ACHIEVEMENT_ID_EARTH", 100, success => { });
                        }
                    });
				}
			}
			else
			{
				addScore = param.GetScore() * this.pointRate * WaterGameSystemData.Instance.baseScoreRate;
				score.AddScore((int)addScore);
			}

			bool isYen = false;
            if (WaterGameSystemData.Instance.currencyType == CurrencyType.Yen)
            {
				isYen = true;
            }

			//表示位置の調整
			Vector3 popupPoint = (this.transform.position - col.transform.position) * 0.24f + col.transform.position;
			Vector3 screenPoint = Camera.main.WorldToScreenPoint(popupPoint);
			// Any rate above 1 uses the doubled-money popup.
			if (this.pointRate > 1.0f)
			{
				damageManager.ShowMoneyX2(screenPoint, (int)addScore, isYen);
			}
			else
			{
				damageManager.ShowMoney(screenPoint, (int)addScore, isYen);
			}
		}
	}
}
