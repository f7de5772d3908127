using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


/// <summary>
/// Water game user data.
/// </summary>
[Serializable]
public class WaterGameData
{
    /// <summary>
    /// User data of a currency, such as powerjewel, yen, et cetera.
    /// </summary>
    public List<CurrencyParameter> currencyList = new List<CurrencyParameter>();

    /// <summary>
    /// User data of a point, such as diamond, rockbolt, et cetera.
    /// </summary>
    public List<WaterGamePoint> pointList = new List<WaterGamePoint>();

    /// <summary>
    /// User data of an element of a shop item. Note that the shop item is that user can change the environment.
    /// </summary>
    public List<WaterGameOpenElement> openElementList = new List<WaterGameOpenElement>();

    /// <summary>
    /// Sound mode.
    /// </summary>
    public int soundMode;

	/// <summary>
	/// play or not 
	/// </summary>
	public bool	viewTutorial1;
	public bool	viewTutorial2;
	public bool	viewTutorial3;


    /// <summary>
    /// Adds user value of a currency.
    /// </summary>
    /// <param name="type">Currency type.</param>
    /// <param name="value">Value to add.</param>
    public void AddCurrencyTotal(CurrencyType type, ulong value)
    {
        CurrencyParameter param = GetCurrency(type);

        // The cap is checked on the sum, so a total near ulong.MaxValue plus a large value can
        // wrap before the comparison; values stay at or below the cap when both inputs are small
        // enough not to wrap.
        if (param.total + value > 9999999999999999999ul)
        {
            param.total = 9999999999999999999ul;
        }
        else
        {
            param.total += value;
        }
    }

    /// <summary>
    /// Adds user value of a currency for high score.
    /// </summary>
    /// <param name="type">Currency type.</param>
    /// <param name="value">Value to add.</param>
    public void AddCurrencyBest(CurrencyType type, ulong value)
    {
        CurrencyParameter param = GetCurrency(type);

        if (param.best + value > 9999999999999999999ul)
        {
            param.best = 9999999999999999999ul;
        }
        else
        {
            param.best += value;
        }
    }

    /// <summary>
    /// Gets user data of a currency.
    /// </summary>
    /// <returns>User data of a currency.</returns>
    /// <param name="type">Currency type.</param>
    public CurrencyParameter GetCurrency(CurrencyType type)
    {
        // Never returns null: a missing currency type is created with zero total and best and
        // appended, so reading a currency can grow the list.
        CurrencyParameter param = null;

        foreach (CurrencyParameter p in currencyList)
        {
            if (p.type == type)
            {
                param = p;
                break;
            }
        }

        if (param == null)
        {
            param = new CurrencyParameter();
            param.type = type;
            param.total = 0;
            param.best = 0;
            currencyList.Add(param);
        }

        return param;
    }

    /// <summary>
    /// Adds user value of a point.
    /// </summary>
    /// <param name="name">Name of a point.</param>
    /// <param name="value">Value to add.</param>
    /// <param name="priority">Sort priority.</param>
	public void AddGamePoint(string name, int value, int priority)
    {
        WaterGamePoint param = GetGamePointObj(name);

        // A point seen for the first time keeps the priority passed here; later calls do not
        // change its sortPriority.
        if (param == null)
        {
            param = new WaterGamePoint();
            param.pointName = name;
            param.pointNum = 0;
            param.sortPriority = priority;

            pointList.Add(param);
        }

        // Point counts are capped at 2000000000, below int.MaxValue, so adding two capped values
        // still fits in an int before the check.
        if (param.pointNum + value > 2000000000)
        {
            param.pointNum = 2000000000;
        }
        else
        {
            param.pointNum += value;
        }
    }

    /// <summary>
    /// Gets user data of a point.
    /// </summary>
    /// <returns>User data of a point.</returns>
    /// <param name="name">Name of a point.</param>
    public WaterGamePoint GetGamePointObj(string name)
    {
        WaterGamePoint param = null;

        foreach (WaterGamePoint p in pointList)
        {
            if (p.pointName == name)
            {
                param = p;
                break;
            }
        }

        return param;
    }

    /// <summary>
    /// Gets user data of a point.
    /// </summary>
    /// <returns>User data of a point.</returns>
    /// <param name="name">Name of a point.</param>
    public int GetGamePoint(string name)
    {
        WaterGamePoint param = GetGamePointObj(name);

        int ret = 0;

        // Returns 0 both for an unknown name and for a point that exists with zero.
        if (param != null && param.pointName == name)
        {
            ret = param.pointNum;
        }

        return ret;
    }


    /// <summary>
    /// Sort the point list.
    /// </summary>
    public void Sort()
    {
        // List.Sort is not stable, so points with equal sortPriority may change relative order
        // between sorts.
        pointList.Sort(new ParamCompare());
    }

    public class ParamCompare : IComparer<WaterGamePoint>
    {
        public int Compare(WaterGamePoint x, WaterGamePoint y)
        {
            // Orders by ascending sortPriority only; names are not compared.
            if (x.sortPriority < y.sortPriority)
            {
                return -1;
            }
            else if (x.sortPriority > y.sortPriority)
            {
                return 1;
            }

            return 0;
        }
    }

    /// <summary>
    /// Gets the open element data by the param.
    /// </summary>
    /// <returns>The open element.</returns>
    /// <param name="data">Data.</param>
    public WaterGameOpenElement GetOpenElement(ShopItemData.Param data)
    {
        return GetOpenElement(data.elementID);
    }

    /// <summary>
    /// Gets the open element data by the id.
    /// </summary>
    /// <returns>The open element.</returns>
    /// <param name="id">Identifier.</param>
    public WaterGameOpenElement GetOpenElement(string id)
    {
        // Returns null when the id has not been opened; callers test for null to mean "not owned".
        WaterGameOpenElement param = null;

        foreach (WaterGameOpenElement p in openElementList)
        {
            if (p.elementID == id)
            {
                param = p;
                break;
            }
        }

        return param;
    }

    
    /// <summary>
    /// Sums up additional values to add point, to add time, to add power.
    /// </summary>
    /// <returns>The element add parameter.</returns>
    /// <param name="addEffectName">Add effect name.</param>
    public float GetElementAddParam(string addEffectName)
    {
        float ret = 0f;

        // Adds up every open element with this effect name; count is not used, so an element
        // opened several times still contributes its addEffectParam once.
        foreach (WaterGameOpenElement p in openElementList)
        {
            if (p.addEffect == addEffectName)
            {
                ret += p.addEffectParam;
            }
        }

        return ret;
    }


	
    /// <summary>
    /// Selects a shop item for env.
    /// </summary>
    /// <param name="data">Data.</param>
    public void OpenElement(ShopItemData.Param data)
    {
        WaterGameOpenElement param = GetOpenElement(data);

        if (param == null)
        {
            param = new WaterGameOpenElement();
            param.elementID = data.elementID;

            // The display name is fixed from the device language at the moment of opening and is
            // not refreshed if the language changes later.
            if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                param.elementName = data.nameJpn;
            }
            else
            {
                param.elementName = data.nameEng;
            }

            param.count = 1;
            param.addEffect = data.addEffect;
            param.addEffectParam = data.addEffectParam;
            openElementList.Add(param);
        }
        else
        {
            // Repeat opens raise the count, held between 1 and 99.
            param.count = Mathf.Clamp(param.count + 1, 1, 99);
        }

    }

    /// <summary>
    /// Deselects a shop item.
    /// </summary>
    /// <param name="data">Data.</param>
    public void CloseElement(ShopItemData.Param data)
    {
        foreach (WaterGameOpenElement param in openElementList)
        {
            if (param.elementID == data.elementID)
            {
                // Removing inside the foreach is followed at once by break, so the enumerator is
                // not advanced after the list is changed.
                param.count--;

                if (param.count <= 0)
                {
                    openElementList.Remove(param);
                }

                break;
            }
        }
    }
}
