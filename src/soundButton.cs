/*
 * Switches the saved sound mode between 0 and 3 and keeps the toggle and BGM in step with it. Mode
 * 0 means on, with the toggle on and BGM playing. Any other value counts as off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class soundButton : MonoBehaviour {

	[SerializeField]
	private AppearChara appearCharaobj;

	// Use this for initialization
	void Start () {
		// When the mode is 0, the toggle keeps the state set in the scene.
		if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.soundMode != 0) {
			this.gameObject.GetComponent<Toggle>().isOn = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ChangeSoundMode() {
		// Any nonzero mode, not only 3, turns sound back on with the next press.
		if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.soundMode == 0)
		{
			SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.soundMode = 3;
			this.gameObject.GetComponent<Toggle>().isOn = false;
			appearCharaobj.StopBgm();
		}
		else
		{
			SingletonMonoBehaviour<WaterGameSystemData>.Instance.saveData.soundMode = 0;
			this.gameObject.GetComponent<Toggle>().isOn = true;
			appearCharaobj.StartBgm();
		}
	}
}
