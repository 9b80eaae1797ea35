/*
 * Checks text against a word list loaded once from the TextHide resource, one trimmed non-blank
 * line per entry, and reports whether any entry occurs in it, ignoring case.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 敏感词检查，词表在 Resources/TextHide.txt，一行一个
/// </summary>
public static class TextHide
{
	private static List<string> words;

	public static bool ContainText(string text)
	{
		if (words == null)
		{
			words = new List<string>();
			UnityEngine.Object asset = Resources.Load("TextHide");
			// A missing resource leaves the list empty for good, so every later check returns
			// false.
			if (asset != null)
			{
				foreach (string line in asset.ToString().Split('\r', '\n'))
				{
					if (line.Trim() != string.Empty)
					{
						words.Add(line.Trim());
					}
				}
			}
		}
		foreach (string w in words)
		{
			if (text.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0)
			{
				return true;
			}
		}
		return false;
	}
}
