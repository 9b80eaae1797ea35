/*
 * Parses rank rows into junxian, keyed by level; a repeated level replaces the earlier rank.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using System;

/// <summary>
/// 军衔，按玩家等级索引
/// </summary>
public class JunXian {
	public int rankId;
	public string rankName;
	public static Dictionary<int,JunXian> junxian = new Dictionary<int,JunXian>();
	public static JunXian ConventM(JSONObject obj){
		JunXian j=new JunXian();
		j.rankId=Convert.ToInt32(obj.GetNumber("rankId"));
		j.rankName=obj.GetString("rankName");
		junxian[Convert.ToInt32(obj.GetNumber("level"))]=j;
		return j;
	}
}
