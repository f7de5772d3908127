/*
 * Maps files in Application.persistentDataPath to objects and back with LitJson. The plain Load
 * returns null for a missing file. The coroutine Load and Save wait one frame, keep isLoading or
 * isSaving true until the work is done, and then report through the callback.
 */
using System;
using System.Collections;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// Reads and writes save data as JSON files in Application.persistentDataPath.
/// </summary>
public class SaveDataUtility
{
	private bool isLoading;
	private bool isSaving;

	public bool IsLoading()
	{
		return isLoading;
	}

	public bool IsSaving()
	{
		return isSaving;
	}

	/// <summary>
	/// Null when the file does not exist.
	/// </summary>
	public T Load<T>(string fileName) where T : class
	{
		string path = Path.Combine(Application.persistentDataPath, fileName);
		if (!File.Exists(path)) {
			return null;
		}
		return JsonMapper.ToObject<T>(File.ReadAllText(path));
	}

	public IEnumerator Load<T>(string fileName, Action<T> callback) where T : class
	{
		isLoading = true;
		// Yields once, so IsLoading reads true for at least one frame before the file is read.
		yield return null;
		T data = Load<T>(fileName);
		isLoading = false;
		if (callback != null) {
			callback(data);
		}
	}

	public IEnumerator Save<T>(T data, string fileName, Action<bool> callback)
	{
		isSaving = true;
		yield return null;
		bool success = true;
		try {
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(Path.Combine(Application.persistentDataPath, fileName), JsonMapper.ToJson(data));
		} catch (IOException) {
			success = false;
		}
		isSaving = false;
		if (callback != null) {
			callback(success);
		}
	}
}
