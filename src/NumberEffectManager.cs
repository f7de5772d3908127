/*
 * Pools number effects. A request reuses the first listed effect that is not drawing, or else
 * instantiates a new one and keeps it in the list, which only grows.
 */
using UnityEngine;
using System.Collections.Generic;

public class NumberEffectManager : MonoBehaviour 
{
	public NumberEffectControl m_numberEffectPrefab;
	List<NumberEffectControl> m_effectList = new List<NumberEffectControl>();	
	// Use this for initialization
	void Start () 
	{
	}

	public void RequestNumberEffect(string str, Vector3 position)
	{
		NumberEffectControl numobj= m_effectList.Find(x => x.m_isEnableDraw == false);


		Vector3 effectPosition=position;

		// Effects always start at height 1.0, whatever y the caller passed.
		effectPosition.y=1.0f;
		if(null==numobj)
		{

			numobj = Instantiate(m_numberEffectPrefab, position, Quaternion.identity);
			m_effectList.Add(numobj);
		}

		if(null==numobj)
		{
			print("cant make obj");
			return;
		}

		numobj.StartEffect(str, effectPosition);
	}

	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
