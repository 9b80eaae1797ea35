/*
 * Loads stage achievements from JSON rows, appending each to the static AList, so duplicate ids
 * stay as separate entries.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using System;

/// <summary>
/// 关卡成就（星级目标），locationId 为所属关卡
/// </summary>
public class AchievementList {
	public int id;
	public int locationId;
	public static List<AchievementList> AList = new List<AchievementList>();
	public static AchievementList ConventM(JSONObject obj){
		AchievementList a=new AchievementList();
		a.id=Convert.ToInt32(obj.GetNumber("id"));
		a.locationId=Convert.ToInt32(obj.GetNumber("locationId"));
		AList.Add(a);
		return a;
	}
}
