/*
 * Checks the forge and shop screens. It covers forge panel switching, forge cards built from the
 * player's guns, and shop cards that read a message string. It also covers the confirm popup's buy
 * and sell paths, with money checked both in memory and in the ES2 save. Each component is made
 * with Make and a setup callback, then driven with messages such as ShowPanel, GetMessage and
 * Sure.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GunsTests : NetTest
{
	[Fact]
	public void ForgePanelShowsOneSubPanelAndClosesWith3()
	{
		var backs = Obj("backs");
		var events = Obj("events");
		var subs = new[] { Obj("0"), Obj("1"), Obj("2") };
		var d = Make<DuanZaoControl>("forge", x => { x.objs = subs; x.backbutton = new[] { Obj("back", backs), events }; });
		// Making the forge hides both back objects and turns UserDrag off.
		Assert.False(backs.activeSelf || events.activeSelf || CameraRect.UserDrag);
		// ShowPanel shows only the sub-panel at that index.
		d.SendMessage("ShowPanel", 1);
		Assert.Equal(new[] { false, true, false }, subs.Select(o => o.activeSelf));
		// 3 matches no sub-panel: the forge closes, and the back objects and UserDrag come back.
		d.SendMessage("ShowPanel", 3);
		Assert.False(d.gameObject.activeSelf);
		Assert.True(backs.activeSelf && events.activeSelf && CameraRect.UserDrag);
	}

	[Fact]
	public void ForgeCardShowsOwnedStarsOrLockAndGoesToTheForge()
	{
		Texture ak = Pic(1003), bar = Pic(1004);
		// Gun 1003 is owned with star 1 and level 2, so its card shows +2 and one star; 1004 is
		// not owned and shows the lock.
		ConfigOfGunBase.BuyGun(1003);
		ConfigOfGunBase.UserGunType[1003].starLevel = 1;
		ConfigOfGunBase.UserGunType[1003].gunLevel = 2;
		var gz = Add<GaiZaoPanel>("gaizao");
		DuanZaoItem Card() => Make<DuanZaoItem>("card", c =>
		{
			var g = c.gameObject;
			c.gunname = Label("n", g); c.level = Label("l", g); c.locked = Obj("lock", g); c.gzp = gz;
			c.gunpic = Add<UITexture>("pic", g); c.gunpic.gameObject.AddComponent<Animation>(); c.gunpic.gameObject.AddComponent<AudioSource>();
			c.stars = new[] { Obj("s0", g, false), Obj("s1", g, false) }; c.stars[0].AddComponent<Animation>();
			c.Star_flames = new[] { Obj("f0", g, false), Obj("f1", g, false) };
		});
		var a = Card();
		a.GetMes(1003);
		Assert.Equal(("AK47", "+2", ak), (a.gunname.text, a.level.text, a.gunpic.mainTexture));
		Assert.Equal(new[] { true, false, false }, new[] { a.stars[0], a.stars[1], a.locked }.Select(o => o.activeSelf));
		var b = Card();
		b.GetMes(1004);
		Assert.Equal(("巴雷特", "+0", bar), (b.gunname.text, b.level.text, b.gunpic.mainTexture));
		Assert.Equal(new[] { false, false, true }, new[] { b.stars[0], b.stars[1], b.locked }.Select(o => o.activeSelf));
		// The level-up call lights only the flame for the star reached and plays the star and gun
		// animations.
		a.GetMesLevelUp(1003);
		Assert.True(a.Star_flames[0].activeSelf && a.stars[0].animation.isPlaying && a.gunpic.animation.isPlaying);
		Assert.False(a.Star_flames[1].activeSelf);
		// Clicking a card makes it the GaiZaoPanel's current item and gun.
		Click(b.gameObject);
		Assert.Equal((b, 1004), (gz.nowItem, gz.GunId));
	}

	[Fact]
	public void ShopCardShowsLockPricesOrEquipAndLightsTheCentredCard()
	{
		UserBo.ub.userLv = 3;
		ChangeMenu.nowPageTag = "商城";
		var detail = Obj("detail");
		var buy = Enumerable.Range(0, 5).Select(i => Obj("buy" + i, detail)).ToArray();
		var need = new[] { Label("money", detail), Label("gold", detail) };
		var lockLabel = Label("need", Obj("lockbox", detail));
		OnPre Card(float x) => Make<OnPre>("card", c =>
		{
			// Fills every public UILabel field of OnPre by reflection, naming each label after its
			// field.
			foreach (var f in typeof(OnPre).GetFields().Where(f => f.FieldType == typeof(UILabel))) f.SetValue(c, Label(f.Name, c.gameObject));
			c.pic_ = Add<UITexture>("pic", c.gameObject);
			c.buyType = buy; c.buyneed = need; c.Lockneed = lockLabel; c.hadgun = Obj("had", detail);
			c.transform.position = new Vector3(x, 0, 0);
		});
		var c0 = Card(10);
		// Reads buy buttons 0, 1, 2 and 4; button 3 is left out of the check.
		var show = () => new[] { 0, 1, 2, 4 }.Select(i => buy[i].activeSelf).ToArray();
		// At level 3, gun 1004 shows the lock box with its rank text and no buy button, and is
		// still made the current gun.
		c0.SendMessage("GetMessage", "1004_0_1_1");
		Assert.Equal(("巴雷特", "巴雷特", "解锁:列兵"), (c0.text_.text, c0.M_name.text, lockLabel.text));
		Assert.True(lockLabel.transform.parent.gameObject.activeSelf);
		Assert.Equal(new[] { false, false, false, false }, show());
		Assert.Equal((1004, c0), (ChangeMenu.gunId, ChangeMenu.当前武器));
		// The last part of the message picks the buttons: 1 shows the money button at 1500, 2 the
		// gold one at 30, and 3 both.
		c0.SendMessage("GetMessage", "1003_0_1_1");
		Assert.False(lockLabel.transform.parent.gameObject.activeSelf);
		Assert.Equal(("120", "30", "1500"), (c0.M_huoli.text, c0.M_danjia.text, need[0].text));
		Assert.Equal(new[] { true, false, false, false }, show());
		c0.SendMessage("GetMessage", "1003_0_1_2");
		Assert.Equal("30", need[1].text);
		Assert.Equal(new[] { false, true, false, false }, show());
		c0.SendMessage("GetMessage", "1003_0_1_3");
		Assert.Equal(new[] { true, true, false, false }, show());
		ChangeMenu.nowPageTag = "换枪";
		// On the 换枪 page the three-part message also shows button 4.
		c0.SendMessage("GetMessage", "1003_0_1");
		Assert.Equal(new[] { true, true, false, true }, show());
		var c1 = Card(12);
		// A second card getting 1002 leaves gunId at 1003; one step later the test expects c0
		// white and c1 dimmed to 0.4 grey.
		c1.SendMessage("GetMessage", "1002_1_2");
		Assert.Equal(1003, ChangeMenu.gunId);
		Engine.Step();
		Assert.Equal((Color.white, new Color(0.4f, 0.4f, 0.4f, 1f)), (c0.pic_.color, c1.pic_.color));
	}

	/// <summary>The shop's confirm popup, its 3D camera, scroll view and guide, and the till sound.</summary>
	static popMes Pm()
	{
		Add<AudioSource>("AudioCash");
		return Make<popMes>("pop", p =>
		{
			var g = p.gameObject;
			p.meslabel = Label("m", g); p.ButtonOne = Obj("b1", g); p.ButtonTwo = Obj("b2", g);
			p.carmae3d = Obj("cam3d"); p.scal = Add<UIScrollView>("scroll"); p.xszd = Obj("xszd", null, false).AddComponent<XSZD>();
		});
	}

	[Fact]
	public void PopupShowsTextAFrameLaterClosesAndSendsTheCallbackOnSure()
	{
		var p = Pm();
		// Shw sets the text a frame later; while the popup is open the scroll view and 3D camera
		// are off.
		p.Shw("确认？", 1);
		Assert.NotEqual("确认？", p.meslabel.text);
		Assert.False(p.scal.enabled || p.carmae3d.activeSelf);
		Engine.Step();
		Assert.Equal("确认？", p.meslabel.text);
		p.SendMessage("Close");
		Assert.True(popMes.CloseFlag && p.scal.enabled && p.carmae3d.activeSelf);
		Assert.False(p.gameObject.activeSelf);
		p.ShowMessage("仅提示");
		Engine.Step();
		Assert.Equal("仅提示", p.meslabel.text);
		Assert.True(p.gameObject.activeSelf && !p.ButtonOne.activeSelf);
		var menu = Add<ChangeMenu>("menu");
		// On Sure, the popup sends Return_Click to the menu, which hides it.
		p.Ask("要关闭吗？", menu.gameObject, "Return_Click");
		p.SendMessage("Sure");
		Assert.False(menu.gameObject.activeSelf || p.gameObject.activeSelf);
		Assert.True(popMes.SureFlag);
		// A plain Shw followed by Sure doesn't call the earlier Ask target again.
		menu.gameObject.SetActive(true); p.Shw("确认？", 0); p.SendMessage("Sure");
		Assert.True(menu.gameObject.activeSelf);
	}

	[Fact]
	public void BuyPaysThePriceOnlyWhenTheMoneyCoversItAndSellingGivesHalfBack()
	{
		var p = Pm();
		// Sets the gun, opens the popup with the given type, confirms, then steps three frames;
		// type 4 buys and type 3 sells.
		void Sure(int gunId, int type) { ChangeMenu.gunId = gunId; p.Shw("确认？", type); p.SendMessage("Sure"); Engine.Step(3); }
		// Buying 1003 at its 1500 price leaves 500, so the player started with 2000.
		Sure(1003, 4);
		Assert.True(ConfigOfGunBase.UserGunType.ContainsKey(1003) && ChangeMenu.buyFlag);
		Assert.Equal(new[] { 1003 }, S.GunsOf(Me));
		Assert.False(p.gameObject.activeSelf);
		Assert.Equal((500, 500), (UserBo.ub.userMoney, ES2.Load<int>("BaseData?tag=userMoney")));
		ChangeMenu.buyFlag = false;
		Sure(1004, 4);//5000 买不起
		Assert.False(ConfigOfGunBase.UserGunType.ContainsKey(1004) || ChangeMenu.buyFlag || p.gameObject.activeSelf);
		Assert.Equal((500, 500), (UserBo.ub.userMoney, ES2.Load<int>("BaseData?tag=userMoney")));
		// Selling 1003 gives half its 1500 price back: 500 + 750 = 1250.
		Sure(1003, 3);
		Assert.Empty(S.GunsOf(Me));
		Assert.Equal((1250, 1250), (UserBo.ub.userMoney, ES2.Load<int>("BaseData?tag=userMoney")));
	}

	[Fact]
	public void SellingTheEquippedGunTakesItOutOfTheBattle()
	{
		// 1003 is the main gun and 1002 the second, both owned.
		S.AddGun(Me, 1003);
		ConfigOfGunBase.BuyGun(1003);
		ConfigOfGunBase.BuyGun(1002);
		UserGuns.zhushouID = 1003;
		UserGuns.fushouID = 1002;
		var p = Pm();
		ChangeMenu.gunId = 1003;
		p.Shw("出售？", 3);
		p.SendMessage("Sure");
		Engine.Step(3);
		Assert.True(ChangeMenu.SellSeccess);
		// Selling the main gun clears its slot to 0 and leaves the second in place.
		Assert.Equal((0, 1002), (UserGuns.zhushouID, UserGuns.fushouID));
		Assert.Equal(new[] { 1002 }, ConfigOfGunBase.UserGunType.Keys);
		Assert.Empty(S.GunsOf(Me));
		// A battle started afterwards loads Loading and arms only 1002, with damage 0 and 60 per
		// slot.
		Pvp().SendMessage("StartPlay");
		Engine.Step(3);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal(new[] { 0, 1002 }, PlayerControl.GUNID);
		Assert.Equal(new[] { 0, 60 }, PlayerControl.HERT);
	}
}
