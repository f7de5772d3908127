/*
 * Toggles pause. From Playing it shows the pause layout and pauses the shared game system; from
 * Pause it hides the layout and resumes. In any other state it does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class pauseButton : MonoBehaviour {

	[SerializeField]
	private GameObject pauseLayout;

	// Use this for initialization
	void Start () {
		// The toggle always starts off, whatever the game state.
		this.gameObject.GetComponent<Toggle>().isOn = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Pause() {
		if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.state == GameState.Playing) {
			pauseLayout.SetActive(true);
			SingletonMonoBehaviour<WaterGameSystemData>.Instance.Pause(true);
		} else if (SingletonMonoBehaviour<WaterGameSystemData>.Instance.state == GameState.Pause) {
			pauseLayout.SetActive(false);
			SingletonMonoBehaviour<WaterGameSystemData>.Instance.Pause(false);
		}
	}
}
