/*
 * Builds the result list by cloning a hidden template text object under this transform, one row
 * per line. Each clone is tinted, filled with text and rescaled, and is recorded in
 * resultLabelList so DeletePointTextAll can destroy every row at once. CreateScoreText adds a
 * single score row in the current currency. CreateResultTextAll adds one row per pending point
 * entry, after they are sorted.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class ResultListController : MonoBehaviour {

	[SerializeField] private GamePointData gamePointData;

	[SerializeField] private GameObject textBase;

	private List<GameObject> resultLabelList = new List<GameObject>();

	// Use this for initialization
	void Start ()
	{
		textBase.SetActive(false);		// 必要な時に、自動的に生成してかつ表示するので
	}

	public void CreateScoreText (uint score)
	{
		Color c = new Color(0.0f, 1.0f, 0.4f);		// スコアの色

		GameObject row = AddPointText(c);
		string displayScore = SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("THROW");

		if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.currencyType == CurrencyType.Yen){	
			row.GetComponent<Text>().text = displayScore + " ￥" + score.ToString();
		} else if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.currencyType == CurrencyType.Dollar){
			// Dollar and Euro read score as hundredths, and D2 pads the cents: 1234 gives "12.34"
			// and 5 gives "0.05". Yen shows the raw number. Any other currency type leaves the
			// cloned template's text as it was.
			uint scoreDollar = score / 100;
			uint scoreCent = score % 100;
			row.GetComponent<Text>().text = displayScore + " ＄" + scoreDollar.ToString() + "." + scoreCent.ToString("D2");
		} else if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.currencyType == CurrencyType.Euro){
			uint scoreEuro = score / 100;
			uint scoreCent = score % 100;
			row.GetComponent<Text>().text = displayScore + " €" + scoreEuro.ToString() + "." + scoreCent.ToString("D2");
		}
		// Runs after the text is set, so the scaler works from the final string.
		row.GetComponent<BitmapFontScaler>().UpdateScale();
	}

	public void CreateResultTextAll ()
	{
		// Sorting comes first, because the rows are laid out in the order they are added.
		SingletonMonoBehaviour<WaterGameSystemData>.Instance.SortTmpGamePoint();
		foreach (WaterGamePoint tmpGamePoint in SingletonMonoBehaviour<WaterGameSystemData>.Instance.tmpGamePoint) {
			int nowPointNum = SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.GetGamePoint(tmpGamePoint.pointName);
			Color c = new Color(1.0f, 1.0f, 1.0f);		//白色
			GameObject row = AddPointText(c);
			// Shows the total as if the pending points were already added. With 10 saved and 3
			// pending, the row reads "name: 13 (+3)". Save data is not changed here.
			int afterPointNum = nowPointNum + tmpGamePoint.pointNum;
			row.GetComponent<Text>().text = gamePointData.GetPointNameFromType(tmpGamePoint.pointName)+": "+ afterPointNum.ToString() + " (+" + tmpGamePoint.pointNum.ToString() + ")";
			row.GetComponent<BitmapFontScaler>().UpdateScale();
		}
	}

	// テキストを格納するオブジェクトをコピーして、リザルト用に追加する。
	public GameObject AddPointText (Color color)
	{
		GameObject row = Instantiate(textBase);
		// SetParent keeps the world transform by default, so the local position and scale are
		// reset after it to sit the clone plainly under this object.
		row.transform.SetParent(this.transform);
		row.transform.localPosition = Vector3.zero;
		row.transform.localScale = Vector3.one;
		row.SetActive(true);
		row.GetComponent<Text>().color = color;
		resultLabelList.Add(row);
		return row;
	}

	// テキストを格納したタグを全て削除する。
	public void DeletePointTextAll ()
	{
		foreach (GameObject row in resultLabelList) {
			Destroy(row);
		}
		// Clearing after Destroy keeps the next delete from touching destroyed objects.
		resultLabelList.Clear();
	}

	// Update is called once per frame
	void Update ()
	{
		
	}
}
