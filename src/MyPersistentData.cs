/*
 * Reads and deletes files under the persistent data path; both calls do nothing harmful when the
 * file is missing.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// persistentDataPath 下的文件读写
/// </summary>
public static class MyPersistentData
{
	//文件不存在时返回空串
	public static string ReadFile(string name)
	{
		string path = Path.Combine(Application.persistentDataPath, name);
		return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
	}

	public static void DeleteFile(string name)
	{
		string path = Path.Combine(Application.persistentDataPath, name);
		if (File.Exists(path))
		{
			File.Delete(path);
		}
	}
}
