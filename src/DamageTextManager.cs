/*
 * Spawns floating number labels on a canvas. Each public method formats an integer into a string
 * and passes it, with one of two hidden text templates, to the private Show. Show clones the
 * template and starts a move tween and a fade tween on the clone. The move tween ends by calling
 * OnComplete on the clone, so each label removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageTextManager : ViewController
{
	[SerializeField]
	private Canvas parentCanvas;
	[SerializeField]
	private GameObject baseTextObject;
    [SerializeField]
    private GameObject baseTextX2Object;

	[Tooltip("数字表示時間")]
	[SerializeField]
	[Space(15)]
	private float appearTime = 0.7f;

	[Tooltip("Y方向移動距離")]
	[SerializeField]
	private float moveY = 10;

	/// <summary>
	/// With the defaults the fade starts at 0.3 s and lasts 0.7 - 0.3 = 0.4 s, so it ends together
	/// with the 0.7 s move.
	/// </summary>
	[Tooltip("フェードアウトディレイ(表示時間より大きな数字を指定するとおかしくなります)")]
	[SerializeField]
	private float fadeDelay = 0.3f;

	// Use this for initialization
	void Start () 
	{
		// The templates stay hidden and only their clones are shown; a clone copies the inactive
		// state, which is why Show switches it on.
		baseTextObject.SetActive(false);
        baseTextX2Object.SetActive(false);
	}

	public void Show(Vector3 pos, int number)
	{
        Show(this.baseTextObject, pos, number.ToString());
	}

    public void ShowX2(Vector3 pos, int number)
    {
        Show(this.baseTextX2Object, pos, number.ToString());
    }

    public void ShowMoney(Vector3 pos, int number, bool yen)
    {
        if (yen == true)
        {
            Show(this.baseTextObject, pos, number.ToString());
        }
        else
        {
            // Without yen the number is read as hundredths: 1234 gives first 12 and second 34,
            // shown as "12.34", while 5 gives first 0, shown as ".05".
            int first = number / 100;
            int second = number % 100;

            if (first > 0)
            {
                string str = first.ToString() + "." + second.ToString("D2");
                Show(this.baseTextObject, pos, str);
            }
            else
            {
                string str = "." + second.ToString("D2");
                Show(this.baseTextObject, pos, str);
            }
        }
    }
    /// <summary>
    /// Same formatting as ShowMoney, but drawn with the X2 template.
    /// </summary>
    public void ShowMoneyX2(Vector3 pos, int number, bool yen)
    {
        if (yen == true)
        {
            Show(this.baseTextX2Object, pos, number.ToString());
        }
        else
        {
            int first = number / 100;
            int second = number % 100;

            if (first > 0)
            {
                string str = first.ToString() + "." + second.ToString("D2");
                Show(this.baseTextX2Object, pos, str);
            }
            else
            {
                string str = "." + second.ToString("D2");
                Show(this.baseTextX2Object, pos, str);
            }
        }
    }
	/// <summary>
	/// The move and the fade run on the clone in parallel. SetAlpha receives each interpolated
	/// value from 1 down to 0, and OnComplete is sent to the clone, not to this manager.
	/// </summary>
	private void Show(GameObject baseObj, Vector3 pos, string text)
	{
		GameObject obj = Object.Instantiate(baseObj);

		obj.transform.SetParent(this.parentCanvas.transform);
		obj.transform.localPosition = Vector3.zero;
		obj.transform.position = pos;
		// Reset after parenting, because SetParent keeps the world scale and can leave a different
		// local scale under the canvas.
		obj.transform.localScale = Vector3.one;
		obj.SetActive(true);
		// 値をセットする
		obj.GetComponent<Text>().text = text;

		// 移動先を指定しておく
		Vector3 dest =  new Vector3(pos.x, pos.y + this.moveY, pos.z);
		// 移動させる
		iTween.MoveTo(obj, iTween.Hash(
			"position", dest,
			"time", this.appearTime,
			"easeType", iTween.EaseType.easeInOutSine,
			"oncomplete", "OnComplete",
			"oncompletetarget", obj));

		// フェードアウトさせる
		iTween.ValueTo(obj, iTween.Hash(
			"from", 1f,
			"to", 0f,
			"delay", this.fadeDelay,
			"time", this.appearTime - this.fadeDelay,
			"easeType", iTween.EaseType.easeInOutSine,
			"onupdate", "SetAlpha",
			"onupdatetarget", obj));
	}
}
