/*
 * Writes an exception's type and message, with local time and tag, to the Unity error log and
 * appends it to ErrorRecord.txt.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// 错误记录：追加到 persistentDataPath/ErrorRecord.txt
/// </summary>
public static class ErrorRecord
{
	public static void Record(Exception ex, string tag)
	{
		// No separator is added between the time and the tag, so the tag has to supply its own.
		string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + tag + ex.GetType().Name + ": " + ex.Message + "\n";
		Debug.LogError(line);
		File.AppendAllText(Path.Combine(Application.persistentDataPath, "ErrorRecord.txt"), line);
	}
}
