/*
 * Drives whole battles through the test Engine. Scene builds two zombie prefabs, a stage prefab
 * with spawn points, a player with its life panel and a UI object carrying MessionControl, then
 * steps two frames so their start-up code runs. Tests send messages such as StartPlay, AutoFightBt
 * or DaoJiShi to the UI object and advance time with Engine.Run, Step or RunUntil. They then read
 * labels, active flags and the values saved through ES2. GameTest restores the statics before each
 * test, so flags like MessionControl.hadstart or CameraControl.AutoFight start from their initial
 * values.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
	/// <summary>
	/// Scene sets these and each test reads them; clips holds four named clips so the countdown
	/// test can check which one the UI audio holds at each digit.
	/// </summary>
	MessionControl mc; PlayerControl pc; ResultShow rs; GameObject ui; AudioClip[] clips;

	/// <summary>
	/// Makes a named object at (x, 0, z) under parent, for spawn points, the stage target, the
	/// player point and effect targets.
	/// </summary>
	static Transform P(string n, GameObject parent, float x, float z)
	{
		var t = Obj(n, parent).transform; t.position = new Vector3(x, 0, z); return t;
	}

	// 战斗场景：僵尸和关卡预制体、玩家、UI；monsters 为放进几只就输
	void Scene(int monsters = 30, int autoTime = 0)
	{
		// Runs before the level statics are set, so the Reward lookups two lines down read the
		// loaded setup.
		LoadGame();
		// Level 1 matches the Scenes/1 stage registered below and the index-1 rewards.
		MessionControl.StartType = 1; MessionControl.attackType = 1; LevelSelect.nowID = 1;
		LevelSelect.exp = Reward.rewardExp[1].rewardNum; LevelSelect.money = Reward.rewardCash[1].rewardNum;
		// Zero by default; the auto-fight test passes 150, which the cool label then shows as
		// Need:2m.
		MessionControl.AutoFightTime = autoTime;
		foreach (var id in new[] { 1, 2 })
		{
			// The prefab's EnemyControl is disabled, so the tests, which only look at enabled
			// EnemyControls, never pick up the prefabs themselves.
			var z = Obj("z" + id); z.tag = "Enemy"; z.AddComponent<EnemyControl>().enabled = false; z.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
			Resources.Register("zembines/" + id, z);
		}
		var stage = Obj("stage");
		var js = stage.AddComponent<MessionJiShi>();
		// One point on the left and one on the right; the loss test expects the first zombie on
		// the left and a later one with x above zero.
		js.points = new[] { P("p0", stage, -5, 10), P("p1", stage, 5, 10) };
		// The first test expects the player at the player point, (0, 0, -3), after the two
		// start-up frames.
		js.tager = P("t", stage, 0, 0); js.playerpoint = P("pp", stage, 0, -3);
		js.monster_cunt = monsters; js.Creat_speed = 1;
		Resources.Register("Scenes/1", stage);

		// Built inactive so its fields are wired before activation; the life panel stays inactive
		// until the player dies in the buy-back test.
		var player = Obj("player", null, false); player.tag = "Player";
		pc = player.AddComponent<PlayerControl>(); pc.xuetiao = Add<UISprite>("hp");
		var life = Obj("life", null, false); var lm = life.AddComponent<LifeMes>(); lm.player = pc; lm.chongzhi = Obj("cz");
		pc.lifeMes = life; player.SetActive(true);

		// The UI object stays inactive until every MessionControl field below is set, then it is
		// switched on in one go.
		ui = Obj("ui", null, false); ui.tag = "UIControl"; ui.AddComponent<AudioSource>();
		mc = ui.AddComponent<MessionControl>();
		mc.playercont = pc; mc.player = player.transform;
		mc.InTembine = Label("in", null); mc.InTembine.gameObject.SetActive(false);
		mc.MessionLabel = Label("ml"); mc.mubiao = Label("mb"); mc.AutoCoolTime = Label("cool"); mc.timeshow = Label("time");
		mc.AutoFight0 = Add<UISprite>("af0"); mc.AutoFight1 = Add<TweenColor>("af1"); mc.AutoFight2 = Add<UISprite>("af2");
		mc.Sdelay = Add<UISprite>("sd"); mc.Sdelay.gameObject.AddComponent<TweenScale>();
		mc.headShow = Label("head"); mc.headShow.gameObject.AddComponent<TweenScale>();
		mc.DJSText = Label("djs"); mc.DJSText.gameObject.AddComponent<AudioSource>(); mc.DJSText.gameObject.AddComponent<TweenScale>();
		mc.talkText = Label("talk"); mc.talkObj = Add<TweenPosition>("talkObj"); mc.Head = Add<UITexture>("face");
		mc.close_ = Obj("close"); mc.MessionShow = Obj("ms"); mc.zhunxin = Obj("zx", null, false); mc.DropItemList = Obj("drop", null, false);
		mc.AutoFightPayment = Obj("pay", null, false); mc.AutoFightPaymentMsg = Obj("paymsg", null, false); mc.AutoFightPaymentTime = Label("payt");
		mc.Anchors = new GameObject[0];
		// The countdown test expects clips 0, 1 and 2 to be playing for the digits 3, 2 and 1.
		clips = Enumerable.Range(0, 4).Select(i => new AudioClip { name = "c" + i }).ToArray(); mc.audios = clips;
		// Game_Over starts hidden; every test that plays to the end treats its activation as the
		// battle being over.
		mc.Game_Over = Obj("over", null, false); rs = mc.Game_Over.AddComponent<ResultShow>();
		rs.win = Obj("win", mc.Game_Over); rs.lose = Obj("lose", mc.Game_Over); rs.killShow = Label("kills", mc.Game_Over);
		ui.SetActive(true);
		Engine.Step(2);
	}

	/// <summary>
	/// Starts the battle and runs 6.1 seconds, past the countdown, so the calling test acts on a
	/// running fight.
	/// </summary>
	void Play() { ui.SendMessage("StartPlay"); Engine.Run(6.1f); }

	[Fact]
	public void StartShowsTheGoalAndStageThenCountsDownIntoTheClock()
	{
		Scene();
		Assert.Equal("守住阵地，消灭来袭的僵尸！", mc.mubiao.text);
		Assert.NotNull(GameObject.Find("stage(Clone)"));
		Assert.Equal(new[] { 101, 102, 103 }, MessionControl.Achieves.Select(a => a.id));
		Assert.Equal(new Vector3(0, 0, -3), pc.transform.position);
		// StartPlay hides MessionShow in the same call, before any frame runs.
		ui.SendMessage("StartPlay");
		Assert.False(mc.MessionShow.activeSelf);
		foreach (var (n, i) in new[] { ("3", 0), ("2", 1), ("1", 2) })
		{
			// The first wait is 1.1 s to pass the first switch, then one second per digit; each
			// digit also swaps the UI audio clip.
			Engine.Run(i == 0 ? 1.1f : 1);
			Assert.Equal(n, mc.Sdelay.spriteName); Assert.Same(clips[i], ui.audio.clip);
		}
		Engine.Run(1);
		// After the last digit the Sdelay sprite hides and zhunxin shows, but the battle has not
		// started yet.
		Assert.False(mc.Sdelay.gameObject.activeSelf); Assert.True(mc.zhunxin.activeSelf); Assert.False(MessionControl.hadstart);
		// After 3.1 more seconds hadstart is true and the clock shows 2 whole seconds in hh:mm:ss
		// form.
		Engine.Run(3.1f);
		Assert.True(MessionControl.hadstart);
		Assert.Equal("00:00:02", mc.timeshow.text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void KillingEveryZombieWinsAndKeepsTheRewards()
	{
		Scene();
		// Starting exp of 50; after the win the saves below expect level 2 with 10 exp left.
		UserBo.ub.userExp = 50;
		// Slot 1 holds skill 1 with 3 uses and 3 owned; with two used, the test expects 1 left in
		// the slot and "1,1,0" saved for skill 1.
		SlotStatue.SList[1].skillId = 1; SlotStatue.SList[1].count = 3; UserHadSkill.UList[1].count = 3;
		// 开打时显示的准星开枪；玩家把准星拖到最前面那只僵尸上
		var fire = mc.zhunxin.AddComponent<LuQiFire>(); mc.zhunxin.AddComponent<LineRenderer>(); mc.zhunxin.AddComponent<AudioSource>();
		fire.Mycamera = Add<Camera>("cam", pc.gameObject); fire.Mycamera.gameObject.AddComponent<Animation>();
		fire.jiatelin = Add<Animation>("jtl").transform; fire.part = Obj("part"); fire.blood = Obj("blood");
		Play();
		Skills.AllSkillUsed[1] = 2;//本局用了两个血包
		// Each frame aims at the first enabled zombie by moving the fire object by its offset from
		// screen centre in pixels, e.g. viewport (0.75, 0.5) on a 1280-wide screen gives x = 320,
		// y = 0. It stops once Game_Over shows and fails if that takes longer than 40.
		Assert.True(Engine.RunUntil(() =>
		{
			var e = Object.FindObjectsOfType<EnemyControl>().FirstOrDefault(e => e.enabled);
			if (e) { var v = fire.Mycamera.WorldToViewportPoint(e.transform.position); fire.transform.localPosition = new Vector3((v.x - 0.5f) * Screen.width, (v.y - 0.5f) * Screen.height, 0); }
			return mc.Game_Over.activeSelf;
		}, 40));
		// No zombie got in, and the part object is still on right after the win.
		Assert.Equal(0, MessionJiShi.overDesNum); Assert.True(fire.part.activeSelf);
		// A 100 by 100 wall three units ahead of the camera, along its forward axis, is what the
		// aim hits next.
		var wall = Obj("wall"); wall.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1); wall.transform.position = fire.Mycamera.transform.position + fire.Mycamera.transform.forward * 3;
		Engine.Run(1.3f); Assert.False(fire.part.activeSelf); // 打在墙上，一秒后停火
		Assert.True(rs.win.activeSelf); Assert.False(rs.lose.activeSelf); Assert.Equal("5", rs.killShow.text);
		Assert.Equal(2, ES2.Load<int>("BaseData?tag=userLv"));
		Assert.Equal(10, ES2.Load<int>("BaseData?tag=userExp"));
		Assert.Equal(2000 + 200 + 100, ES2.Load<int>("BaseData?tag=userMoney"));
		Assert.Equal(2, ES2.Load<int>("BaseData?tag=userDramaId"));
		Assert.Equal(1, ES2.LoadDictionary<int, int>("BaseData?tag=xszd")[0]);
		// The win yields exactly one pick of type 7 with 1 to 4 pieces, and that count is stored
		// in UserGunParts slot 1.
		var part = itemPick.itemPickList.Single(p => p.Type == 7);
		Assert.InRange(part.Count, 1, 4); Assert.Equal(part.Count, UserGunParts.ulist[1].count);
		Assert.Equal(1, SlotStatue.SList[1].count);
		Assert.Equal("1,1,0", ES2.LoadDictionary<int, string>("BaseData?tag=hadskills")[1]);
		// The kill counter is reset and time runs at normal speed again after the result.
		Assert.Equal(0, MessionControl.kill_num); Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ZombiesWalkingInLoseWithNoReward()
	{
		// With monsters at 3, the third zombie to get in ends the battle.
		Scene(monsters: 3);
		Play();
		var z = Object.FindObjectsOfType<EnemyControl>().Where(e => e.enabled).ToArray();
		// The first spawned zombie carries the setup's stats, life 100, attack 5 and speed 1.6,
		// and stands on the left point.
		Assert.Single(z); Assert.Equal((100, 5, 1.6f), (z[0].Life, z[0].attack_hert, z[0].move_speed)); Assert.True(z[0].transform.position.x < 0);
		Engine.Run(1);
		Assert.True(Object.FindObjectsOfType<EnemyControl>().Where(e => e.enabled).Last().transform.position.x > 0);
		Assert.True(Engine.RunUntil(() => mc.Game_Over.activeSelf, 40));
		Assert.True(rs.lose.activeSelf); Assert.False(rs.win.activeSelf);
		Assert.Equal("已进入僵尸3/3", mc.InTembine.text);
		// A loss keeps the starting 2000 money, drama id 1 and xszd[0] at 0, unlike the win test's
		// 2300, 2 and 1.
		Assert.Equal(2000, ES2.Load<int>("BaseData?tag=userMoney"));
		Assert.Equal(1, ES2.Load<int>("BaseData?tag=userDramaId"));
		Assert.Equal(0, ES2.LoadDictionary<int, int>("BaseData?tag=xszd")[0]);
	}

	[Fact]
	public void AutoFightWithTimeLeftNeedsMoreThan5GoldThenToggles()
	{
		Scene(autoTime: 150);
		// One second in, the cool label shows the price for the 150 s left.
		Engine.Run(1);
		Assert.Equal("Need:2m", mc.AutoCoolTime.text);
		ui.SendMessage("AutoFightBt");
		// Opening the payment panel pauses the game with timeScale 0.
		Assert.True(mc.AutoFightPayment.activeSelf); Assert.Equal(0f, Time.timeScale); Assert.Equal("Need:2m", mc.AutoFightPaymentTime.text);
		UserBo.ub.userVRmb = 5;
		// With only 5 gold the button shows the shortage message and auto fight stays off.
		ui.SendMessage("ButtonAction", 1);
		Assert.True(mc.AutoFightPaymentMsg.activeSelf); Assert.False(CameraControl.AutoFight);
		UserBo.ub.userVRmb = 6;
		// With 6 gold the same button turns auto fight on, closes the panel and resumes time.
		ui.SendMessage("ButtonAction", 1);
		Assert.True(CameraControl.AutoFight); Assert.False(mc.AutoFightPayment.activeSelf); Assert.Equal(1f, Time.timeScale);
		ui.SendMessage("AutoFightBt");
		Assert.True(CameraControl.AutoFight);//一秒内再点无效
		// After more than a second the button switches auto fight off and hides AutoFight2; a
		// second later it switches it back on.
		Engine.Run(1.1f);
		ui.SendMessage("AutoFightBt");
		Assert.False(CameraControl.AutoFight); Assert.False(mc.AutoFight2.gameObject.activeSelf);
		Engine.Run(1.1f);
		ui.SendMessage("AutoFightBt");
		Assert.True(CameraControl.AutoFight); Assert.True(mc.AutoFight2.gameObject.activeSelf);
	}

	[Fact]
	public void CountdownRunsOnlyAfterStartTurnsRedAndEndsTheTime()
	{
		Scene();
		// Before StartPlay, DaoJiShi is ignored and Timecunt keeps its 1000.
		ui.SendMessage("DaoJiShi", 302);
		Engine.Step();
		Assert.Equal(1000, mc.Timecunt);
		Play();
		ui.SendMessage("DaoJiShi", 302);
		// The 302 sent shows as 00:05:01, one second below the value, in white.
		Assert.Equal("00:05:01", mc.DJSText.text); Assert.Equal(Color.white, mc.DJSText.color);
		Engine.Step(5);
		// After five steps the text has turned red while time is not yet over; 300 more steps end
		// the time and hide the text.
		Assert.Equal(Color.red, mc.DJSText.color); Assert.False(mc.timeOver);
		Engine.Step(300);
		Assert.True(mc.timeOver); Assert.False(mc.DJSText.gameObject.activeSelf);
	}

	[Fact]
	public void TalkTypesEachLineWithItsPortraitOnlyOnNewStages()
	{
		Scene();
		var h = new Texture2D(1, 1); var m = new Texture2D(1, 1);
		// The test expects the H line to show the char03 picture and the M line the char02
		// picture.
		Resources.Register("Char/char03", h); Resources.Register("Char/char02", m);
		// Two lines joined by '='; the first is read after 0.6 s, the second after 2.6 s more.
		ui.SendMessage("ShowTalk", "S9_1H=S9_1M");
		Engine.Run(0.6f);
		Assert.Equal("小心，前面有大批僵尸！", mc.talkText.text); Assert.Same(h, mc.Head.mainTexture);
		Engine.Run(2.6f);
		Assert.Equal("别怕，跟紧我！", mc.talkText.text); Assert.Same(m, mc.Head.mainTexture);
		// With userDramaId at 2 the same key shows nothing, so talk only runs on stages not
		// reached before.
		UserBo.ub.userDramaId = 2; mc.talkText.text = "";
		ui.SendMessage("ShowTalk", "S9_1H");
		Engine.Step(3);
		Assert.Equal("", mc.talkText.text);
	}

	[Fact]
	public void LifeBuyBackCosts12GoldElseOffersRechargeAndGivingUpLoses()
	{
		Scene();
		// The popup panel is where the recharge offer appears when gold runs short.
		var pop = Obj("pop", null, false); var pp = pop.AddComponent<PopupPanel>();
		pp.window = Obj("w", pop); pp.text_ = Label("t", pop); pp.sureButton = Obj("s", pop); pp.cancelButton = Obj("c", pop);
		pop.SetActive(true);
		Play();
		// 1000 damage opens the life panel and pauses time.
		pc.SendMessage("BeHert", 1000);
		Assert.True(pc.lifeMes.activeSelf); Assert.Equal(0f, Time.timeScale); Assert.Equal(1000, pc.LIFE);
		// 11 gold is one short of the 12 price: the recharge offer shows and the life panel stays
		// open.
		UserBo.ub.userVRmb = 11;
		pc.lifeMes.SendMessage("SuerHF");
		Assert.Equal("金砖不足以恢复生命,是否前往充值？", pp.text_.text); Assert.True(pp.window.activeSelf); Assert.True(pc.lifeMes.activeSelf);
		// 12 gold pays: the panel closes, LIFE is 1000, time resumes and the saved gold is 0.
		UserBo.ub.userVRmb = 12;
		pc.lifeMes.SendMessage("SuerHF");
		Assert.False(pc.lifeMes.activeSelf); Assert.Equal(1000, pc.LIFE); Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, ES2.Load<int>("BaseData?tag=userVRmb"));
		Engine.Step();
		pc.SendMessage("BeHert", 1000);
		// Giving up on the second death ends the battle as a loss within 5, with LIFE at 0.
		pc.lifeMes.SendMessage("CloseThis");
		Assert.True(Engine.RunUntil(() => mc.Game_Over.activeSelf, 5));
		Assert.Equal(0, pc.LIFE); Assert.True(rs.lose.activeSelf);
	}
	/// <summary>
	/// Sums the absolute RGB differences and ignores alpha, e.g. (0.2, 0.3, 0.6) against (0.21,
	/// 0.3, 0.6) gives 0.01, under the 0.03 limit.
	/// </summary>
	static bool Near(Color a, Color b) => Mathf.Abs(a.r - b.r) + Mathf.Abs(a.g - b.g) + Mathf.Abs(a.b - b.b) < 0.03f;

	[Fact]
	public void EffectsDoTheirWorkOnTheFrames()
	{
		// At user level 4 the test expects LuQiFire's attack_hert to be 24.
		LoadGame(); UserBo.ub.userLv = 4;
		var fire = Add<LuQiFire>("gun"); fire.gameObject.AddComponent<LineRenderer>(); fire.Mycamera = Add<Camera>("c0");
		// Target at (1, 0, 0) with back -5 and height 2; one step later the camera sits at (1, 2,
		// -5).
		var look = Add<Cameralook>("c1"); look.Taget = P("tg", null, 1, 0); look.back = -5; look.haight = 2;
		// Camera far to the right of its target; after 1.2 s the target projects to about x = 640
		// on screen.
		var mf = Add<CameraLookMF>("c2"); mf.gameObject.AddComponent<Camera>(); mf.target = P("far", null, 20, 10);
		var shake = Add<CameraShake>("c3");
		var sg = Add<ShootGeft>("sg"); sg.gameObject.AddComponent<AudioSource>().clip = new AudioClip();
		sg.alpha = Add<TweenAlpha>("al"); sg.point = Add<TweenPosition>("pt"); sg.point.gameObject.AddComponent<UISprite>();
		// The child starts at the origin and, one step later, is expected at z 0.8 on the way to z
		// 4.
		var mj = Add<ManJingTou>("mj"); mj.tager = new Vector3(0, 0, 4); mj.close_ = Obj("cl"); mj.messg = Obj("msg");
		mj.child_ = Obj("ch", mj.gameObject).transform; var mr = mj.child_.gameObject.AddComponent<MeshRenderer>();
		var b = Add<Bullet>("bullet"); b.BulletTrail = Obj("bt", b.gameObject);
		b.Trails = new[] { Obj("tr", b.gameObject, false) }; b.Trails[0].AddComponent<ParticleSystem>(); b.Exps = new[] { Obj("ex", b.gameObject, false) };
		var body = Obj("body"); body.AddComponent<MeshRenderer>(); var cp = Add<ColorPoint>("zom"); cp.Bodies = new[] { body.transform };
		// Shown through the static call, so the ShootGeft sets the sprite and plays its sound
		// without a reference being passed.
		ShootGeft.ShowNow("baotou");
		Engine.Step();
		Assert.Equal(24, fire.attack_hert);
		Assert.Equal(new Vector3(1, 2, -5), look.transform.position);
		Assert.Equal("baotou", sg.point.GetComponent<UISprite>().spriteName); Assert.True(sg.audio.isPlaying);
		Assert.Equal(0.8f, mj.child_.position.z, 3);
		Assert.True(b.Exps[0].activeSelf); Assert.Equal(3.2f, b.BulletTrail.transform.localPosition.z, 3);
		// Shake strength 1 upward lifts the object above 0.9 after one step; 1.2 s later it is
		// back at the origin.
		shake.ShakeMe(1, Vector3.up); Engine.Step();
		Assert.True(shake.transform.position.y > 0.9f);
		Engine.Run(1.2f);
		Assert.InRange(mf.camera.WorldToScreenPoint(mf.target.position).x, 639f, 641f); Assert.Equal(Vector3.zero, shake.transform.position);
		// By then ManJingTou has hidden the renderer and close_, and its component is destroyed.
		Assert.False(mr.enabled); Assert.False(mj.close_.activeSelf); Assert.True(mj == null);
		Assert.True(Near(TeXiaoKaiGuan._EnvColor, body.renderer.material.color));
		float z = b.BulletTrail.transform.localPosition.z;
		// Freezing for 2 s tints the body blue and, in the test's check, leaves the bullet trail
		// where it was.
		cp.SendMessage("Freezed", 2f);
		Engine.Run(1.2f);
		Assert.True(Near(new Color(0.2f, 0.3f, 0.6f, 1), body.renderer.material.color)); Assert.Equal(z, b.BulletTrail.transform.localPosition.z);
		// After the freeze and the bullet's life both end, the bullet is destroyed and the body is
		// back to the environment colour.
		Engine.Run(1.5f);
		Assert.True(b == null); Assert.True(Near(TeXiaoKaiGuan._EnvColor, body.renderer.material.color));
		// A frame with no target, then a target on the left; within 0.5 s the camera has moved to
		// negative x.
		mf.target = null; Engine.Step(); mf.target = P("left", null, -20, 10); Engine.Run(0.5f);
		Assert.True(mf.transform.position.x < 0);
	}
}
