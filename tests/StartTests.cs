/*
 * Tests the game's start-up path. Scene builds the first scene by hand: an inactive GameAct
 * carrying start_logic, an update panel and a login panel switched by DiPanControl, and a main
 * HUD. It wires them into start_logic, activates GameAct and runs the engine for one second. Each
 * fact checks what that second produced: the setup parsed, defaults for a new player, a save read
 * back by a fresh process, and config tables readable through their static fields.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	/// <summary>
	/// Shared between Scene and the facts, and reassigned on every Scene call, including the nested
	/// one.
	/// </summary>
	GameObject act, zhuce, login;
	UpdateVersionPanel up;
	MainMessage hud;

	// 第一个场景：GameAct(start_logic)、面板切换下的更新面板与登录面板、主菜单的HUD；跑一秒
	void Scene()
	{
		// GameAct stays inactive until the end of Scene, so start_logic only starts after all of
		// its references below are assigned.
		act = Obj("GameAct", null, false);
		act.AddComponent<AudioSource>();
		var sl = act.AddComponent<start_logic>();
		zhuce = Obj("Zhuce");
		var anchor = Obj("Anchor", zhuce);
		var upd = Obj("Update", anchor, false);
		up = upd.AddComponent<UpdateVersionPanel>();
		up.lblSlider = Label("P", upd);
		up.spSlider = upd.AddComponent<UISlider>();
		up.tex = Label("T", upd);
		// The first fact expects this asset to parse into four gun entries.
		up.setup = (TextAsset)Resources.Load("setup");
		login = Obj("Panel_DengLu", anchor, false);
		// Panel order is update first, login second; after start-up the login panel is expected
		// shown and the update panel hidden.
		anchor.AddComponent<DiPanControl>().panels = new[] { upd, login };
		// The update panel is activated before GameAct, so it is live when start_logic begins.
		upd.SetActive(true);
		var main = Obj("main", null, false);
		hud = main.AddComponent<MainMessage>();
		hud.expnum = Label("E", main);
		hud.tiligeshu = Label("T", main);
		hud.daojishi = Label("D", main);
		sl.updateVersion = up;
		sl.Zhuce = zhuce;
		sl.main = main;
		act.SetActive(true);
		// Every fact relies on start-up finishing within this one simulated second.
		Engine.Run(1);
	}

	[Fact]
	public void StartUpProcessesTheSetupAndOpensTheLoginPanel()
	{
		Scene();
		// The progress label reaches 100% while the status text still shows the parsing message.
		Assert.Equal("100%", up.lblSlider.text);
		Assert.Equal("正在解析配置数据……", up.tex.text);
		Assert.Equal(4, ConfigOfGunBase.GunBase.Count);
		Assert.True(login.activeInHierarchy);
		Assert.False(up.gameObject.activeSelf);
		Assert.NotNull(start_logic._audio2);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void NewPlayerGetsTheDefaultsAndTheHudRuns()
	{
		Scene();
		// A new player gets three buildings in this order, each formatted as
		// id:longitude,latitude.
		Assert.Equal(new[] { "8001:9,6", "8003:9,13", "8002:4,10" }, HadBuildList.HList.Select(h => h.buildId + ":" + h.longitude + "," + h.latitude));
		// Six story flags, keyed 0 to 5, all zero.
		Assert.Equal(Enumerable.Range(0, 6).ToDictionary(i => i, i => 0), JuQingList.xszd);
		Assert.Equal(new[] { 1, 0, 0, 0 }, SlotStatue.SList.Values.Select(s => s.isUnlock));
		Assert.Equal(1, Assert.Single(UserHadSkill.UList).Value.count);
		Assert.Equal(1, Assert.Single(UserGunParts.ulist).Key);
		Assert.Equal(("FlagTrue", "FlagTrue"), (PlayerPrefs.GetString("Sound"), PlayerPrefs.GetString("Music")));//声音、音乐打开
		// Two steps after ShowMenu, Zhuce is hidden and the HUD shows 0% experience and full
		// stamina of 30/30.
		act.SendMessage("ShowMenu");
		Engine.Step(2);
		Assert.False(zhuce.activeSelf);
		Assert.Equal("0%", hud.expnum.text);
		Assert.Equal("30/30", hud.tiligeshu.text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void SecondStartLoadsTheSaveAndAddsNone()
	{
		Scene();
		// The first building is edited and saved, so the second process must read 10 back instead
		// of adding the defaults again.
		HadBuildList.HList[0].longitude = 10;
		EsaySaveData.Instance.SaveMapData();
		// Music is switched off before the restart; it should persist while Sound stays FlagTrue.
		PlayerPrefs.SetString("Music", "FlagFalse");
		// 新进程：静态量与引擎复位，同一存档目录
		using (new StartTests())
		{
			// Points the fresh instance at the outer test's save folder, so its Scene reads the
			// save written above.
			Application.persistentDataPath = save;
			Scene();
			// Longitudes 10, 9 and 4: the edited building plus the two untouched defaults, with
			// the count still three.
			Assert.Equal(new[] { 10, 9, 4 }, HadBuildList.HList.Select(h => h.longitude));
			Assert.Equal(6, JuQingList.xszd.Count);
			Assert.Equal(4, SlotStatue.SList.Count);
			Assert.Single(UserHadSkill.UList);
			Assert.True(login.activeInHierarchy);
			Assert.Equal(("FlagTrue", "FlagFalse"), (PlayerPrefs.GetString("Sound"), PlayerPrefs.GetString("Music")));
		}
	}

	[Fact]
	public void EveryTableReadsBackThroughTheFieldAScriptReads()
	{
		// Loads the tables without the start scene; each assert reads one value from one table
		// through the static field that game scripts use.
		LoadGame();
		Assert.Equal("M4A1", ConfigOfGunBase.GunBase[1001].gunName);
		Assert.Equal(1001, GunModleList.GList["10010"].picId);
		Assert.Equal("列兵", JunXian.junxian[1].rankName);
		Assert.Equal(1, GameInfo.DicGameInfo[1].rewardId);
		Assert.Equal(200, Reward.rewardCash[1].rewardNum);
		Assert.Equal(1, AchievementList.AList[0].locationId);
		Assert.Equal(100, ZombiesMES.Zoms[1].hp);
		Assert.Equal(300, UserHpList.powerRecoveryTime);
		Assert.Equal(6, goldPrice.DicGold["001"].priceCNY);
		Assert.Equal(1000, cashPrice.DicCash[1].cash);
		Assert.Equal("宝箱", helpList.helpDic[1].title);
		Assert.Equal("林教官", NPC.npcList[0].getNpcName());
		Assert.Equal("城市沦陷的第三天。", Dialog.dlist[0].dialogContent);
		Assert.Equal("小心，前面有大批僵尸！", Talking.Talk["S9_1H"]);
		Assert.Equal("血包", SkillList.SkillsDic[1].name);
		Assert.Equal(5, SlotList.SList[2].unlockLv);
		Assert.Equal(20, ClassLv.classlv[0].maxLv);
		Assert.Equal(100, UserBo.ub.userMaxExp);
		Assert.Equal("大本营", BuildList.BList["80011"].name);
		Assert.Equal(100, itemPick.PickList[0].Count);
		Assert.Equal(3, ZembinList.Zoms[0].count);
		Assert.Equal("新手礼包", StoreList.Dic[1].title);
	}
}
