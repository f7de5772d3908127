/*
 * Each frame, eases a shown score toward the score held by the tap2sys component and writes it,
 * the difficulty, the last evaluation and an OK count into child Text components chosen by their
 * names. Start finds the objects named tap2player and tap2sys, so both must exist in the scene
 * before it runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class tap2CanvasControl : MonoBehaviour
{
	[HideInInspector]
		private	tap2Player playerInfo;
		[HideInInspector]
		private	GameObject playerObj;
		tap2sys m_sys;
		int m_drawScore;
	// Use this for initialization
	void Start ()
	{
		playerObj = GameObject.Find ("tap2player");
		playerInfo = playerObj.GetComponent<tap2Player> ();
		m_sys = GameObject.Find ("tap2sys").GetComponent<tap2sys>();
	}
	void onconplete ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
			if(m_drawScore != m_sys.m_score){
				// Closes a tenth of the gap per frame with integer division, snapping once the gap
				// is under 10: from 0 toward 100 it shows 10, then 19, then 27.
				if(Mathf.Abs(m_drawScore - m_sys.m_score) < 10){
					m_drawScore = m_sys.m_score;
				}else{
					m_drawScore = (m_sys.m_score - m_drawScore)/10 + m_drawScore;
				}

			}
		Text[] texts = this.gameObject.GetComponentsInChildren<Text> ();
		for (int i = 0; i < texts.Length;i++) {
			if(texts[i].name =="testText"){
				texts[i].text = "difficulty " + m_sys.m_difficulty.ToString();
			}
			if(texts[i].name =="score"){
				if (!m_sys.m_isStartGame) {
						texts [i].text = "Tap To Start!";
				}else{
					
						texts [i].text = m_drawScore.ToString();
				}
			}
			if(texts[i].name =="evaluation"){
					if (m_sys.m_lastEvaluation == 0) {
							texts [i].text = "";
					}
				if (m_sys.m_lastEvaluation == (int)Evaluation.SUPER) {
					texts [i].text = "SUPER";
								
				}
					if (m_sys.m_lastEvaluation == (int)Evaluation.GREAT) {
							texts [i].text = "GREAT";
					}
					if (m_sys.m_lastEvaluation == (int)Evaluation.GOOD) {
							texts [i].text = "GOOD";
					}
					if (m_sys.m_lastEvaluation == (int)Evaluation.BAD) {
							texts [i].text = "BAD";
					}
					if (m_sys.m_lastEvaluation == (int)Evaluation.POOR) {
							texts [i].text = "POOR";
					}
					if (m_sys.m_lastEvaluation == (int)Evaluation.POORER) {
							texts [i].text = "POOR";
					}
					// The colour is set for every evaluation value, including 0.
					texts[i].color = tap2Cube.GetEvaluationColor(m_sys.m_lastEvaluation);
					
			}
			if(texts[i].name =="okNum"){
				texts[i].text = m_sys.m_OKcubeNum.ToString();

			}

		}

	}
}
