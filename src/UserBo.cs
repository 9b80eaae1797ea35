/*
 * Carries one player's fields; SocketReceive fills ub from login replies and rebuilds FriendsList
 * from reply 18, setting only id, name and level on each friend.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家数据（ub 为当前玩家，FriendsList 为好友）；新玩家从这些初始值开始
/// </summary>
public class UserBo {
	/// <summary>
	/// Starts null; SetUser creates it on the first reply with a user object, and the gun requests
	/// and XSZD read it without a null check.
	/// </summary>
	public static UserBo ub;
	public static Dictionary<int,UserBo> FriendsList = new Dictionary<int,UserBo>();
	public string userName = string.Empty;
	/// <summary>
	/// 剧情里的角色名，与 userName 是同一个名字
	/// </summary>
	public string name{
		get{ return userName; }
		set{ userName=value; }
	}
	public int userId;
	public short userSex;
	public int userLv = 1;
	public int userExp;
	public long userMaxExp;
	public int userMoney = 2000;//钞票
	public int userVRmb = 50;//金砖
	public int userPower = 30;//当前体力
	public int userMPower = 30;//体力上限
	public int userEnergy;
	public int userMEnergy;
	public int relation;
	public int maxRoster;
	public int roster;
	public int userDramaId = 1;//当前剧情关卡
	public long surplusTime;
	public int teamId;
	public int guide;
	public int userMaxHp;
	public int fireTime;
	public int vipLv;
	public int actId;
	public string actMeg = string.Empty;
}
