/*
 * Parses stage rows into DicGameInfo, keyed by the row's id field.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using System;

/// <summary>
/// 关卡信息，按关卡id索引；gameId 为场景名
/// </summary>
public class GameInfo {
	public int gameId;
	public int queue;
	public int rewardId;
	public string tag;//任务目标
	public static Dictionary<long,GameInfo> DicGameInfo = new Dictionary<long,GameInfo>();
	public static GameInfo ConventM(JSONObject obj){
		GameInfo g=new GameInfo();
		g.gameId=Convert.ToInt32(obj.GetNumber("gameId"));
		g.queue=Convert.ToInt32(obj.GetNumber("queue"));
		g.rewardId=Convert.ToInt32(obj.GetNumber("rewardId"));
		g.tag=obj.GetString("tag");
		// The key is the "id" field, not gameId; a repeated id replaces the earlier row.
		DicGameInfo[Convert.ToInt64(obj.GetNumber("id"))]=g;
		return g;
	}
}
