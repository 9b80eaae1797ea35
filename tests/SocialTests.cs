/*
 * Tests the social screens against a local Server: arena ranking and start, the friend list and
 * friend rows, invite and message rows, team panels and network retry. NetTest loads the game,
 * points PlayerPrefs at the server, creates the player's account and role "Me" at level 3, and
 * builds a popup. Make creates a component inactive, wires it and only then activates it. Sent
 * checks messages sent to objects without a receiver through the engine's log. Dispose stops the
 * server and fails the test if the engine recorded any exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>The game loaded, the server stand-in on a free loopback port holding the player's role, the popup.</summary>
public abstract class NetTest : GameTest, IDisposable
{
	/// <summary>
	/// Not readonly: the retry test replaces it with a new server on a new port.
	/// </summary>
	protected Server S = Server.Start(0);
	/// <summary>
	/// Acc is the player's account id; Me is the role id, also stored as UserBo.ub.userId.
	/// </summary>
	protected int Acc, Me;
	protected PopupPanel Pop;
	protected Dictionary<string, GameObject> P = new Dictionary<string, GameObject>();

	protected NetTest()
	{
		LoadGame();
		PlayerPrefs.SetString("serverHost", "127.0.0.1");
		PlayerPrefs.SetInt("serverPort", S.Port);
		Me = UserBo.ub.userId = S.AddRole(Acc = S.AddAccount("me", "p"), "Me", 3);
		Pop = Make<PopupPanel>("Popup", p => { var g = p.gameObject; p.window = Obj("w", g); p.text_ = Label("t", g); p.sureButton = Obj("s", g); p.cancelButton = Obj("c", g); });
	}

	/// <summary>
	/// Exceptions are copied before the base Dispose and asserted after it, so a failing check
	/// never skips the cleanup.
	/// </summary>
	void IDisposable.Dispose() { S.Stop(); var e = Engine.Exceptions.ToList(); Dispose(); Assert.Empty(e); }

	/// <summary>
	/// null while the popup window is hidden, so asserts can tell "no popup" from empty text.
	/// </summary>
	protected string Popup => Pop.window.activeSelf ? Pop.text_.text : null;

	/// <summary>
	/// Each call makes a new account named after the role with password "p" and returns the role
	/// id.
	/// </summary>
	protected int Role(string name, int lv) => S.AddRole(S.AddAccount(name, "p"), name, lv);

	protected static T Make<T>(string name, Action<T> wire, GameObject parent = null) where T : Component
	{
		var go = Obj(name, parent, false);
		var c = go.AddComponent<T>();
		wire(c);
		go.SetActive(true);
		return c;
	}

	/// <summary>
	/// A SendMessage with no receiver only logs; finding that log line proves the message was sent.
	/// </summary>
	protected static bool Sent(string msg) => Engine.Logs.Any(l => l.Contains("SendMessage " + msg + " has no receiver"));

	/// <summary>
	/// Registers the texture under gunspic/id and returns it for identity checks.
	/// </summary>
	protected static Texture Pic(int id) { var t = new Texture2D(1, 1); Resources.Register("gunspic/" + id, t); return t; }

	/// <summary>The arena ranking panel: grid under a clipped panel, row prefab, countdown label.</summary>
	protected static Jingjipaiming Pvp() => Make<Jingjipaiming>("PVP_JJpm", j =>
	{
		j.grid = Add<UIGrid>("grid", Add<UIPanel>("clip", j.gameObject).gameObject);
		j.item = Obj("row");
		// Registered so the panel can load the row by the name "row".
		Resources.Register("row", j.item);
		j.lastTimeLable = Label("time", j.gameObject);
	});

	/// <summary>The base screen with its buttons and the PVP panels it switches between.</summary>
	protected CreatBuilding Base()
	{
		// Each key becomes an inactive child carrying a SingleContent with the same key, recorded
		// in P so tests can see which panel is active.
		var cm = Make<ContentManager>("panels", m => m.arr = new[] { "FriendShow", "PVP_T_3rd", "PVP_T_own", "PVP_T_citys", "PVP_JJpm", "PVP_pmck" }
			.Select(k => { P[k] = Obj(k, m.gameObject, false); var s = P[k].AddComponent<SingleContent>(); s.key = k; return s; }).ToArray());
		var btns = Obj("btns");
		// OnEnable lays out the base's buildings: not these jobs
		return Make<CreatBuilding>("base", c =>
		{
			c.enabled = false;
			// Every public GameObject field of CreatBuilding gets a child of btns named after that
			// field.
			foreach (var f in typeof(CreatBuilding).GetFields()) if (f.FieldType == typeof(GameObject)) f.SetValue(c, Obj(f.Name, btns));
		});
	}
}

public class SocialTests : NetTest
{
	[Fact]
	public void ArenaRanksRowsFromTheServerAndCountsDown()
	{
		Role("Ann", 9);
		// 90000 s is one day plus 3600 s: shown as 1天01:00:00, and one second later 1天00:59:59.
		Jingjipaiming.lastTime = 90000;
		var j = Pvp();
		Engine.Step();
		Assert.Equal("1天01:00:00", j.lastTimeLable.text);
		Engine.Run(1);
		Assert.Equal("1天00:59:59", j.lastTimeLable.text);
		j.SendMessage("GetPaiMing");
		Engine.Step(3);
		Assert.Equal(new[] { "Me", "Ann" }, Arena.arenaList.Select(a => a.userName));
		Assert.Equal(2, j.grid.transform.childCount);
		// A second fetch replaces the rows rather than adding to them; rows stack downward 200
		// apart, starting at 0.
		j.SendMessage("GetPaiMing"); Engine.Step(3);
		Assert.Equal(new[] { 0f, -200f }, j.grid.transform.Cast<Transform>().Select(t => t.localPosition.y));
		// The reply refreshes lastTime to a value above 0 and at most one day.
		Assert.True(Jingjipaiming.lastTime > 0 && Jingjipaiming.lastTime <= 86400);
	}

	[Fact]
	public void ArenaStartArmsBothGunsAndLoadsTheArenaStage()
	{
		// Buying both guns and setting main 1003 and secondary 1002 fills the two slots: ids,
		// damage 120/60, bullets 30/12, types 1/2.
		ConfigOfGunBase.BuyGun(1003);
		ConfigOfGunBase.BuyGun(1002);
		UserGuns.zhushouID = 1003;
		UserGuns.fushouID = 1002;
		Pvp().SendMessage("StartPlay");
		Engine.Step(3);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal("10801001", Loading.SceneName);
		Assert.Equal(8, MessionControl.attackType);
		Assert.Equal(new[] { 1003, 1002 }, PlayerControl.GUNID);
		Assert.Equal(new[] { 120, 60 }, PlayerControl.HERT);
		Assert.Equal(new[] { 30, 12 }, PlayerControl.BULLET);
		Assert.Equal(new[] { 1003, 1002 }, PlayerControl.MOLDLEID);
		Assert.Equal(new[] { 1, 2 }, PlayerControl.GUNTYPE);
	}

	[Fact]
	public void ArenaStartRefusedWithoutAGunOrStamina()
	{
		var j = Pvp();
		j.SendMessage("StartPlay");
		Assert.Equal("你还未装备武器，请装备武器后再进入挑战", Popup);
		ConfigOfGunBase.BuyGun(1001);
		UserGuns.zhushouID = 1001;
		// One below gameCostPower is the smallest shortfall.
		UserBo.ub.userPower = UserHpList.gameCostPower - 1;
		j.SendMessage("StartPlay");
		Assert.Equal("当前体力值不够。", Popup);
		// Neither refusal may start a scene load.
		Engine.Step(3);
		Assert.Equal("", Application.loadedLevelName);
	}

	[Fact]
	public void FriendListShowsEachFriendAndJoinFillsTheTeamSlot()
	{
		int ann = Role("Ann", 12), bob = Role("Bob", 2);
		S.AddFriend(Me, ann);
		S.AddFriend(Me, bob);
		var cb = Base();
		var team = P["PVP_T_3rd"].AddComponent<Team3rd>();
		// Bob already holds slot 0, so his row shows the joined state instead of the join button.
		team.playerId[0] = bob;
		var menu = Add<ChangeMenu>("menu");
		var fs = P["FriendShow"].AddComponent<FriendShow>();
		fs.grid = Add<UIGrid>("grid", Add<UIPanel>("clip", P["FriendShow"]).gameObject);
		fs.item = Make<FriendItem>("fi", f =>
		{
			var g = f.gameObject;
			f._name = Label("n", g); f._lv = Label("l", g); f._junxian = Add<UISprite>("j", g);
			f.T3rd = team; f.All = menu; f.state = new[] { Obj("join", g), Obj("joined", g) };
		}).gameObject;
		Resources.Register("fi", fs.item);
		cb.SendMessage("AllFriend", "邀请");
		Engine.Step(3);
		Assert.True(P["FriendShow"].activeSelf);
		var items = fs.grid.GetComponentsInChildren<FriendItem>();
		var a = items.Single(i => i.ID == ann);
		// Level 12 gives rank sprite "3".
		Assert.Equal(("Ann", "12", "3"), (a._name.text, a._lv.text, a._junxian.spriteName));
		Assert.True(a.state[0].activeSelf);
		Assert.True(items.Single(i => i.ID == bob).state[1].activeSelf);
		// nowPoint selects slot 1 for JoinTo; joining also hides the menu.
		team.nowPoint = 1;
		a.SendMessage("JoinTo");
		Assert.Equal((ann, "Ann"), (team.playerId[1], team.playerName[1]));
		Assert.False(menu.gameObject.activeSelf);
		// Disabling the panel clears its rows by the next frame.
		P["FriendShow"].SetActive(false);
		Engine.Step();
		Assert.Equal(0, fs.grid.transform.childCount);
	}

	[Fact]
	public void FriendRowShowsHandsOnAndOpensTheFriendsGuns()
	{
		int ann = Role("Ann", 12);
		S.AddGun(ann, 1003);
		var info = Obj("FriendInfo", null, false);
		var dipan = Make<DiPanControl>("dipan", d => d.panels = new[] { info });
		var list = Obj("list", dipan.gameObject);
		var row = Make<FriendInfo>("row", f => { var g = f.gameObject; f.junxian = Add<UISprite>("j", g); f.Labels = new[] { Label("a", g), Label("b", g), Label("c", g) }; }, Obj("c", Obj("b", list)));
		// The data is name-level-id; level 12 gives rank 下士 and sprite "3".
		row.SendMessage("showFriend", "Ann-12-" + ann);
		Assert.Equal(new[] { "Ann", "下士", "" + ann }, row.Labels.Select(l => l.text));
		Assert.Equal("3", row.junxian.spriteName);
		// Delete and SendMess record the friend's id and level and pass the message on; the
		// receivers are absent, so Sent checks them.
		row.SendMessage("Delete");
		row.SendMessage("SendMess");
		Assert.Equal((ann, 12), (FriendInfo.friid, FriendInfo.level));
		Assert.True(Sent("Delete") && Sent("Chat_click"));
		Click(row.gameObject);
		Engine.Step(3);
		Assert.True(info.activeSelf);
		Assert.Equal("Haoyou", ChangeMenu.nowPageTag);
		var pic = Pic(1003);
		var gun = Make<FriendGun>("gun", g => { g.MSE = Add<DragMove>("drag"); g.name = Label("n", g.gameObject); g.texture = Add<UITexture>("t", g.gameObject); g.message = Enumerable.Range(0, 4).Select(i => Label("m" + i, g.gameObject)).ToArray(); }, info);
		// Gun 1003 fills name AK47, its picture, damage 120 and bullets 30; clicking hands the id
		// on to DragMove.
		gun.SendMessage("GetMeesage", 1003);
		Click(gun.gameObject);
		Assert.Equal(("AK47", pic), (gun.name.text, gun.texture.mainTexture));
		Assert.Equal(("120", "30"), (gun.message[0].text, gun.message[3].text));
		Assert.Equal(1003, gun.MSE.gunId);
	}

	[Fact]
	public void InviteAndMessageRowsShowTheirDataAndHandOnTheirIds()
	{
		var list = Obj("list");
		var yq = Make<YaoQingHaoYouContents>("yq", y =>
		{
			var g = y.gameObject;
			y.Labels = new[] { Label("Name", g), Label("rank", g), Label("ID", g) };
			y.junxian = Add<UISprite>("j", g); y.Button1 = Obj("b1", g); y.Button2 = Obj("b2", g);
		}, Obj("c", Obj("b", list)));
		// The data is name_level_id_state: level 6 gives 上等兵, and state -1 shows Button2 only.
		yq.SendMessage("showFriend", "Bob_6_42_-1");
		Assert.Equal(new[] { "Bob", "上等兵", "42" }, yq.Labels.Select(l => l.text));
		Assert.True(yq.Button2.activeSelf && !yq.Button1.activeSelf);
		yq.SendMessage("YaoQing");
		Assert.Equal((42, "Bob"), (YaoQingHaoYouContents.FriId, YaoQingHaoYouContents.FriendName));
		Assert.True(Sent("Invite_click"));
		var mi = Make<MessageInfo>("mi", m => m.labels = new[] { Label("a", m.gameObject), Label("b", m.gameObject), Label("ID", m.gameObject) }, Obj("c", Obj("b", list)));
		// This row splits on "-" where the invite row splits on "_".
		mi.SendMessage("showFriend", "Cat-9-77");
		Assert.Equal(new[] { "Cat", "9", "77" }, mi.labels.Select(l => l.text));
		mi.SendMessage("Invite_click");
		Assert.Equal(77, MessageInfo.friid);
		Assert.True(Sent("TianjiaHaoyou"));
	}

	[Fact]
	public void TeamButtonsFetchTheTeamAndOpenTheirPanels()
	{
		int ann = Role("Ann", 12), bob = Role("Bob", 2);
		S.SetTeam(Me, 7, ann, bob);
		S.SetTeam(Me, 9, bob);
		var cb = Base();
		var team = P["PVP_T_3rd"].AddComponent<Team3rd>();
		// MissionID 7 selects the team stored with S.SetTeam(Me, 7, …); ChaKan with 9 loads the
		// other one.
		MsgCheck.MissionID = 7;
		cb.SendMessage("M3rd");
		Engine.Step(3);
		Assert.True(P["PVP_T_3rd"].activeSelf);
		Assert.Equal("jieshou", Team3rd.nowtype);
		// The empty third slot reads id 0 and an empty name.
		Assert.Equal(new[] { ann, bob, 0 }, team.playerId);
		Assert.Equal(new[] { "Ann", "Bob", "" }, team.playerName);
		cb.SendMessage("ChaKan", 9);
		Engine.Step(3);
		Assert.Equal(("chakan", bob, 0), (Team3rd.nowtype, team.playerId[0], team.playerId[1]));
		// Each button leaves only its own panel active; after the loop nowtype is "new".
		foreach (var (m, p) in new[] { ("Tuandui", "PVP_T_own"), ("Citys", "PVP_T_citys"), ("R3rd", "PVP_T_3rd"), ("ChaKanPaiming", "PVP_pmck"), ("JingJi", "PVP_JJpm") })
		{
			cb.SendMessage(m);
			Assert.Equal(new[] { p }, P.Keys.Where(k => P[k].activeSelf));
		}
		Assert.Equal("new", Team3rd.nowtype);
		Assert.False(CameraRect.UserDrag || cb.backButton.transform.parent.gameObject.activeSelf);
	}

	static MessageContens MessRow() => Make<MessageContens>("row", r =>
	{
		var g = r.gameObject;
		r.chat = Label("chat", g); r.Name = Label("name", g); r.Labels = new[] { Label("id", g), Label("type", g), Label("from", g) };
		// buttons gets a Collider so that its enabled state can be asserted.
		r.Juxian = Add<UISprite>("jx", g); r.buttons = Obj("btn", g); r.buttons.AddComponent<Collider>(); r.buttonm = Label("bm", r.buttons);
	}, Obj("b", Obj("inbox")));

	[Fact]
	public void MessageRowShowsItsButtonByType()
	{
		var r = MessRow();
		// Data is chat_id_type_name_fromId_level. The type picks the button text and whether it is
		// clickable; only type 0 shows the sender's rank sprite "3" (level 12).
		foreach (var (t, text, on, jx) in new[] { ("0", "回复", true, "3"), ("1", "反击", true, "sys"), ("3", "同意", true, "sys"), ("6", "添加", true, "sys"), ("8", "已同意", false, "sys") })
		{
			r.SendMessage("MessShow", "hi_5_" + t + "_Ann_9_12");
			Assert.Equal((text, on, on ? Color.white : Color.grey, jx), (r.buttonm.text, r.buttons.collider.enabled, r.buttonm.color, r.Juxian.spriteName));
		}
		// A type -1 message hides the buttons.
		r.SendMessage("MessShow", "欢迎_6_-1_系统_0_0");
		Assert.Equal(("欢迎", "系统", false, "sys"), (r.chat.text, r.Name.text, r.buttons.activeSelf, r.Juxian.spriteName));
	}

	[Fact]
	public void MessageClicksHandOnItsIdsAndLiuyanShowsTheKeptMessage()
	{
		int ann = Role("Ann", 12);
		int id = S.AddMessage(Me, ann, 0, "来组队"), sys = S.AddMessage(Me, 0, -1, "维护通知");
		// Requests the account's messages before the rows and Liuyaninfo use them.
		SocketSend.SendMSG_14_main(0, Acc);
		var r = MessRow();
		r.SendMessage("MessShow", "来组队_" + id + "_0_Ann_" + ann + "_12");
		r.SendMessage("ButtonAction");
		Assert.Equal((id, 0, ann, 12), (MessageContens.MessID, MessageContens.type, MessageContens.FromID, MessageContens.usrlv));
		Assert.True(Sent("Chat_Click"));
		Click(r.gameObject);
		Assert.True(Sent("MessInfo"));
		// Opened after the click, it shows the message the row handed on: text, sender and rank
		// sprite.
		var ly = Make<Liuyaninfo>("ly", l => { var g = l.gameObject; l.say = Label("say", g); l.labels = new[] { Label("from", g), Label("date", g) }; l.juxian = Add<UISprite>("jx", g); });
		Assert.Equal(("来组队", "Ann", "3"), (ly.say.text, ly.labels[0].text, ly.juxian.spriteName));
		Assert.NotEmpty(ly.labels[1].text);
		ly.SendMessage("Close_Click");
		// The row is switched to the system message and deleted; re-enabling Liuyaninfo then shows
		// that message with the "sys" sprite.
		r.SendMessage("MessShow", "维护通知_" + sys + "_-1_系统_0");
		r.SendMessage("Delete");
		Assert.True(Sent("Delete"));
		ly.gameObject.SetActive(true);
		Assert.Equal(("维护通知", "系统", "sys"), (ly.say.text, ly.labels[0].text, ly.juxian.spriteName));
	}

	[Fact]
	public void FailedFriendRequestOffersARetry()
	{
		// With the server stopped, the friend request fails and the retry popup appears.
		S.Stop();
		var cb = Base();
		cb.SendMessage("AllFriend", "");
		Engine.Run(6);
		Assert.Equal("网络连接失败，是否重新连接？", Popup);
		Assert.False(P["FriendShow"].activeSelf);
		// A new server on a new port; Sure_Click resends the request to it, and the popup is gone
		// once the list opens.
		S = Server.Start(0);
		PlayerPrefs.SetInt("serverPort", S.Port);
		Pop.SendMessage("Sure_Click");
		Engine.Step(3);
		Assert.True(P["FriendShow"].activeSelf);
		Assert.Null(Popup);
	}
}
