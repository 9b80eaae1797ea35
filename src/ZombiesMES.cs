/*
 * Zombie stats from config, filed by id in the shared Zoms table, which DealMSG6 clears before
 * loading; a repeated id keeps the last row.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using System;

/// <summary>
/// 僵尸属性，按僵尸id索引；modeId 为 zembines/ 下的模型
/// </summary>
public class ZombiesMES {
	public int modeId;
	public int hp;
	public int dps;
	public float speed;
	public static Dictionary<int,ZombiesMES> Zoms = new Dictionary<int,ZombiesMES>();
	public static ZombiesMES ConventM(JSONObject obj){
		ZombiesMES z=new ZombiesMES();
		z.modeId=Convert.ToInt32(obj.GetNumber("modeId"));
		z.hp=Convert.ToInt32(obj.GetNumber("hp"));
		z.dps=Convert.ToInt32(obj.GetNumber("dps"));
		// Speed keeps its fraction, while the int fields are rounded by Convert.ToInt32.
		z.speed=(float)obj.GetNumber("speed");
		Zoms[Convert.ToInt32(obj.GetNumber("id"))]=z;
		return z;
	}
}
