/*
 * Stamina settings loaded from config; ConventM overwrites the four statics, so when there are
 * several rows only the last one counts.
 */
using UnityEngine;
using Boomlagoon.JSON;
using System;

/// <summary>
/// 体力配置
/// </summary>
public class UserHpList {
	public static int gameCostPower;//每局消耗
	public static int powerAddValue;//购买一次增加
	public static int powerCostGold;//购买一次花费金砖
	public static int powerRecoveryTime;//回复一点所需秒数
	public static void ConventM(JSONObject obj){
		gameCostPower=Convert.ToInt32(obj.GetNumber("gameCostPower"));
		powerAddValue=Convert.ToInt32(obj.GetNumber("powerAddValue"));
		powerCostGold=Convert.ToInt32(obj.GetNumber("powerCostGold"));
		// Seconds per point: with 300, recovering 30 points takes 9000 seconds.
		powerRecoveryTime=Convert.ToInt32(obj.GetNumber("powerRecoveryTime"));
	}
}
