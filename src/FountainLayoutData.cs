using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fountain layouts, each for a range of levels.
/// </summary>
public class FountainLayoutData : ScriptableObject
{
	public List<Param> list = new List<Param>();

	[System.Serializable]
	public class Param
	{
		public string layoutName = "";
		public int levelMin;
		public int levelMax;
		public List<Layout> list = new List<Layout>();

		[System.Serializable]
		public class Layout
		{
			public string objectName = "";
			public bool isActive;
			public Vector3 localPosition;
			// Euler angles.
			public Vector3 localRotation;
			public Vector3 localScale;
		}
	}
}
