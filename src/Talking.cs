/*
 * Holds the battle dialogue lines from config, keyed by the key field; a repeated key keeps the
 * last row's words.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using System;

/// <summary>
/// 战斗中的对话，键如 "S9_1H"（末字母决定头像）
/// </summary>
public class Talking {
	public static Dictionary<string,string> Talk = new Dictionary<string,string>();
	public static void ConventM(JSONObject obj){
		Talk[obj.GetString("key")]=obj.GetString("words");
	}
}
