/*
 * Runs the login flow against a local Server started on a free port. The constructor builds the
 * login scene's objects and points PlayerPrefs at the server: five panels under the Zhuce root
 * switched by DiPanControl, GameAct, the popup, ShuJuQingQiu and Global. Tests switch panels with
 * Show, click or send UI messages, then advance the engine with Engine.Run or RunUntil. They
 * assert on panel activity, PlayerPrefs and static game state. Register and Create fill the form
 * labels, send the button message and run 0.1 s so the reply is handled before asserting. Dispose
 * stops the server before the base teardown.
 */
using System;
using GameServer;
using UnityEngine;
using Xunit;

public class LoginTests : GameTest, IDisposable
{
	/// <summary>
	/// Start(0) takes a free port; the constructor writes srv.Port into PlayerPrefs so the game's
	/// sockets connect to this server.
	/// </summary>
	readonly Server srv = Server.Start(0);
	readonly GameObject root, main, pop, tip, row;
	readonly GameObject[] ps;
	readonly ButtonTOMain btm;
	readonly ZhuCeZhanHao reg;
	readonly CreateRole role;
	readonly PopupPanel popup;
	/// <summary>
	/// Tests write the account and both passwords into labels 0–2 and read hints from 3–5: account
	/// hints in 3, the short-password hint in 4, the mismatch hint in 5.
	/// </summary>
	readonly UILabel[] regL = new UILabel[6];

	// 登录面板在面板切换器下，GameAct、提示框、转圈、全局提示如场景所摆
	public LoginTests()
	{
		LoadGame();
		PlayerPrefs.SetString("serverHost", "127.0.0.1");
		PlayerPrefs.SetInt("serverPort", srv.Port);
		root = Obj("Zhuce");
		// Index order is relied on by every test: 0 login, 1 zone, 2 zone list, 3 registration, 4
		// role creation. Each panel is created inactive, so only DiPanControl decides which one
		// shows.
		ps = Array.ConvertAll(new[] { "Panel_DengLu", "Panel_fenqu", "zoneListPanel", "Panel_zhuce", "Panel_chuangjianjuese" }, n => Obj(n, root, false));
		root.AddComponent<DiPanControl>().panels = ps;
		// Built inactive and activated only after Zhuce and main are assigned, so nothing on it
		// runs before its fields are wired.
		var act = Obj("GameAct", null, false);
		var sl = act.AddComponent<start_logic>();
		sl.enabled = false; // 只收 ShowMenu；开场属于 start
		sl.Zhuce = root;
		sl.main = main = Obj("main", null, false);
		act.SetActive(true);

		// The enter button gets a collider because tests check collider.enabled to see whether the
		// button is clickable again after a failure.
		btm = ps[1].AddComponent<ButtonTOMain>();
		btm.zoneUI = Label("zone", ps[1]);
		btm.button_ = Obj("enter", ps[1]);
		btm.button_.AddComponent<BoxCollider>();
		btm.GameAct = act.transform;

		// A single zone row with id 2; clicking it must produce "[2区]大显神通", joining Qu and QuName.
		row = Obj("row", ps[2]);
		row.AddComponent<ZoneClick>();
		Label("Id", row).text = "2";
		Label("Qu", row).text = "2区";
		Label("QuName", row).text = "大显神通";

		reg = ps[3].AddComponent<ZhuCeZhanHao>();
		for (int k = 0; k < 6; k++) regL[k] = Label("L" + k, ps[3]);
		reg.Label_ = regL;
		reg.ZhuChe = Obj("zhuche", ps[3]);
		reg.ZhuChe.AddComponent<BoxCollider>();

		role = ps[4].AddComponent<CreateRole>();
		role.Renwu = Add<UITexture>("Renwu", ps[4]);
		role.nameText = Label("name", ps[4]);
		role.GameAct = act.transform;
		role.chuanJian = ps[4];
		role.fengQu = ps[1];

		// Activated only after window, text and both buttons are set; tests read text_ and send
		// Sure_Click to it.
		pop = Obj("popup", null, false);
		popup = pop.AddComponent<PopupPanel>();
		popup.window = Obj("window", pop);
		popup.text_ = Label("text", popup.window);
		popup.sureButton = Obj("sure", popup.window);
		popup.cancelButton = Obj("cancel", popup.window);
		pop.SetActive(true);
		var q = Obj("ShuJuQingQiu", null, false);
		q.AddComponent<ShuJuQingQiu>().quan = Obj("quan", q);
		q.SetActive(true);
		var g = Obj("Global", null, false);
		g.AddComponent<GlobalStatic>().tipgo = tip = Obj("tip", g, false);
		g.SetActive(true);
	}

	/// <summary>
	/// Stops the server before the base cleanup. Because the class re-lists IDisposable, this
	/// public method, not GameTest's, is the one called by Dispose.
	/// </summary>
	public new void Dispose()
	{
		srv.Stop();
		base.Dispose();
	}

	void Show(string panel) => root.SendMessage(DiPanControl.FunName, panel);

	void Register(string a, string p1, string p2)
	{
		regL[0].text = a; regL[1].text = p1; regL[2].text = p2;
		reg.SendMessage("SureClick");
		// 0.1 s lets either the local check or the server round trip finish before the caller
		// asserts.
		Engine.Run(0.1f);
	}

	string Create(string name)
	{
		// Cleared first so that a message left over from an earlier call can't satisfy the next
		// assertion.
		popup.text_.text = "";
		role.nameText.text = name;
		role.SendMessage("Chuangjian");
		Engine.Run(0.1f);
		return popup.text_.text;
	}

	[Fact]
	public void ZoneClickThenLoginWithoutRoleOpensRoleCreation()
	{
		Show("zoneListPanel");
		Click(row);
		Assert.Equal("[2区]大显神通", PlayerPrefs.GetString("zoneUI"));
		Assert.Equal("[2区]大显神通", btm.zoneUI.text);
		// With no role on the newly logged-in account, role creation ps[4] must open within 2 s,
		// not the zone panel or main.
		Assert.True(Engine.RunUntil(() => ps[4].activeSelf, 2));
		Assert.False(ps[1].activeSelf || main.activeSelf);
		Assert.True(DengLuDaQu.accountId > 0);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void LoginOfExistingRoleShowsTheMenu()
	{
		// The account is seeded with a role, so entering the zone panel logs straight into the
		// menu.
		DengLuDaQu.accountId = srv.AddAccount("lao", "abc123");
		srv.AddRole(DengLuDaQu.accountId, "老兵", 5);
		Show("Panel_fenqu");
		Assert.True(Engine.RunUntil(() => main.activeSelf, 2));
		Assert.False(root.activeSelf);
		Assert.Equal("老兵", UserBo.ub.userName);
	}

	[Fact]
	public void LoginWithNoServerAsksToRetryAndTheConfirmSendsAgain()
	{
		// Starting and then stopping a server yields a port with no listener, so the connection
		// attempt fails.
		var dead = Server.Start(0);
		PlayerPrefs.SetInt("serverPort", dead.Port);
		dead.Stop();
		Show("Panel_fenqu");
		Engine.Run(6);
		Assert.True(popup.window.activeSelf && btm.button_.collider.enabled);
		Assert.Equal("网络连接失败，是否重新连接？", popup.text_.text);
		// The live port is restored before confirming, so the resend triggered by Sure_Click
		// reaches srv.
		PlayerPrefs.SetInt("serverPort", srv.Port);
		pop.SendMessage("Sure_Click");
		Assert.True(Engine.RunUntil(() => ps[4].activeSelf, 2));
	}

	[Fact]
	public void RegistrationKeepsTheNameAndATakenNameIsRefused()
	{
		// A saved pwd must be gone after a successful registration, as asserted below.
		PlayerPrefs.SetString("pwd", "old");
		Show("Panel_zhuce");
		Register("abc1", "abc123", "abc123");
		Assert.Equal("注册成功!!!", popup.text_.text);
		pop.SendMessage("Sure_Click");
		Assert.Equal("abc1", PlayerPrefs.GetString("username"));
		Assert.False(PlayerPrefs.HasKey("pwd"));
		Assert.True(ps[0].activeSelf);
		// Registering the same account again hits the server's duplicate check: the hint goes in
		// L3, both password labels are cleared, and the button is clickable again.
		Show("Panel_zhuce");
		Register("abc1", "abc123", "abc123");
		Assert.Equal("[FF0000]用户名已存在", regL[3].text);
		Assert.Equal("", regL[1].text + regL[2].text);
		Assert.True(reg.ZhuChe.collider.enabled);
	}

	[Fact]
	public void RegistrationRulesShowTheirHintAndSendNothing()
	{
		Show("Panel_zhuce");
		// Each case gives account, password, confirmation, the index of the hint label and the
		// expected hint; every case is stopped before anything is sent.
		foreach (var (a, p1, p2, k, hint) in new[] {
			("", "abc123", "abc123", 3, "[FF0000]账号不能为空"),
			("ab", "abc123", "abc123", 3, "[FF0000]账号不能小于3个字符"),
			(new string('a', 21), "abc123", "abc123", 3, "[FF0000]账号不能超过20个字符"),
			("ab_1", "abc123", "abc123", 3, "[FF0000]账号必须由字母或数字组成"),
			("abc1", "abc12", "abc12", 4, "[FF0000]密码不能小于6个字符"),
			("abc1", "abc123", "abc124", 5, "密码必须一致") })
		{
			Register(a, p1, p2);
			Assert.Equal(hint, regL[k].text);
			Assert.True(reg.ZhuChe.collider.enabled);
		}
		Assert.Equal(-1, SocketReceive.zhuceresult);
		Assert.False(popup.window.activeSelf);
	}

	[Fact]
	public void RoleCreatedWithARandomNameEntersTheMenuUnderThatName()
	{
		// Textures PlayerPic2/20101001 to 20101007 are registered, named p1 to p7.
		for (int k = 1; k <= 7; k++) Resources.Register("PlayerPic2/2010100" + k, new Texture2D(1, 1) { name = "p" + k });
		Show("Panel_chuangjianjuese");
		Engine.Step();
		Assert.Equal("p1", role.Renwu.mainTexture.name);
		// Starting at p1, Xiayiye wraps to p7, and two Shangyiye calls go p7 → p1 → p2. The two
		// messages step in opposite directions and wrap at both ends.
		role.SendMessage("Xiayiye");
		Assert.Equal("p7", role.Renwu.mainTexture.name);
		role.SendMessage("Shangyiye");
		role.SendMessage("Shangyiye");
		Assert.Equal("p2", role.Renwu.mainTexture.name);
		role.SendMessage("btn_random_Click");
		string name = role.nameText.text;
		Assert.InRange(name.Length, 2, 16);
		// Port+1 has no listener, so the create request fails and the retry question is shown.
		PlayerPrefs.SetInt("serverPort", srv.Port + 1);
		Create(name); Engine.Run(6);
		Assert.Equal("网络连接失败，是否重新连接？", popup.text_.text); // 先问玩家，不自行重发
		PlayerPrefs.SetInt("serverPort", srv.Port);
		pop.SendMessage("Sure_Click");
		Assert.True(Engine.RunUntil(() => main.activeSelf, 2));
		Assert.False(root.activeSelf);
		// A fresh UserBo reloaded from the save shows that the created name was persisted, not
		// only held in memory.
		UserBo.ub = new UserBo();
		EsaySaveData.Instance.GetUserInfo();
		Assert.Equal(name, UserBo.ub.name);
	}

	[Fact]
	public void RoleNamesAreRefusedByEachRule()
	{
		// 张三 belongs to another account, so the duplicate-name rule is checked across accounts.
		srv.AddRole(srv.AddAccount("other", "abc123"), "张三");
		Show("Panel_chuangjianjuese");
		// Lengths 1 and 17 lie just outside the accepted range of 2 to 16.
		Assert.Equal("账号长度必须在2到16之间", Create("a"));
		Assert.True(tip.activeSelf);
		Assert.Equal("账号长度必须在2到16之间", Create(new string('长', 17)));
		Assert.Equal("昵称包含敏感词。", Create("GM小王"));
		Assert.Equal("当前用户名已的经存在", Create("张三"));
		Assert.True(ps[4].activeSelf);
		Assert.False(main.activeSelf);
	}
}
