using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts by key, in Japanese and English.
/// </summary>
public class GameTextData : ScriptableObject
{
	public List<Param> list = new List<Param>();

	public string GetText(string key)
	{
		Param param = list.Find(p => p.key == key);
		if (param == null) {
			return "";
		}
		return Application.systemLanguage == SystemLanguage.Japanese ? param.jpn : param.eng;
	}

	[System.Serializable]
	public class Param
	{
		public string key = "";
		public string jpn = "";
		public string eng = "";
	}
}
