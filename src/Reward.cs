/*
 * Builds Reward rows from JSON config and files each one by rewardId into one of two shared static
 * tables, which DealMSG6 clears before reloading.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using System;

/// <summary>
/// 关卡奖励：type 1 经验，2 钞票
/// </summary>
public class Reward {
	public int rewardId;
	public int rewardNum;
	public static Dictionary<int,Reward> rewardExp = new Dictionary<int,Reward>();
	public static Dictionary<int,Reward> rewardCash = new Dictionary<int,Reward>();
	public static Reward ConventM(JSONObject obj){
		Reward r=new Reward();
		r.rewardId=Convert.ToInt32(obj.GetNumber("rewardId"));
		r.rewardNum=Convert.ToInt32(obj.GetNumber("rewardNum"));
		// Any type other than 1 lands in the cash table; a repeated rewardId overwrites the
		// earlier row.
		if(Convert.ToInt32(obj.GetNumber("type"))==1)
			rewardExp[r.rewardId]=r;
		else
			rewardCash[r.rewardId]=r;
		return r;
	}
}
