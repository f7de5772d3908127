/*
 * Looks up point types in list by their type string, and the first match wins. An unknown type
 * gives priority 0, an empty icon name, and its own type string as its name.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The point types: sort priority, shown name and icon.
/// </summary>
public class GamePointData : ScriptableObject
{
	public List<Param> list = new List<Param>();

	public int GetPriorityFromType(string type)
	{
		Param param = Find(type);
		return param != null ? param.priority : 0;
	}

	public string GetIconSpriteNameFromType(string type)
	{
		Param param = Find(type);
		return param != null ? param.iconName : "";
	}

	public string GetPointNameFromType(string type)
	{
		Param param = Find(type);
		if (param == null) {
			return type;
		}
		// Only a Japanese system language gets the Japanese name; every other language gets the
		// English one.
		return Application.systemLanguage == SystemLanguage.Japanese ? param.nameJpn : param.nameEng;
	}

	private Param Find(string type)
	{
		return list.Find(p => p.type == type);
	}

	[System.Serializable]
	public class Param
	{
		public string type = "";
		public string nameJpn = "";
		public string nameEng = "";
		public int priority;
		public string iconName = "";
	}
}
