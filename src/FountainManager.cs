/*
 * Arranges fountain child objects for a level. It picks a layout from FountainLayoutData and
 * applies each entry's active flag, position, rotation and scale to the direct child with the same
 * name. Start must run first to cache the default layout, which is used when no layout covers the
 * level.
 */
using System.Collections.Generic;
using UnityEngine;

public class FountainManager : MonoBehaviour 
{
	// 噴水を配置するオブジェクトを取得しておく
	[SerializeField]
	private List<GameObject> fountains;

	[SerializeField]
	private FountainLayoutData fountainLayout;

	private FountainLayoutData.Param currentParam;

	private FountainLayoutData.Param initParam;

	// Use this for initialization
	void Start () 
	{

		this.initParam = this.fountainLayout.list.Find(obj => obj.layoutName == "初期配置");
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void SetupFountains(int level)
	{
		// Both bounds are inclusive, so level 5 matches both the range 1–5 and the range 5–9.
		List<FountainLayoutData.Param> paramList = this.fountainLayout.list.FindAll(obj => obj.levelMin <= level && obj.levelMax >= level);
		FountainLayoutData.Param selectedParam = null;

		//マッチ無しで初期配置
		if (paramList.Count == 0) 
		{
			selectedParam = this.initParam;
		}
		else
		{
			//条件があえば、ランダム取得
			selectedParam = SelectLayout(paramList);
		}

		currentParam = selectedParam;

		foreach(FountainLayoutData.Param.Layout layout in selectedParam.list)
		{
			Transform hitTransform = this.SearchChild(layout.objectName);
			if (hitTransform != null)
			{
				hitTransform.gameObject.SetActive(layout.isActive);
				hitTransform.localPosition = layout.localPosition;
				hitTransform.localRotation = Quaternion.Euler(layout.localRotation);
				hitTransform.localScale = layout.localScale;

				// Destroys every child of the placed object, so nothing left under it from earlier
				// stays.
				DestroyChildren(hitTransform);
			}
		}
	}

	public FountainLayoutData.Param SelectLayout(List<FountainLayoutData.Param> list)
	{
		// A single candidate is returned as it is. With more, a random index is drawn (the int
		// form of Random.Range excludes the upper bound) and redrawn while it matches the current
		// layout's name.
		FountainLayoutData.Param param = list[0];
		if (list.Count > 1)
		{
			param = list[Random.Range(0, list.Count)];

			if ((currentParam != null) && (currentParam.layoutName == param.layoutName))
			{
				param = this.SelectLayout(list);
			}
		}
		return param;
	}

	/// <summary>
	/// Checks direct children only and returns the first match by name, or null; SetupFountains
	/// skips a null result.
	/// </summary>
	public Transform SearchChild(string name)
	{
		Transform parentTransform = this.gameObject.transform;
		int count = parentTransform.childCount;

		Transform hitTransform = null;

		for (int i = 0; i < count; i++)
		{
			Transform childTransform = parentTransform.GetChild(i);
			if (childTransform.name == name)
			{
				hitTransform = childTransform;
				break;
			}
		}

		return hitTransform;
	}

	public void DestroyChildren(Transform fountain)
	{
		int count = fountain.childCount;

		for (int i = 0; i < count; i++)
		{
			Transform childTransform = fountain.GetChild(i);
			Destroy(childTransform.gameObject);
		}
	}
}
