/*
 * Parses gun configuration rows into GunBase, keyed by gunId. BuyGun copies one configuration row
 * into the player's UserGunType as an unequipped gun, and SallGun removes it and clears either
 * hand that held it. Both save the player's guns right away through EsaySaveData.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using System;

/// <summary>
/// 枪械配置，同时也是玩家拥有的枪（UserGunType）和好友的枪（FriendGunDic）
/// </summary>
public class ConfigOfGunBase {
	public int gunId;
	public string gunName;
	public string gunContent;
	public int gunType;
	public int gunLevel;
	public int location;//1主手 2副手 0未装备
	public int fire;
	public int clips;
	public int count;
	public int starLevel;
	public int modeId;
	public int picId;
	public int payGold;
	public int payMoney;
	public int gunClaimLv;
	public static Dictionary<int,ConfigOfGunBase> GunBase = new Dictionary<int,ConfigOfGunBase>();
	public static Dictionary<int,ConfigOfGunBase> UserGunType = new Dictionary<int,ConfigOfGunBase>();
	public static Dictionary<int,ConfigOfGunBase> FriendGunDic = new Dictionary<int,ConfigOfGunBase>();
	public static ConfigOfGunBase ConventM(JSONObject obj){
		ConfigOfGunBase g=new ConfigOfGunBase();
		g.gunId=Convert.ToInt32(obj.GetNumber("gunId"));
		g.gunName=obj.GetString("gunName");
		g.gunContent=obj.GetString("gunContent");
		g.gunType=Convert.ToInt32(obj.GetNumber("gunType"));
		g.gunLevel=Convert.ToInt32(obj.GetNumber("gunLevel"));
		g.fire=Convert.ToInt32(obj.GetNumber("fire"));
		g.clips=Convert.ToInt32(obj.GetNumber("clips"));
		g.count=Convert.ToInt32(obj.GetNumber("count"));
		g.starLevel=Convert.ToInt32(obj.GetNumber("starLevel"));
		g.modeId=Convert.ToInt32(obj.GetNumber("modeId"));
		g.picId=Convert.ToInt32(obj.GetNumber("picId"));
		g.payGold=Convert.ToInt32(obj.GetNumber("payGold"));
		g.payMoney=Convert.ToInt32(obj.GetNumber("payMoney"));
		g.gunClaimLv=Convert.ToInt32(obj.GetNumber("gunClaimLv"));
		// A second row with the same gunId replaces the first.
		GunBase[g.gunId]=g;
		return g;
	}
	/// <summary>
	/// 获得一把枪：按配置复制一份放入玩家枪库（未装备）并保存
	/// </summary>
	public static void BuyGun(int gunId){
		// The Dictionary indexer throws KeyNotFoundException for a gunId missing from GunBase,
		// before anything is changed.
		ConfigOfGunBase b=GunBase[gunId];
		ConfigOfGunBase g=new ConfigOfGunBase();
		g.gunId=b.gunId;
		g.gunName=b.gunName;
		g.gunContent=b.gunContent;
		g.gunType=b.gunType;
		g.gunLevel=b.gunLevel;
		g.location=0;
		g.fire=b.fire;
		g.clips=b.clips;
		g.count=b.count;
		g.starLevel=b.starLevel;
		g.modeId=b.modeId;
		g.picId=b.picId;
		// Buying a gun the player already has replaces the stored copy, which resets it to
		// unequipped.
		UserGunType[gunId]=g;
		EsaySaveData.Instance.SaveUserGuns();
	}
	/// <summary>
	/// 卖掉一把枪：从枪库移除，装备着的位置清空，并保存
	/// </summary>
	public static void SallGun(int gunId){
		// Remove does nothing when the gun is not owned; the hand ids are still checked against
		// it.
		UserGunType.Remove(gunId);
		if(UserGuns.zhushouID==gunId)
			UserGuns.zhushouID=0;
		if(UserGuns.fushouID==gunId)
			UserGuns.fushouID=0;
		EsaySaveData.Instance.SaveUserGuns();
	}
}
