/*
 * Loads and saves the player's persistent state through Easy Save 2 tags kept in one file named by
 * path, and reads comma-separated configuration tables from Resources into static lists. Init runs
 * once: it creates the singleton and UserBo.ub, loads each saved collection into its static
 * runtime list, seeds defaults where a list comes back empty, then loads user info and the
 * configuration tables. Each Get method parses comma-joined strings from a private dictionary into
 * static runtime objects. The matching Save method rebuilds those strings from the runtime objects
 * and writes the dictionary back under the same tag, so the field order in both must match.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 基本数据
/// </summary>
public class EsaySaveData : MonoBehaviour
{
	
	/// <summary>
	/// Set once by Init; while it is non-null, later Init calls return false without reloading
	/// anything.
	/// </summary>
	public static EsaySaveData Instance=null;
	/// <summary>
	/// 文件存储路径
	/// </summary>
	public string path="BaseData";
	/// <summary>
	/// 玩家基地布局数据
	/// </summary>
	public Dictionary<int,string> maps=new Dictionary<int, string>();
	/// <summary>
	/// 玩家经验信息
	/// </summary>
	public Dictionary<int,int> userExp=new Dictionary<int, int >();
	/// <summary>
	/// 技能格子数据
	/// </summary>
	Dictionary<int,string> skillPlot=new Dictionary<int, string>();	
	/// <summary>
	/// 玩家拥有技能数据
	/// </summary>
	Dictionary<int,string> HadSkill=new Dictionary<int, string>();	
	/// <summary>
	/// 玩家枪械库数据
	/// </summary>
	Dictionary<int,string> guns=new Dictionary<int, string>();
	/// <summary>
	/// 玩家枪械碎片库数据
	/// </summary>
	Dictionary<int,int> gunparts=new Dictionary<int, int>();
	/// <summary>
	/// 成就列表
	/// </summary>
	public Dictionary<int,int> Achievement=new Dictionary<int, int>();
	/// <summary>
	/// Returns true only on the first call. The order matters: UserBo.ub must exist before any Get
	/// fills it, and each default block runs only after its Get has left the list empty, so saved
	/// data is not replaced by defaults.
	/// </summary>
	public static bool Init(){
		if(Instance!=null)
			return false;
		Instance=new EsaySaveData();
		UserBo.ub=new UserBo();
		Instance.GetMapData();
		if(HadBuildList.HList.Count<1){//如果该玩家无基地信息则初始化三个默认建筑。
			HadBuildList H1=new HadBuildList();
			H1.id=1;
			H1.buildLv=1;
			H1.buildId=8001;
			H1.longitude=9;
			H1.latitude=6;
			H1.updateTime=0;
			HadBuildList.HList.Add(H1);
			HadBuildList H2=new HadBuildList();
			H2.id=2;
			H2.buildLv=1;
			H2.buildId=8003;
			H2.longitude=9;
			H2.latitude=13;
			H2.updateTime=0;
			HadBuildList.HList.Add(H2);
			HadBuildList H3=new HadBuildList();
			H3.id=3;
			H3.buildLv=1;
			H3.buildId=8002;
			H3.longitude=4;
			H3.latitude=10;
			H3.updateTime=0;
			HadBuildList.HList.Add(H3);
			// The three defaults are written to disk at once, so the next start loads them instead
			// of seeding again.
			Instance.SaveMapData();
		}
		// A missing tag throws, and the catch leaves JuQingList.xszd as it was; if it is still
		// empty, SetJinDu is called for 0 through 5.
		try{
			JuQingList.xszd=ES2.LoadDictionary<int,int>(Instance.path+"?tag=xszd");
		}catch{}
		if(JuQingList.xszd.Count<1){
			for(int i=0;i<6;i++){
				JuQingList.SetJinDu(i);
			}	
		}		
		Instance.GetSkillPlot();
		// Seeds four slots with ids 1 to 4, each with skill 0 and count 0, with only slot 1
		// unlocked, and saves them.
		if(SlotStatue.SList.Count<1){
			for(int i=1;i<5;i++){
				SlotStatue SS=new SlotStatue();
				SS.slotId=i;
				SS.skillId=0;
				SS.count=0;
				if(i==1){
					SS.isUnlock=1;
				}else{
					SS.isUnlock=0;
				}
				SlotStatue.SList.Add(i,SS);
			}
			Instance.SaveSkillPlot();
		}	
		Instance.GetHadSkills();
		// With no saved skills the player gets skill 1 with count 1 and skillSlot 0, saved at
		// once.
		if(UserHadSkill.UList.Count<1){
			UserHadSkill UH=new UserHadSkill();
			UH.skillId=1;
			UH.count=1;
			UH.skillSlot=0;
			UserHadSkill.UList.Add(UH.skillId,UH);
			Instance.SaveHadSkills();
		}
		Instance.GetUserGuns();
		Instance.GetGunParts();
		// The default part entry (debrisId 1, count 0) is only put in memory; it reaches disk on
		// the next SaveGunParts.
		if(UserGunParts.ulist.Count<1){
			UserGunParts GP=new UserGunParts();
			GP.debrisId=1;
			GP.count=0;
			UserGunParts.ulist.Add(1,GP);
		}
		Instance.GetUserInfo();
        Instance.GetBuildTable();		
		Instance.GetUserExp();// 此方法必须放在 获取玩家基础数据之后。
        // The configuration tables are appended to static collections with Add, so running them
        // twice would duplicate rows or throw on keyed ones; the Instance guard keeps them to one
        // run.
        Instance.GetConfigurationTable();		
        Instance.GetAchievement();
        Instance.GetGameReward();
        Instance.GetStoreTable();
		return true;
	}

	#region 玩家基础信息
	/// <summary>
	/// Writes each UserBo.ub field under its own tag; GetUserInfo reads the same tags with matching
	/// types, such as long for userMaxExp and surplusTime and short for userSex.
	/// </summary>
	public void SaveUserInfo(){
		ES2.Save(UserBo.ub.userName,path+"?tag=userName");
		ES2.Save(UserBo.ub.userId,path+"?tag=userId");
		ES2.Save(UserBo.ub.userSex,path+"?tag=userSex");
		ES2.Save(UserBo.ub.userLv,path+"?tag=userLv");
		ES2.Save(UserBo.ub.userExp,path+"?tag=userExp");
		ES2.Save(UserBo.ub.userMoney,path+"?tag=userMoney");//玩家钞票
		ES2.Save(UserBo.ub.userVRmb,path+"?tag=userVRmb");//玩家vip卡数量
		ES2.Save(UserBo.ub.userPower,path+"?tag=userPower");//当前体力值
		if(UserBo.ub.userPower<0)
			UserBo.ub.userPower=0;
		ES2.Save(UserBo.ub.userMPower,path+"?tag=userMPower");//总体力值
		ES2.Save(UserBo.ub.userEnergy,path+"?tag=userEnergy");//当前能量
		ES2.Save(UserBo.ub.userMEnergy,path+"?tag=userMEnergy");//总能量
		ES2.Save(UserBo.ub.userMaxExp,path+"?tag=userMaxExp");
		ES2.Save(UserBo.ub.relation,path+"?tag=relation");//玩家友情值
		ES2.Save(UserBo.ub.maxRoster,path+"?tag=maxRoster");//玩家好友数量上限
		ES2.Save(UserBo.ub.roster,path+"?tag=roster");//玩家当前好友数量
		ES2.Save(UserBo.ub.userDramaId,path+"?tag=userDramaId");//当前剧情副本
		ES2.Save(UserBo.ub.surplusTime,path+"?tag=surplusTime");//体力回复剩余时间
		ES2.Save(UserBo.ub.teamId,path+"?tag=teamId");
		ES2.Save(UserBo.ub.guide,path+"?tag=guide");//当前新手阶段
		ES2.Save(UserBo.ub.userMaxHp,path+"?tag=userMaxHp");
		ES2.Save(UserBo.ub.fireTime,path+"?tag=fireTime");//发电机运行时间
		ES2.Save(UserBo.ub.vipLv,path+"?tag=vipLv");
        ES2.Save(UserBo.ub.actId, path + "?tag=actId");
        ES2.Save(UserBo.ub.actMeg, path + "?tag=actMeg");
	}
	/// <summary>
	/// Each field is loaded in its own try, so a missing tag leaves only that field at its current
	/// value and the rest still load.
	/// </summary>
	public void GetUserInfo(){
		try{
			UserBo.ub.userName=ES2.Load<string>(path+"?tag=userName");
		}catch{}
		try{
			UserBo.ub.userId=ES2.Load<int>(path+"?tag=userId");
		}catch{}
		try{
			UserBo.ub.userSex=ES2.Load<short>(path+"?tag=userSex");
		}catch{}
		try{
			UserBo.ub.userLv=ES2.Load<int>(path+"?tag=userLv");
		}catch{}
		try{
			UserBo.ub.userExp=ES2.Load<int>(path+"?tag=userExp");
		}catch{}
		try{
			UserBo.ub.userMoney=ES2.Load<int>(path+"?tag=userMoney");//玩家钞票
		}catch{}
		try{
			UserBo.ub.userVRmb=ES2.Load<int>(path+"?tag=userVRmb");//玩家vip卡数量
		}catch{}
		try{
			UserBo.ub.userPower=ES2.Load<int>(path+"?tag=userPower");//当前体力值
			// Negative stored power is raised to 0 on load.
			if(UserBo.ub.userPower<0)
				UserBo.ub.userPower=0;
		}catch{}
		try{
			UserBo.ub.userMPower=ES2.Load<int>(path+"?tag=userMPower");//总体力值
		}catch{}
		try{
			UserBo.ub.userEnergy=ES2.Load<int>(path+"?tag=userEnergy");//当前能量
		}catch{}
		try{
			UserBo.ub.userMEnergy=ES2.Load<int>(path+"?tag=userMEnergy");//总能量
		}catch{}
		try{
			UserBo.ub.userMaxExp=ES2.Load<long>(path+"?tag=userMaxExp");
		}catch{}
		try{
			UserBo.ub.relation=ES2.Load<int>(path+"?tag=relation");//玩家友情值
		}catch{}
		try{
			UserBo.ub.maxRoster=ES2.Load<int>(path+"?tag=maxRoster");//玩家好友数量上限
		}catch{}
		try{
			UserBo.ub.roster=ES2.Load<int>(path+"?tag=roster");//玩家当前好友数量
		}catch{}
		try{
			UserBo.ub.userDramaId=ES2.Load<int>(path+"?tag=userDramaId");//当前剧情副本
		}catch{}
		try{
			UserBo.ub.surplusTime=ES2.Load<long>(path+"?tag=surplusTime");//体力回复剩余时间
		}catch{}
		try{
			UserBo.ub.teamId=ES2.Load<int>(path+"?tag=teamId");
		}catch{}
		try{
			UserBo.ub.guide=ES2.Load<int>(path+"?tag=guide");//当前新手阶段
		}catch{}
		try{
			UserBo.ub.userMaxHp=ES2.Load<int>(path+"?tag=userMaxHp");
		}catch{}
		try{
			UserBo.ub.fireTime=ES2.Load<int>(path+"?tag=fireTime");//发电机运行时间
		}catch{}
		try{
			UserBo.ub.vipLv=ES2.Load<int>(path+"?tag=vipLv");
		}catch{}
        try{
            UserBo.ub.actId=ES2.Load<int>(path+"?tag=actId");
        }catch{}
        try{
            UserBo.ub.actMeg=ES2.Load<string>(path+"?tag=actMeg");
        }catch{}
	}
	#endregion 
	/// <summary>
	/// 根据用户等级获取最大经验值
	/// </summary>
	public void GetUserExp(){
		// The text is split on '\r'; row 0 is a header and the last piece, after the final line
		// break, is skipped. With CRLF endings each later row starts with '\n', which int.Parse
		// accepts as leading white space.
		string ms=Resources.Load("Configuration/UserExp").ToString();
		string[] message=ms.Split('\r');
		for(int i=1;i<message.Length-1;i++){
			string[] m=message[i].Split(',');
			// Column 0 is the level and column 1 its experience cap; a repeated level makes
			// Dictionary.Add throw.
			userExp.Add(int.Parse(m[0]),int.Parse(m[1]));
		}
		// Throws KeyNotFoundException if userLv is not a level in the table.
		UserBo.ub.userMaxExp=userExp[UserBo.ub.userLv];//当前等级的经验上限
	}
	#region 获取基地布局信息
	/// <summary>
	/// 保存基地布局数据
	/// </summary>
	/// <returns>The map data.</returns>
	public bool SaveMapData(){
		// Rebuilt from HadBuildList.HList on every save, so buildings no longer in the list drop
		// out of the saved map.
		maps.Clear();
		// GetMapData shifts the coordinates by the level's offset, so they are saved without it.
		int dx=0,dy=0;
		// Only levels 21, 31, 41 and 51 have an offset; any other level saves coordinates
		// unchanged. Example: at level 31 a building at longitude 9, latitude 13 is stored as 1,
		// 6.
		switch(CreatBuilding.buildLv){
		case 21: dx=2; dy=2; break;
		case 31: dx=8; dy=7; break;
		case 41: dx=13; dy=12; break;
		case 51: dx=18; dy=17; break;
		}
		for(int i=0;i<HadBuildList.HList.Count;i++){
			// Record layout is id, buildLv, buildId, longitude, latitude, updateTime, buildTime,
			// value; GetMapData reads fields 0 to 5 and 7.
			string s=HadBuildList.HList[i].id+","
				+HadBuildList.HList[i].buildLv+","+HadBuildList.HList[i].buildId+","+(HadBuildList.HList[i].longitude-dx)+","+
					(HadBuildList.HList[i].latitude-dy)+","+HadBuildList.HList[i].updateTime+","+HadBuildList.HList[i].buildTime+","
					+HadBuildList.HList[i].value;
			// After Clear this only matters when two buildings share an id; the later one in HList
			// then replaces the earlier.
			if(maps.ContainsKey(HadBuildList.HList[i].id))
				maps[HadBuildList.HList[i].id]=s;
			else
				maps.Add(HadBuildList.HList[i].id,s);
		}
		ES2.Save<int,string>(maps,path+"?tag=maps");
		return true;
	}
	/// <summary>
	/// 获取基地布局数据
	/// </summary>
	public void GetMapData(){
		// On a missing tag maps keeps its previous contents, and no buildings are added if it is
		// empty.
		try{
			maps=ES2.LoadDictionary<int,string>(path+"?tag=maps");
		}catch{}
		// Buildings are appended to HadBuildList.HList without clearing it first, so this expects
		// the list to start empty.
		foreach(int key in maps.Keys){
			Debug.Log("基地信息："+maps[key]);
			string[] ar=maps[key].Split(',');
			HadBuildList H=new HadBuildList();
			H.id=int.Parse(ar[0]);
			H.buildLv=int.Parse(ar[1]);
			H.buildId=int.Parse(ar[2]);
			// Each entry's offset uses CreatBuilding.buildLv as it stands when that entry is
			// parsed; it is updated when the entry with buildId 8001 is read.
			if(H.buildId==8001)	
				CreatBuilding.buildLv=H.buildLv;
			// Adds back the offset SaveMapData removed: at level 41 a stored 1, 2 becomes 14, 14.
			// Levels outside these cases set no coordinates.
			switch(CreatBuilding.buildLv){
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
				H.longitude=int.Parse(ar[3]);
				H.latitude=int.Parse(ar[4]);
				break;
			case 21:
				H.longitude=int.Parse(ar[3])+2;
				H.latitude=int.Parse(ar[4])+2;
				break;
			case 31:
				H.longitude=int.Parse(ar[3])+8;
				H.latitude=int.Parse(ar[4])+7;
				break;
			case 41:
				H.longitude=int.Parse(ar[3])+13;
				H.latitude=int.Parse(ar[4])+12;
				break;
			case 51:
				H.longitude=int.Parse(ar[3])+18;
				H.latitude=int.Parse(ar[4])+17;
				break;
			default:
				break;
			}
			H.updateTime=int.Parse(ar[5]);
			H.value=int.Parse(ar[7]);
			HadBuildList.HList.Add(H);
		}
	}
	#endregion
	/// <summary>
	/// 建筑配置数据
	/// </summary>
	/// <returns>The build table.</returns>
	public bool GetBuildTable(){
		// Reads columns 1 to 3 and 6 to 15 and skips 0, 4 and 5; header and trailing piece are
		// skipped as in GetUserExp.
		string ms=Resources.Load("Configuration/BuildTable").ToString();
		string[] message=ms.Split('\r');
		for(int i=1;i<message.Length-1;i++){
			BuildList BL=new BuildList();		
			string[] m=message[i].Split(',');
			BL.buildId=int.Parse(m[1]);
			BL.name=m[2];
			BL.type=int.Parse(m[3]);
			BL.lv=int.Parse(m[6]);
			BL.updateGold=int.Parse(m[7]);
			BL.updateCash=int.Parse(m[8]);
			BL.updateTime=int.Parse(m[9]);
			BL.updateType=int.Parse(m[10]);
			BL.desc=m[11];
			BL.unlockCostGold=int.Parse(m[12]);
			BL.unlockCostCash=int.Parse(m[13]);
			BL.unlockCostType=int.Parse(m[14]);
			BL.value=int.Parse(m[15]);
			// The key joins id and level as text: buildId 8001 at lv 2 gives "80012".
			BuildList.BList.Add(BL.buildId+""+BL.lv,BL);
		}
		return true;
	}
	public bool AddBuild(HadBuildList H){
		// The new id is one above the largest key in maps, which mirrors HList as of the last
		// SaveMapData or GetMapData; with no saved buildings it becomes 1.
		int id=0;
		foreach(int key in maps.Keys){
			if(id<key)
				id=key;
		}
		H.id=id+1;
		HadBuildList.HList.Add(H);
		SaveMapData();
		return true;
	}
	public bool DeletBuild(int id){
		for(int i=0;i<HadBuildList.HList.Count;i++){
			if(HadBuildList.HList[i].id==id)
			HadBuildList.HList.RemoveAt(i);
		}
		// Rewrites the saved map so the removal lasts past a restart.
		SaveMapData();
		return true;
	}
	#region 玩家技能相关
	/// <summary>
	/// 保存技能布局数据
	/// </summary>
	public void SaveSkillPlot(){
		string ms=string.Empty;
		foreach(int key in SlotStatue.SList.Keys){
			// Layout is slotId, skillId, count, isUnlock, read back in that order by GetSkillPlot;
			// entries are updated or added but never removed.
			ms=SlotStatue.SList[key].slotId+","+SlotStatue.SList[key].skillId+","+SlotStatue.SList[key].count+","+SlotStatue.SList[key].isUnlock;
			if(skillPlot.ContainsKey(key))
				skillPlot[key]=ms;
			else
				skillPlot.Add(key,ms);
		}
		ES2.Save<int,string>(skillPlot,path+"?tag=skillplot");
	}
	/// <summary>
	/// 获取技能布局数据
	/// </summary>
	public void GetSkillPlot(){
		try{
			skillPlot=ES2.LoadDictionary<int,string>(path+"?tag=skillplot");
		}catch{}
		foreach(int key in skillPlot.Keys){
			string[] ms=skillPlot[key].Split(',');
			SlotStatue SS=new SlotStatue();
			SS.slotId=int.Parse(ms[0]);
			SS.skillId=int.Parse(ms[1]);
			SS.count=int.Parse(ms[2]);
			SS.isUnlock=int.Parse(ms[3]);
			// A saved slot replaces any slot with the same id already in SList, so loading over
			// existing slots does not throw.
			if(SlotStatue.SList.ContainsKey(SS.slotId)){
				SlotStatue.SList[SS.slotId]=SS;
			}else{
				SlotStatue.SList.Add(SS.slotId,SS);
			}
		}
	}
	/// <summary>
	/// 获取玩家拥有技能数据
	/// </summary>
	public void GetHadSkills(){
		try{
			HadSkill=ES2.LoadDictionary<int,string>(path+"?tag=hadskills");
		}catch{}
		foreach(int key in HadSkill.Keys){
			string[] ms=HadSkill[key].Split(',');
			UserHadSkill UH=new UserHadSkill();
			UH.skillId=int.Parse(ms[0]);
			UH.count=int.Parse(ms[1]);
			UH.skillSlot=int.Parse(ms[2]);
			// Add throws if UList already holds this skillId, so this expects UList to start
			// without the saved ids.
			UserHadSkill.UList.Add(UH.skillId,UH);
		}
	}
	/// <summary>
	/// 保存玩家拥有的技能
	/// </summary>
	public void SaveHadSkills(){
		string ms=string.Empty;
		foreach(int key in UserHadSkill.UList.Keys){
			// Layout is skillId, count, skillSlot, matching GetHadSkills; HadSkill is not cleared,
			// so entries for skills no longer in UList are still saved.
			ms=UserHadSkill.UList[key].skillId+","+UserHadSkill.UList[key].count+","+UserHadSkill.UList[key].skillSlot;
			if(HadSkill.ContainsKey(key))
				HadSkill[key]=ms;
			else
				HadSkill.Add(key,ms);
		}
		ES2.Save<int,string>(HadSkill,path+"?tag=hadskills");
	}
	#endregion
	#region 玩家枪械库相关
	/// <summary>
	/// 获取玩家拥有的枪表
	/// </summary>
	public void GetUserGuns(){
		try{
			guns=ES2.LoadDictionary<int,string>(path+"?tag=userGuns");
		}catch{}
		foreach(int key in guns.Keys){
			string[] ms=guns[key].Split(',');
			ConfigOfGunBase GS=new ConfigOfGunBase();
			GS.gunId=int.Parse(ms[0]);
			GS.location=int.Parse(ms[1]);
			GS.gunType=int.Parse(ms[2]);
			GS.gunLevel=int.Parse(ms[3]);
			GS.fire=int.Parse(ms[4]);
			GS.clips=int.Parse(ms[5]);
			GS.count=int.Parse(ms[6]);
			GS.starLevel=int.Parse(ms[7]);
			GS.modeId=int.Parse(ms[8]);
			GS.picId=int.Parse(ms[9]);
            GS.gunName = ms[10];
			// Locations 1 and 2 record the gun's id in UserGuns.zhushouID and UserGuns.fushouID;
			// any other location sets neither.
			if(GS.location==1)
				UserGuns.zhushouID=GS.gunId;
			else if(GS.location==2)
				UserGuns.fushouID=GS.gunId;
			// Replacing by gunId lets a reload overwrite entries already in UserGunType instead of
			// throwing.
			if(ConfigOfGunBase.UserGunType.ContainsKey(GS.gunId)){
				ConfigOfGunBase.UserGunType[GS.gunId]=GS;
			}else{
				ConfigOfGunBase.UserGunType.Add(GS.gunId,GS);
			}
		}
	}
	/// <summary>
	/// 保存玩家枪表
	/// </summary>
	public void SaveUserGuns(){
		string ms=string.Empty;
		guns.Clear();//按枪库重建，卖掉的枪不再写入
		foreach(int key in ConfigOfGunBase.UserGunType.Keys){
			// Field order must match GetUserGuns, which reads fields 0 to 10 in this order.
			ms=ConfigOfGunBase.UserGunType[key].gunId+","+ConfigOfGunBase.UserGunType[key].location+","+
				ConfigOfGunBase.UserGunType[key].gunType+","+ConfigOfGunBase.UserGunType[key].gunLevel+","+
					ConfigOfGunBase.UserGunType[key].fire+","+ConfigOfGunBase.UserGunType[key].clips+","+ConfigOfGunBase.UserGunType[key].count+","+
					ConfigOfGunBase.UserGunType[key].starLevel+","+ConfigOfGunBase.UserGunType[key].modeId+","+ConfigOfGunBase.UserGunType[key].picId+","+ConfigOfGunBase.UserGunType[key].gunName+","+ConfigOfGunBase.UserGunType[key].gunContent;
			if(guns.ContainsKey(key)){
				guns[key]=ms;
			}else{
				guns.Add(key,ms);
			}
		}
		ES2.Save<int,string>(guns,path+"?tag=userGuns");
	}
	/// <summary>
	/// 获取枪械碎片数据
	/// </summary>
	public void GetGunParts(){
		try{
			gunparts=ES2.LoadDictionary<int,int>(path+"?tag=userGunparts");
		}catch{}
		foreach(int key in gunparts.Keys){
			UserGunParts UP=new UserGunParts();
			// The saved dictionary maps debrisId to count, so each part is rebuilt from its key
			// and value alone.
			UP.debrisId=key;
			UP.count=gunparts[key];
			if(UserGunParts.ulist.ContainsKey(key))
				UserGunParts.ulist[key]=UP;
			else
				UserGunParts.ulist.Add(key,UP);
		}
	}
	/// <summary>
	/// 保存枪械碎片数据
	/// </summary>
	public void SaveGunParts(){
		// Only counts are stored; entries are updated or added, never removed.
		foreach(int key in UserGunParts.ulist.Keys){
			if(gunparts.ContainsKey(key)){
				gunparts[key]=UserGunParts.ulist[key].count;
			}else{
				gunparts.Add(key,UserGunParts.ulist[key].count);
			}
		}
		ES2.Save<int,int>(gunparts,path+"?tag=userGunparts");
	}
	#endregion
	#region 成就数据
	/// <summary>
	/// 获取已完成的成就数据
	/// </summary>
	public void GetAchievement(){
		try{
			// Replaces Achievement as a whole; if loading fails the current dictionary is kept.
			Achievement=ES2.LoadDictionary<int,int>(path+"?tag=achievement");
		}catch{}
	}
	/// <summary>
	/// 保存已完成的成就数据
	/// </summary>
	public void SaveAchievement(){
		ES2.Save<int,int>(Achievement,path+"?tag=achievement");
	}
	#endregion
	#region 配置表相关
	/// <summary>
	/// 获取游戏道具拾取掉落配置表
	/// </summary>
	public void GetGameReward(){
		string ms=Resources.Load("Configuration/GameReward").ToString();
		string[] message=ms.Split('\r');
		for(int i=1;i<message.Length-1;i++){
			string[] m=message[i].Split(',');
			// Each row after the header becomes an itemPick from columns 0 to 2 and is appended to
			// the static PickList.
			itemPick IP=new itemPick();
			IP.Id=int.Parse(m[0]);
			IP.Type=int.Parse(m[1]);
			IP.Count=int.Parse(m[2]);
			itemPick.PickList.Add(IP);
		}
	}
	/// <summary>
	/// 获取敌人配置表
	/// </summary>
	public void GetConfigurationTable(){
		string ms=Resources.Load("Configuration/EnemyTable").ToString();
		string[] message=ms.Split('\r');
		for(int i=1;i<message.Length-1;i++){
			// Column 0 is skipped; columns 1 to 5 fill queue, standPoint, wave, zombiesId and
			// count, and each row is appended to ZembinList.Zoms.
			ZembinList ZL=new ZembinList();
			string[] m=message[i].Split(',');
			ZL.queue=int.Parse(m[1]);
			ZL.standPoint=int.Parse(m[2]);
			ZL.wave=int.Parse(m[3]);
			ZL.zombiesId=int.Parse(m[4]);
			ZL.count=int.Parse(m[5]);
			ZembinList.Zoms.Add(ZL);
		}
	}
	/// <summary>
	/// 获取商城配置表
	/// </summary>
	public void GetStoreTable(){
		string ms=string.Empty;
		// SMSType picks one of four store tables; any other value leaves ms empty, which splits
		// into a single piece, so the loop adds nothing.
		if(ConfigGameMnager.SMSType==1)
			ms=Resources.Load("Configuration/StoreTableMM").ToString();
		if(ConfigGameMnager.SMSType==2)
			ms=Resources.Load("Configuration/StoreTableLinkTong").ToString();
		if(ConfigGameMnager.SMSType==3)
			ms=Resources.Load("Configuration/StoreTableDianXin").ToString();
		if(ConfigGameMnager.SMSType==4)
			ms=Resources.Load("Configuration/StoreTableHeYouX").ToString();
		string[] message=ms.Split('\r');
		for(int i=1;i<message.Length-1;i++){
   			string[] m=message[i].Split(',');
			// Each row's raw column array goes to StoreList.GetStoreList for parsing.
			StoreList.GetStoreList(m);
		}
	}
	#endregion
}
