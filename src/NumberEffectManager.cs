using UnityEngine;
using System.Collections.Generic;

public class NumberEffectManager : MonoBehaviour 
{
	public NumberEffectControl m_numberEffectPrefab;
	List<NumberEffectControl> m_aList = new List<NumberEffectControl>();	
	// Use this for initialization
	void Start () 
	{
	}

	public void RequestNumberEffect(string str, Vector3 position)
	{
		// Reuse the first pooled effect that is not drawing; a new one is created and pooled only
		// when every existing effect is busy.
		NumberEffectControl numobj= m_aList.Find(x => x.m_isEnableDraw == false);


		// StartEffect always gets y forced to 1.0, while a newly created object spawns at the
		// caller's original y.
		Vector3 position1=position;

		position1.y=1.0f;
		if(null==numobj)
		{

			numobj = Instantiate(m_numberEffectPrefab, position, Quaternion.identity);
			m_aList.Add(numobj);
		}

		if(null==numobj)
		{
			print("cant make obj");
			return;
		}

		numobj.StartEffect(str, position1);
	}

	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
