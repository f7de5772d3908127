using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A dialog with a title, a message, an OK button and, when a cancel title is given, a cancel button.
/// A press runs that button's delegate and closes the dialog.
/// </summary>
public class AlertViewController : ViewController
{
	[SerializeField]
	private Text titleLabel;
	[SerializeField]
	private Text messageLabel;
	[SerializeField]
	private Button cancelButton;
	[SerializeField]
	private Button okButton;

	private AlertViewOptions options;

	public static void Show(string title, string message, AlertViewOptions options)
	{
		GameObject prefab = Resources.Load("Prefabs/AlertView") as GameObject;
		AlertViewController alert = Instantiate(prefab).GetComponent<AlertViewController>();
		alert.UpdateContent(title, message, options);
	}

	private void UpdateContent(string title, string message, AlertViewOptions options)
	{
		this.options = options;
		titleLabel.text = title;
		messageLabel.text = message;

		bool hasCancel = !string.IsNullOrEmpty(options.cancelButtonTitle);
		cancelButton.gameObject.SetActive(hasCancel);
		if (hasCancel) {
			cancelButton.GetComponentInChildren<Text>().text = options.cancelButtonTitle;
			cancelButton.onClick.AddListener(OnPressCancelButton);
		}
		okButton.GetComponentInChildren<Text>().text = options.okButtonTitle;
		okButton.onClick.AddListener(OnPressOkButton);
	}

	private void OnPressCancelButton()
	{
		if (options.cancelButtonDelegate != null) {
			options.cancelButtonDelegate();
		}
		Destroy(gameObject);
	}

	private void OnPressOkButton()
	{
		if (options.okButtonDelegate != null) {
			options.okButtonDelegate();
		}
		Destroy(gameObject);
	}
}
