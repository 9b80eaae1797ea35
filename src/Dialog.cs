/*
 * Parses dialogue lines from JSON and appends each one to the static dlist in load order; nothing
 * is deduplicated or sorted, so the queue and dramaId fields carry the ordering.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using System;

/// <summary>
/// 剧情对白：npcId 0 为主角，-1 为旁白；gameId 不为 -1 的一句开始该关卡
/// </summary>
public class Dialog {
	public string dialogContent;
	public int npcId;
	public int dramaId;
	public int dialogType;
	public int queue;
	public int gameId;
	public int isComplete;
	public int isExistGame;
	public int nextDramaId;
	public static List<Dialog> dlist = new List<Dialog>();
	public static Dialog ConventM(JSONObject obj){
		Dialog d=new Dialog();
		d.dialogContent=obj.GetString("dialogContent");
		d.npcId=Convert.ToInt32(obj.GetNumber("npcId"));
		d.dramaId=Convert.ToInt32(obj.GetNumber("dramaId"));
		d.dialogType=Convert.ToInt32(obj.GetNumber("dialogType"));
		d.queue=Convert.ToInt32(obj.GetNumber("queue"));
		d.gameId=Convert.ToInt32(obj.GetNumber("gameId"));
		d.isComplete=Convert.ToInt32(obj.GetNumber("isComplete"));
		d.isExistGame=Convert.ToInt32(obj.GetNumber("isExistGame"));
		d.nextDramaId=Convert.ToInt32(obj.GetNumber("nextDramaId"));
		dlist.Add(d);
		return d;
	}
}
