using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A stack of views: only the top one is shown, and the title label follows it.
/// </summary>
public class NavigationViewController : ViewController
{
	[SerializeField]
	private Text titleLabel;

	private List<ViewController> viewStack = new List<ViewController>();

	public void Push(ViewController view)
	{
		if (viewStack.Count > 0) {
			viewStack[viewStack.Count - 1].gameObject.SetActive(false);
		}
		viewStack.Add(view);
		ShowTop();
	}

	public void Pop()
	{
		if (viewStack.Count > 1) {
			viewStack[viewStack.Count - 1].gameObject.SetActive(false);
			viewStack.RemoveAt(viewStack.Count - 1);
			ShowTop();
		}
	}

	/// <summary>
	/// Goes back to the first view.
	/// </summary>
	public void Reset()
	{
		while (viewStack.Count > 1) {
			Pop();
		}
	}

	private void ShowTop()
	{
		ViewController top = viewStack[viewStack.Count - 1];
		top.gameObject.SetActive(true);
		titleLabel.text = top.Title;
	}
}
