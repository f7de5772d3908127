/*
 * Plain data records marked Serializable so Unity can store them in fields: per-currency totals
 * and bests, named point counts with a sort priority, and opened elements.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CurrencyParameter
{
	public CurrencyType type;
	public ulong total;
	public ulong best;
}

[System.Serializable]
public class WaterGamePoint
{
    public string pointName;
    public int pointNum;
    public int sortPriority;
}

[System.Serializable]
public class WaterGameOpenElement
{
	public string elementID;
	public string elementName;
    public int count;
    public string addEffect;
    public float addEffectParam;
}
