/*
 * Sets the labels of the retry, title and shop buttons from the shared text data, writing into the
 * first child Text of each button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultScreen : MonoBehaviour {

	[SerializeField] private Button retryButton;
	[SerializeField] private Button titleButton;
	[SerializeField] private Button shopButton;

	public void FixButtonText ()
	{
		retryButton.GetComponentInChildren<Text>().text = SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("RETRY");
		titleButton.GetComponentInChildren<Text>().text = SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("GOTITLE");
		shopButton.GetComponentInChildren<Text>().text = SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("GOSHOP");
	}
}
