/*
 * Parses each server reply line and copies its fields into the static tables and player objects
 * the rest of the game reads. Deal branches on the msg number, sends login and role replies
 * through SetUser and then SetRecords, and passes the setup text of reply 6 to DealMSG6, which
 * rebuilds the config tables. SocketSend clears the result flag that QingQiu polls before each
 * request, and it is set here once a reply has been handled.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using System;

public class SocketReceive {
	/// <summary>
	/// Cleared by SocketSend.Send before each request and by QingQiu when it takes an answer; set
	/// at the end of Deal and DealMSG6.
	/// </summary>
	public static bool result;//收到应答
	public static int userMoonId;//2002 无角色，2003 有角色
	public static bool issucceed;
	/// <summary>
	/// SendMSG4_ZhuCe resets it to -1 first, so -1 means no registration answer has arrived yet.
	/// </summary>
	public static int zhuceresult = -1;//1 注册成功，0 用户名已存在

	// 解析一行应答，设置各处读的数据，最后 result=true
	public static void Deal(string line){
		// A null parse returns before result is set, so a waiting QingQiu runs to its timeout.
		JSONObject obj = JSONObject.Parse(line);
		if(obj == null)
			return;
		issucceed = obj.GetBoolean("issucceed");
		switch(Convert.ToInt32(obj.GetNumber("msg"))){
		case 4:
			zhuceresult = Convert.ToInt32(obj.GetNumber("zhuceresult"));
			if(zhuceresult == 1)
				DengLuDaQu.accountId = Convert.ToInt32(obj.GetNumber("accountId"));
			break;
		case 5:
			UpdateVersionPanel.GetVersion(obj);
			break;
		case 6:
			UpdateVersionPanel.strs = obj.GetString("setup");
			DealMSG6(UpdateVersionPanel.strs);
			break;
		case 14:
			userMoonId = Convert.ToInt32(obj.GetNumber("userMoonId"));
			DengLuDaQu.accountId = Convert.ToInt32(obj.GetNumber("accountId"));
			SetUser(obj);
			break;
		case 101:
		case 102:
			SetUser(obj);
			break;
		case 103:
			Arena.arenaList.Clear();
			foreach(JSONValue v in obj.GetArray("arena"))
				Arena.GetArena(v.Obj);
			Jingjipaiming.lastTime = Convert.ToInt32(obj.GetNumber("lastTime"));
			break;
		case 24:
			//商城应答带来的商品，按 id 替换
			if(obj.GetArray("store") != null)
				foreach(JSONValue v in obj.GetArray("store")){
					// Items absent from this reply stay in StoreList.Dic; only the ids present are
					// replaced.
					StoreList.Dic.Remove(Convert.ToInt32(v.Obj.GetNumber("id")));
					StoreList.ConventM(v.Obj);
				}
			break;
		case 18:
			// The friend list is replaced whole; a repeated userId in the reply keeps its last
			// entry.
			UserBo.FriendsList.Clear();
			foreach(JSONValue v in obj.GetArray("friends")){
				UserBo f = new UserBo();
				f.userId = Convert.ToInt32(v.Obj.GetNumber("userId"));
				f.userName = v.Obj.GetString("userName");
				f.userLv = Convert.ToInt32(v.Obj.GetNumber("userLv"));
				UserBo.FriendsList[f.userId] = f;
			}
			break;
		case 8:
			ConfigOfGunBase.FriendGunDic.Clear();
			foreach(JSONValue v in obj.GetArray("guns")){
				int id = Convert.ToInt32(v.Number);
				// Ids not in GunBase are skipped, so the config from reply 6 must be loaded first
				// or the friend shows no guns.
				if(ConfigOfGunBase.GunBase.ContainsKey(id))
					ConfigOfGunBase.FriendGunDic[id] = ConfigOfGunBase.GunBase[id];
			}
			break;
		case 23:
		case 32:
			//买卖枪成功：服务器算出的钱，存档
			if(issucceed){
				UserBo.ub.userMoney = Convert.ToInt32(obj.GetNumber("userMoney"));
				if(EsaySaveData.Instance != null)
					EsaySaveData.Instance.SaveUserInfo();
			}
			break;
		case 303:
			JSONArray ids = obj.GetArray("playerId");
			JSONArray names = obj.GetArray("playerName");
			// Fills every slot of teamId: missing ids become 0, missing names become empty and
			// extra entries are dropped; e.g. ids [7] with names ["a"] give teamId {7,0,0} and
			// teamName {"a","",""}.
			for(int i = 0; i < Team3rd.teamId.Length; i++){
				Team3rd.teamId[i] = i < ids.Length ? Convert.ToInt32(ids[i].Number) : 0;
				Team3rd.teamName[i] = i < names.Length ? names[i].Str : string.Empty;
			}
			break;
		}
		// Skipped when any handler above throws; SocketSend.Send then logs the error and result
		// stays false.
		result = true;
	}

	// 登录/角色应答：角色身份、等级与收件箱
	static void SetUser(JSONObject obj){
		JSONObject u = obj.GetObject("user");
		if(u != null){
			if(UserBo.ub == null)
				UserBo.ub = new UserBo();
			UserBo.ub.userId = Convert.ToInt32(u.GetNumber("userId"));
			UserBo.ub.userName = u.GetString("userName");
			// The level can only rise: with a local level of 5, a reply carrying 3 keeps 5.
			UserBo.ub.userLv = Math.Max(UserBo.ub.userLv, Convert.ToInt32(u.GetNumber("userLv")));
			if(EsaySaveData.Instance != null)
				EsaySaveData.Instance.SaveUserInfo();
		}
		SetRecords(obj);
		JSONArray ms = obj.GetArray("messages");
		// A missing messages array keeps the old inbox, while an empty one clears it.
		if(ms == null)
			return;
		GetMessage.DicMess.Clear();
		foreach(JSONValue v in ms){
			GetMessage m = new GetMessage();
			m.message = v.Obj.GetString("message");
			m.fromUserName = v.Obj.GetString("fromUserName");
			m.date = v.Obj.GetString("date");
			GetMessage.DicMess[Convert.ToInt32(v.Obj.GetNumber("messageId"))] = m;
		}
	}

	// 角色记录：新手进度、成就、技能槽、已有技能；应答带上哪张就替换哪张并存档
	static void SetRecords(JSONObject obj){
		EsaySaveData e = EsaySaveData.Instance;
		JSONArray a = obj.GetArray("guide");
		// Guide entries are merged into xszd without clearing it, so steps absent from the reply
		// keep their stored state.
		if(a != null){
			foreach(JSONValue v in a){
				JuQingList j = JuQingList.ConventM(v.Obj);
				JuQingList.xszd[j.guideId] = j.isSuccess;
			}
			if(e != null) ES2.Save(JuQingList.xszd, e.path + "?tag=xszd");
		}
		// The remaining three tables are cleared and rebuilt whole, unlike the guide merge.
		if((a = obj.GetArray("achieve")) != null){
			TagetList.TList.Clear();
			foreach(JSONValue v in a) TagetList.ConventM(v.Obj);
		}
		if((a = obj.GetArray("slots")) != null){
			SlotStatue.SList.Clear();
			foreach(JSONValue v in a) SlotStatue.ConventM(v.Obj);
			if(e != null) e.SaveSkillPlot();
		}
		if((a = obj.GetArray("skills")) != null){
			UserHadSkill.UList.Clear();
			foreach(JSONValue v in a) UserHadSkill.ConventM(v.Obj);
			if(e != null) e.SaveHadSkills();
		}
	}

	/// <summary>
	/// 6号接口：解析配置数据（setup.txt），每张表一个数组，每行交给该表的 ConventM；旧表先清空
	/// </summary>
	public static void DealMSG6(string text){
		// The text must hold every array named below; tables load from top to bottom, so an
		// exception part-way leaves earlier tables reloaded and later ones untouched.
		JSONObject obj=JSONObject.Parse(text);
		ConfigOfGunBase.GunBase.Clear();
		foreach(JSONValue v in obj.GetArray("GunBase")) ConfigOfGunBase.ConventM(v.Obj);
		GunModleList.GList.Clear();
		foreach(JSONValue v in obj.GetArray("GunModleList")) GunModleList.ConventM(v.Obj);
		JunXian.junxian.Clear();
		foreach(JSONValue v in obj.GetArray("JunXian")) JunXian.ConventM(v.Obj);
		GameInfo.DicGameInfo.Clear();
		foreach(JSONValue v in obj.GetArray("GameInfo")) GameInfo.ConventM(v.Obj);
		Reward.rewardExp.Clear();
		Reward.rewardCash.Clear();
		foreach(JSONValue v in obj.GetArray("Reward")) Reward.ConventM(v.Obj);
		AchievementList.AList.Clear();
		foreach(JSONValue v in obj.GetArray("AchievementList")) AchievementList.ConventM(v.Obj);
		ZombiesMES.Zoms.Clear();
		foreach(JSONValue v in obj.GetArray("ZombiesMES")) ZombiesMES.ConventM(v.Obj);
		// Not cleared: each row overwrites the same static fields, so the last row wins.
		foreach(JSONValue v in obj.GetArray("UserHpList")) UserHpList.ConventM(v.Obj);
		goldPrice.DicGold.Clear();
		// The list is cleared too, since ConventM appends every row to it.
		goldPrice.goldlPriceist.Clear();
		foreach(JSONValue v in obj.GetArray("goldPrice")) goldPrice.ConventM(v.Obj);
		cashPrice.DicCash.Clear();
		foreach(JSONValue v in obj.GetArray("cashPrice")) cashPrice.ConventM(v.Obj);
		helpList.helpDic.Clear();
		foreach(JSONValue v in obj.GetArray("helpList")) helpList.ConventM(v.Obj);
		NPC.npcList.Clear();
		foreach(JSONValue v in obj.GetArray("NPC")) NPC.ConventM(v.Obj);
		Dialog.dlist.Clear();
		foreach(JSONValue v in obj.GetArray("Dialog")) Dialog.ConventM(v.Obj);
		Talking.Talk.Clear();
		foreach(JSONValue v in obj.GetArray("Talking")) Talking.ConventM(v.Obj);
		SkillList.SkillsDic.Clear();
		foreach(JSONValue v in obj.GetArray("SkillList")) SkillList.GetList(v.Obj);
		SlotList.SList.Clear();
		foreach(JSONValue v in obj.GetArray("SlotList")) SlotList.ConventM(v.Obj);
		ClassLv.classlv.Clear();
		foreach(JSONValue v in obj.GetArray("ClassLv")) ClassLv.GetClassLv(v.Obj);
		result=true;
	}
}
