/*
 * Sends each request and handles its reply before returning. Send clears the reply flags, builds a
 * JSON object from msg and alternating name/value arguments, passes the text to MySocket.Send and
 * gives the reply line to SocketReceive.Deal. The public methods fix each request's msg number and
 * parameter names; SendMSG4_ZhuCe and SendMSG_14_main also reset the field their reply fills.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// 每个请求写一行 JSON {"msg":N, 参数...}，同步读回一行交给 SocketReceive。
/// </summary>
public class SocketSend {
	static void Send(int msg, params object[] kv){
		// Cleared first so that a flag left over from an earlier answer is not taken for this one.
		SocketReceive.result = false;
		SocketReceive.issucceed = false;
		Dictionary<string, object> d = new Dictionary<string, object>();
		d["msg"] = msg;
		// Arguments are read as name, value pairs; an odd trailing item is dropped and a
		// non-string name throws. Example: Send(4,"userName","a","pwd","b") builds
		// {"msg":4,"userName":"a","pwd":"b"}.
		for(int i = 0; i + 1 < kv.Length; i += 2)
			d[(string)kv[i]] = kv[i + 1];
		string back = MySocket.Send(JsonSerializer.Serialize(d));
		// A null reply is not parsed, so result stays false and a waiting QingQiu times out.
		if(back == null)
			return;
		try{
			SocketReceive.Deal(back);
		}catch(Exception e){
			SocketReceive.result = false;
			Debug.LogError("应答解析失败 " + msg + " " + e.Message);
		}
	}
	//注册
	public static void SendMSG4_ZhuCe(string userName, string pwd){
		SocketReceive.zhuceresult = -1;
		Send(4, "userName", userName, "pwd", pwd);
	}
	//版本
	public static void SendMSG5(int dataVersion, int system, int gameVersion, int modeVersion){
		Send(5, "dataVersion", dataVersion, "system", system, "gameVersion", gameVersion, "modeVersion", modeVersion);
	}
	//配置数据
	public static void SendMSG_6_version(){
		Send(6);
	}
	//好友信息
	public static void SendMSG_8_RMB(int friendId){
		Send(8, "friendId", friendId);
	}
	//进入战斗
	public static void SendMSG_10_InGame(int a0, int a1, int a2, int a3, int a4, int a5, int a6, int a7){
		Send(10, "gameID", new int[]{a0, a1, a2, a3, a4, a5, a6, a7});
	}
	//登录大区
	public static void SendMSG_14_main(int type, int accountId){
		SocketReceive.userMoonId = 0;
		Send(14, "type", type, "accountId", accountId);
	}
	//好友列表
	public static void SendMSG_18(string name, int userId, int type, int page){
		Send(18, "name", name, "userId", userId, "type", type, "page", page);
	}
	//买枪（带上玩家的钱，服务器算出新的钱）
	public static void SendMSG_23_gunBuy(int gunId, int userId){
		// UserBo.ub must already exist; the money sent is the local value, which the reply's
		// userMoney replaces on success.
		Send(23, "gunId", gunId, "userId", userId, "userMoney", UserBo.ub.userMoney);
	}
	//商城
	public static void SendMSG_24_Mall(int userId, int type){
		Send(24, "userId", userId, "type", type);
	}
	//卖枪
	public static void SendMSG_32_gunSell(int gunId, int userId){
		Send(32, "gunId", gunId, "userId", userId, "userMoney", UserBo.ub.userMoney);
	}
	//创建角色
	public static void SendMSG_101(string deviceId, string userName, string systemName, string systemVersion){
		Send(101, "deviceId", deviceId, "userName", userName, "systemName", systemName, "systemVersion", systemVersion);
	}
	//取角色数据
	public static void SendMSG_102(string deviceId){
		Send(102, "deviceId", deviceId);
	}
	//竞技场排名
	public static void SendMSG_103(int userId, int type){
		Send(103, "userId", userId, "type", type);
	}
	//放置建筑
	public static void SendMSG_121(int userId, int buildId, int x, int y){
		Send(121, "userId", userId, "buildId", buildId, "x", x, "y", y);
	}
	//队伍
	public static void SendMSG_303(int userId, int missionId){
		Send(303, "userId", userId, "missionId", missionId);
	}
}
