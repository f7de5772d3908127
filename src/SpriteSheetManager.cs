using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The sprites of sprite sheets in Resources, by sheet and sprite name.
/// </summary>
public class SpriteSheetManager
{
	private static Dictionary<string, Dictionary<string, Sprite>> sheets = new Dictionary<string, Dictionary<string, Sprite>>();

	public static void Load(string path)
	{
		Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
		foreach (Sprite sprite in Resources.LoadAll<Sprite>(path)) {
			sprites[sprite.name] = sprite;
		}
		sheets[path] = sprites;
	}

	public static Sprite GetSpriteByName(string path, string name)
	{
		Sprite sprite;
		return sheets[path].TryGetValue(name, out sprite) ? sprite : null;
	}
}
