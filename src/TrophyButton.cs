using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class TrophyButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		this.gameObject.GetComponent<Toggle>().isOn = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void DisplayTrophy() {

#if UNITY_ANDROID

		if (!Social.localUser.authenticated) {

			AlertViewController.Show(SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("COMFO"), SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("GPGS_CHECK2"),
				new AlertViewOptions 
				{
					okButtonTitle = SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("YES"),
					okButtonDelegate = () =>
					{
						SingletonMonoBehaviour<WaterGameSystemData>.Instance.enableGPGS = true;
						GPGSUtility.Authenticate(new GPGSUtilityOptions
							{
								successDelegate = () =>
								{
									StartCoroutine(CheckAndShow());
								}
							});
					},
					cancelButtonTitle = SingletonMonoBehaviour<WaterGameSystemData>.Instance.gameTextData.GetText("NO"),
					cancelButtonDelegate = () =>
					{
						SingletonMonoBehaviour<WaterGameSystemData>.Instance.enableGPGS = false;
					}
				});
		}
		else {
			SingletonMonoBehaviour<WaterGameSystemData>.Instance.enableGPGS = true;
			GPGSUtility.Authenticate(new GPGSUtilityOptions
				{
					successDelegate = () =>
					{
						StartCoroutine(CheckAndShow());
					}
				});
		}
#endif
	}

	IEnumerator CheckAndShow() {

		float waitTime = 0f;

		if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.CheckProgress()) {
			waitTime = 0.5f;
		}

	    yield return new WaitForSeconds(waitTime);

	    Social.ShowAchievementsUI();
	}
}
