/*
 * Covers the main menu and the screens around it: MainMenu panel switching, HUD stamina
 * regeneration and saving, the level-up popup, buying stamina, the Loading transition, the splash,
 * loading bars, the panel switcher and music. Menu builds a MainMenu wired to seven objects kept
 * in pan. Shown lists those active in the hierarchy, so each step of a panel sequence compares as
 * one string. Hud and Loader create their component inactive, wire it, activate it and step one
 * frame so enable-time code has run before asserts. Tests that read game tables or saved data call
 * LoadGame first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Menu fills this in the order main, cam, cz, czR, item, jin, tili, and Shown reports names in
	/// that same order.
	/// </summary>
	GameObject[] pan;
	MainMenu Menu()
	{
		var m = Add<MainMenu>("Menu");
		var cz = Obj("cz", null, false);
		// czR, item and jin are children of cz, so they count as shown only while cz itself is
		// active.
		pan = new[] { Obj("main"), Add<Camera>("cam").gameObject, cz, Obj("czR", cz), Obj("item", cz), Obj("jin", cz), Obj("tili", null, false) };
		m._zhujiemian = pan[0]; m.ca = pan[1].GetComponent<Camera>(); m._chongzhi = cz; m._chongzhiR = pan[3];
		m._chongzhiItem = pan[4]; m._chongzhijin = pan[5]; m._tili = pan[6];
		m._chongzhiItem2 = pan[4].AddComponent<UIPanel>(); m._chongzhijin2 = pan[5].AddComponent<UIPanel>();
		return m;
	}
	/// <summary>
	/// For example, with main inactive and cz and item active, this returns "cz item".
	/// </summary>
	string Shown() => string.Join(" ", pan.Where(p => p.activeInHierarchy).Select(p => p.name));
	static AudioSource Audio(string name) { var a = Add<AudioSource>(name); a.clip = new AudioClip(); return a; }
	static long Now => ConventTime.GetNowTimeSeconds();

	[Fact]
	public void PlayStartsTheFirstBattleUntilGuideStepZeroIsDone()
	{
		LoadGame();
		Menu().SendMessage("toPlay");
		// First toPlay while guide step 0 is not done: a fixed first-battle loadout, tags 101–103,
		// the first stage's exp and money, and routing through Loading to 10801001.
		Assert.Equal(new[] { 96, 1001, 20, 20, 1001, 1 }, new[] { PlayerControl.HERT[0], PlayerControl.MOLDLEID[0], PlayerControl.BULLET[0], PlayerControl.BULLET[1], PlayerControl.GUNID[0], PlayerControl.GUNTYPE[0] });
		Assert.Equal(new[] { 101, 102, 103 }, ResultShow.Tags);
		Assert.Equal((60, 200, "10801001", "Loading"), (LevelSelect.exp, LevelSelect.money, Loading.SceneName, Application.loadedLevelName));
		// Marks guide step 0, after which the same message routes to the map instead of the first
		// battle.
		JuQingList.SetJinDu(0);
		Menu().SendMessage("toPlay");
		Assert.Equal(("map", "Loading"), (Loading.SceneName, Application.loadedLevelName));
	}

	[Fact]
	public void RechargeAndStaminaPanelsOpenAndCloseBackInOrder()
	{
		var m = Menu();
		// Each entry is "message:expected Shown()". Tuichuchongzhi returns to whatever was open
		// before. After JinruchongzhiItem2 it gives "cz czR" and then "main cam". After GoGold
		// opened from CashObj it gives "main cz item" first.
		foreach (var s in new[] { "Jinruchongzhi:cz czR", "JinruchongzhiItem:cz item", "Tuichuchongzhi:cz czR", "JinruchongzhiItem2:cz jin",
			"Tuichuchongzhi:cz czR", "Tuichuchongzhi:main cam", "CashObj:main cz item", "GoGold:main cz jin", "Tuichuchongzhi:main cz item",
			"Tuichuchongzhi:main cam", "GoldObj:main cz jin", "Tuichuchongzhi:main cam", "Jinrutili:tili", "Tuichutili:main cam" })
		{
			var p = s.Split(':');
			m.SendMessage(p[0]);
			Assert.Equal(p[1], Shown());
		}
	}

	MainMessage Hud(int power, int ago)
	{
		UserBo.ub.userPower = power; UserBo.ub.userName = "阿强"; UserBo.ub.userExp = 50;
		// oldTime is written ago*1000 below Now. With power 10 and ago 650, the HUD shows 12/30
		// and a 00:04:09 countdown, as asserted below.
		PlayerPrefs.SetInt("oldTime", (int)(Now - ago * 1000L));
		var h = Obj("Hud", null, false).AddComponent<MainMessage>();
		h.money = Label("m"); h.gold = Label("g"); h.username = Label("n"); h.level = Label("l"); h.junxianname = Label("jn");
		h.junxian = Add<UISprite>("j"); h.tili = Add<UISprite>("t"); h.tiligeshu = Label("tg"); h.exp = Add<UISprite>("e");
		h.expnum = Label("en"); h.daojishi = Label("d");
		h.gameObject.SetActive(true);
		// One frame lets the HUD fill its labels before the caller reads them.
		Engine.Step();
		return h;
	}

	[Fact]
	public void HudShowsThePlayerAndStaminaComesBackOnePointPerInterval()
	{
		LoadGame();
		var h = Hud(10, 650);
		// Order: money, gold, name, level, rank name, rank sprite, stamina count, exp percent.
		Assert.Equal("2000 50 阿强 1 列兵 1 12/30 50%", string.Join(" ", h.money.text, h.gold.text, h.username.text, h.level.text, h.junxianname.text, h.junxian.spriteName, h.tiligeshu.text, h.expnum.text));
		// 0.4 is 12/30 stamina.
		Assert.Equal((0.4f, "00:04:09"), (h.tili.fillAmount, h.daojishi.text));
		Input.SetKey(KeyCode.F1, true); Engine.Step();
		Assert.Equal("50", h.gold.text); // F1 不送金砖
		// The regenerated stamina is already saved right after the HUD starts.
		Assert.Equal(12, ES2.Load<int>("BaseData?tag=userPower"));
		// The countdown reaches 00:00:01 with power still 12 after more than 249 s, which matches
		// the 04:09 start. Within the next 1.1 s power becomes 13, the saved value follows, and
		// show is back at 300.
		Assert.True(Engine.RunUntil(() => h.daojishi.text == "00:00:01", 300) && UserBo.ub.userPower == 12 && Time.time > 249);
		Assert.True(Engine.RunUntil(() => UserBo.ub.userPower == 13, 1.1f));
		Assert.Equal(300, MainMessage.show);
		Assert.Equal(13, ES2.Load<int>("BaseData?tag=userPower"));
		// Added before Quit; the asserts then check that quitting saved the current show as
		// timeshow and an oldTime close to Now.
		Add<Talking_Data>("TD");
		Application.Quit();
		Assert.Equal(MainMessage.show, PlayerPrefs.GetInt("timeshow"));
		Assert.InRange((int)Now - PlayerPrefs.GetInt("oldTime"), 0, 5000);
	}

	[Fact]
	public void OfflineStaminaIsCappedAtTheMaximumAndFullStaminaStopsTheCountdown()
	{
		LoadGame();
		// The offline time is far more than the 20 points missing from 10 to 30 need. Power stops
		// at the cap 30, the bar is full, the countdown is blank and show is 0.
		var h = Hud(10, 100000);
		Assert.Equal(("30/30", 1f, "", 0), (h.tiligeshu.text, h.tili.fillAmount, h.daojishi.text, MainMessage.show));
		// 400 s at full stamina must not raise the saved power past 30.
		Engine.Run(400);
		Assert.Equal(30, ES2.Load<int>("BaseData?tag=userPower"));
	}

	[Fact]
	public void LevelChangeOpensLevelUpedWhichHidesUnderTheGuideAndResumesTheMusic()
	{
		LoadGame();
		// A saved level of 1 against a current level of 2 is the change that opens LevelUp on the
		// HUD's first frame.
		PlayerPrefs.SetInt("UserLevel", 1);
		UserBo.ub.userLv = 2;
		var music = Audio("Audio"); music.Play();
		var lu = Obj("LevelUp", null, false).AddComponent<LevelUped>();
		lu.junxianname = Enumerable.Range(0, 4).Select(i => Label("jn" + i)).ToArray();
		lu.icons = new[] { Add<TweenScale>("i0"), Add<TweenScale>("i1") };
		// objs[0] starts active and objs[1] inactive; opening the popup swaps them.
		lu.Audio_ = Audio("Ding"); lu.XSZD_ = Obj("guide", null, false); lu.objs = new[] { Obj("o0"), Obj("o1", null, false) };
		var h = Obj("Hud", null, false).AddComponent<MainMessage>();
		h.daojishi = Label("d"); h.LevelUp = lu.gameObject;
		h.gameObject.SetActive(true);
		Engine.Step();
		Assert.True(lu.gameObject.activeSelf && lu.Audio_.isPlaying && !music.isPlaying && lu.objs[1].activeSelf && !lu.objs[0].activeSelf);
		// junxianname[2] and [3] show the old and new level, and UserLevel is saved as 2.
		Assert.Equal(("Lv:1", "Lv:2", 2), (lu.junxianname[2].text, lu.junxianname[3].text, PlayerPrefs.GetInt("UserLevel")));
		lu.SendMessage("CloseThis");
		Assert.True(!lu.gameObject.activeSelf && music.isPlaying && !lu.Audio_.isPlaying);
		// Level 3 differs from the saved 2, so the popup opens again. Activating the guide object
		// XSZD_ hides it on the next frame.
		UserBo.ub.userLv = 3;
		Engine.Step();
		Assert.True(lu.gameObject.activeSelf);
		lu.XSZD_.SetActive(true);
		Engine.Step();
		Assert.False(lu.gameObject.activeSelf);
	}

	[Fact]
	public void BuyingStaminaTakesGoldAndTooLittleGoldOffersTheGoldPanel()
	{
		LoadGame();
		var pop = Obj("Popup", null, false).AddComponent<PopupPanel>();
		pop.window = Obj("w"); pop.text_ = Label("t"); pop.sureButton = Obj("s"); pop.cancelButton = Obj("c");
		pop.gameObject.SetActive(true);
		var cash = Audio("AudioCash");
		var m = Menu();
		var u = pan[6].AddComponent<UserPower>();
		u.menu_ = m; u.TIli = pan[6]; u.powers_ = Add<UISprite>("p");
		u.Huifu = Label("h"); u.Gold = Label("g"); u.dajishi = Label("d"); u.cishu = Label("c"); u.tiligeshu = Label("tg"); u.addtili = Label("a");
		// 20 of 30 stamina, and a countdown text that the panel copies into its recovery line.
		UserBo.ub.userPower = 20; u.dajishi.text = "00:04:10";
		m.SendMessage("Jinrutili");
		Engine.Step();
		// Order: purchases left, price, stamina, amount gained, recovery text.
		Assert.Equal("今日还可购买0次 10 20/30 +10体力 您的体力将在00:04:10后恢复1点", string.Join(" ", u.cishu.text, u.Gold.text, u.tiligeshu.text, u.addtili.text, u.Huifu.text));
		// 2/3 is 20/30 stamina, compared to three decimal places.
		Assert.Equal(2 / 3f, u.powers_.fillAmount, 3);
		u.SendMessage("HuiFu_Click");
		// One purchase lowers gold to 40 and adds 10 stamina up to the cap 30; both saved values
		// match memory.
		Assert.Equal((40, 30, 40, 30), (UserBo.ub.userVRmb, UserBo.ub.userPower, ES2.Load<int>("BaseData?tag=userVRmb"), ES2.Load<int>("BaseData?tag=userPower")));
		Assert.Equal("今日还可购买10次 30/30 你的体力已满.", string.Join(" ", u.cishu.text, u.tiligeshu.text, u.Huifu.text));
		Assert.True(cash.isPlaying);
		// With 10 gold the purchase is refused, nothing changes, and the popup offers the gold
		// panel instead.
		UserBo.ub.userPower = 20; UserBo.ub.userVRmb = 10;
		u.SendMessage("HuiFu_Click");
		Assert.Equal((10, 20, "你的金砖数量不足,是否需要前去购买金砖?"), (UserBo.ub.userVRmb, UserBo.ub.userPower, pop.text_.text));
		Assert.True(pop.window.activeSelf);
		// Sure opens recharge on the gold page. Leaving recharge goes back to the stamina panel,
		// not to the main screen.
		pop.SendMessage("Sure_Click");
		Assert.Equal("cz jin", Shown());
		m.SendMessage("Tuichuchongzhi");
		Assert.Equal("tili", Shown());
	}

	/// <summary>
	/// The target scene is set before the component exists. Activation plus one frame then picks
	/// the tip text and the background.
	/// </summary>
	Loading Loader(string scene)
	{
		Loading.SceneName = scene;
		var l = Obj("Loader", null, false).AddComponent<Loading>();
		var g = l.gameObject;
		l.bg1 = Obj("bg1", g); l.bg2 = Obj("bg2", g, false); l.messhow = Label("tip", g);
		l._Switch = Add<Animation>("sw", g).transform; l._ShutNude = Obj("shut", g, false).transform;
		l._Dust = new[] { Add<ParticleSystem>("dust", g) }; l.BG_Cam = new[] { Obj("bgcam", g).transform };
		l.load = new[] { Obj("l0", g, false), Obj("l1", g) };
		g.SetActive(true);
		Engine.Step();
		return l;
	}

	[Fact]
	public void LoadingShowsATipLoadsTheSceneThenPlaysTheCloseAndGoes()
	{
		LoadGame();
		// English should give a tip made only of printable ASCII; Chinese later gives CJK text.
		Localization.language = "English";
		var l = Loader("10801001");
		Assert.Matches("^[ -~]+$", l.messhow.text);
		// The scene is loaded within 0.5 s. Two more frames start the close animation and dust,
		// and hide both load objects and the background camera. One more frame destroys the
		// loader.
		Engine.Run(0.5f);
		Assert.Equal("10801001", Application.loadedLevelName);
		Engine.Step(2);
		Assert.True(l._Switch.animation.isPlaying && l._Dust[0].isPlaying && !l.load[0].activeSelf && !l.load[1].activeSelf && !l.BG_Cam[0].gameObject.activeSelf);
		Engine.Step();
		// l compares equal to null once the Unity object is destroyed, even though the C#
		// reference remains.
		Assert.True(Loading.hadclose && l == null);
		Localization.language = "中文";
		l = Loader("map");
		Assert.Matches("\\p{IsCJKUnifiedIdeographs}", l.messhow.text);
		// For the map scene, bg2 is shown instead of bg1.
		Assert.True(!l.bg1.activeSelf && l.bg2.activeSelf);
		Engine.Run(1);
		Assert.Equal("map", Application.loadedLevelName);
	}

	[Fact]
	public void NextStageFromBattleLoadsStageTwoOrTheMapWhenStaminaIsShort()
	{
		LoadGame();
		// Marks a return from battle stage 1 with gun 1002 as the main gun. The loader then moves
		// on to 10801002 with stage 2's rewards and that gun's damage of 60.
		MessionControl.back_type = 1; LevelSelect.nowID = 1; ReadyInGame.gameID[0] = 1;
		UserGuns.zhushouID = 1002; ConfigOfGunBase.UserGunType[1002] = ConfigOfGunBase.GunBase[1002];
		Loader("10801001");
		Engine.Run(1);
		Assert.Equal(("10801002", 2, 2, 80, 250, 60), (Application.loadedLevelName, ReadyInGame.gameID[0], MessionControl.StartType, LevelSelect.exp, LevelSelect.money, PlayerControl.HERT[0]));
		// With stamina 4 the next stage is not started: the loader goes to the map and nowID
		// becomes 3.
		UserBo.ub.userPower = 4;
		Loader("10801002");
		Engine.Run(1);
		Assert.Equal(("map", 3), (Application.loadedLevelName, LevelSelect.nowID));
	}

	[Fact]
	public void SplashClicksPlayItsTweensThenLoadsMain()
	{
		var s = Obj("Splash", null, false).AddComponent<StartPic>();
		s.one = Add<TweenRotation>("one"); s.two = Add<TweenRotation>("two"); s.three = Add<TweenPosition>("three");
		// cando true lets clicks act; the tweens end at 90 degrees for one and two and at x 5 for
		// three.
		s.ZYC = Obj("ZYC"); s.sound = Obj("snd"); s.sound2 = Obj("snd2"); s.cando = true;
		s.one.to = s.two.to = new Vector3(0, 0, 90); s.three.to = new Vector3(5, 0, 0);
		s.gameObject.SetActive(true);
		Engine.Step();
		// Two clicks without a NowDo in between leave tween two unplayed, so its rotation is still
		// 0.
		s.SendMessage("Clicked_"); s.SendMessage("Clicked_");
		Assert.Equal(0, Mathf.RoundToInt(s.two.transform.localRotation.eulerAngles.z));
		// 动画播完发 NowDo
		for (int i = 0; i < 3; i++) { s.SendMessage("NowDo"); s.SendMessage("Clicked_"); }
		// After three NowDo/click pairs, all three tweens are at their end values and cando is
		// false.
		Assert.Equal((90, 90, 5f, false), (Mathf.RoundToInt(s.one.transform.localRotation.eulerAngles.z), Mathf.RoundToInt(s.two.transform.localRotation.eulerAngles.z), s.three.transform.localPosition.x, s.cando));
		Engine.Run(0.5f);
		Assert.Equal("Main", Application.loadedLevelName);
		// The splash is destroyed when Main loads, while the ZYC and sound2 objects it referenced
		// still exist.
		Assert.True(s == null && s.ZYC != null && s.sound2 != null);
	}

	[Fact]
	public void LoadBarsPanelsAndBlinkingTextShowWhatTheySay()
	{
		var cm = Obj("cm", null, false).AddComponent<ContentManager>();
		var a = Add<SingleContent>("a"); var b = Add<SingleContent>("b");
		a.key = "a"; b.key = "b"; b.relativego = Obj("bx", null, false); cm.arr = new[] { a, b };
		cm.gameObject.SetActive(true);
		// Only the entry keyed b is shown, together with its relativego.
		ContentManager.SetSingelContent("b");
		Assert.True(!a.gameObject.activeSelf && b.gameObject.activeSelf && b.relativego.activeSelf);
		var sf = Obj("sf", null, false).AddComponent<sliderfill>();
		sf.slider = Add<UISlider>("sl"); sf.label = Label("pc"); sf.manager = cm;
		var tu = Obj("tu", null, false).AddComponent<timeUpdate>();
		tu.loading = Obj("loading", null, false); tu.chat = Obj("chat");
		sf.gameObject.SetActive(true); tu.gameObject.SetActive(true);
		// At 1.9 s the slider is 0.1 and loading is still shown. By 2.1 s loading is hidden, chat
		// is shown and the label reads 11%.
		Engine.Run(1.9f);
		Assert.True(sf.slider.sliderValue == 0.1f && tu.loading.activeSelf && !tu.chat.activeSelf);
		Engine.Run(0.2f);
		Assert.True(!tu.loading.activeSelf && tu.chat.activeSelf && sf.label.text == "11%");
		// Four more seconds fill the bar to 1, show 100% and clear sliderfill.flag.
		Engine.Run(4);
		Assert.Equal((1f, "100%", false), (sf.slider.sliderValue, sf.label.text, sliderfill.flag));
		var sj = Obj("sj", null, false).AddComponent<shujujiazai>();
		sj.backalpha = Add<UISprite>("ba").gameObject.AddComponent<TweenAlpha>(); sj.backalpha.from = 0; sj.text_ = Label("tx"); sj.uiback = Obj("bk");
		sj.gameObject.SetActive(true);
		// Enabling sets the text, full alpha and a 1920×1280 background scale at once.
		Assert.Equal(("数据加载中...", 1f, new Vector3(1920, 1280, 1)), (sj.text_.text, sj.backalpha.GetComponent<UISprite>().alpha, sj.uiback.transform.localScale));
		Engine.Run(0.1f);
		Assert.Equal("数据加载中.....", sj.text_.text);
		var dp = Add<DiPanControl>("dp");
		dp.panels = new[] { Obj("Page1", null, false), Obj("Panel_DengLu", null, false) };
		dp.SendMessage(DiPanControl.FunName, "Panel_DengLu");
		Assert.True(!dp.panels[0].activeSelf && dp.panels[1].activeSelf);
		// _Start returns the switcher to its first panel.
		dp._Start();
		Assert.True(dp.panels[0].activeSelf && !dp.panels[1].activeSelf);
	}

	[Fact]
	public void MusicFollowsTheSceneAndSettingsAndABattleEndsWithItsClip()
	{
		var au = Audio("Audio");
		var sc = Obj("sc", null, false).AddComponent<SoundControl>();
		sc.Audioclip_ = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
		sc.gameObject.SetActive(true);
		// With no Sound or Music prefs yet, the first enable sets clip 0, muted, with the listener
		// paused.
		Assert.True(au.clip == sc.Audioclip_[0] && au.mute && AudioListener.pause);
		// Scene "Battel" selects clip 2 and the FlagTrue prefs unmute; toggling the object reruns
		// the enable-time setup.
		start_main.scenename = "Battel";
		PlayerPrefs.SetString("Sound", "FlagTrue"); PlayerPrefs.SetString("Music", "FlagTrue");
		sc.gameObject.SetActive(false); sc.gameObject.SetActive(true);
		Assert.True(au.clip == sc.Audioclip_[2] && au.isPlaying && !au.mute && !AudioListener.pause);
		// On battle end, messionType selects Music/succes or Music/failed from Resources. One
		// frame plays it and clears battelFlag.
		foreach (var (type, clip) in new[] { ("sucess", "Music/succes"), ("dead", "Music/failed") })
		{
			var c = new AudioClip();
			Resources.Register(clip, c);
			MessionControl.messionType = type; SoundControl.battelFlag = true;
			Engine.Step();
			Assert.True(au.clip == c && au.isPlaying && !SoundControl.battelFlag);
		}
	}
}
