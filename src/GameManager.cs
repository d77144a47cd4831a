using System.IO;
using UnityEngine;

public static class GameManager
{
	/// <summary>
	/// The hidden-word game's save file, in the app's data folder.
	/// </summary>
	public static string SaveDataPath
	{
		get
		{
			return Path.Combine(Application.persistentDataPath, "SaveData.txt");
		}
	}
}
