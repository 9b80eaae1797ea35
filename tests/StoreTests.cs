/*
 * Tests the store and recharge UI. Scene loads the config and builds the spinner, message bar,
 * popup, recharge panel with its gold-pack and cash-exchange pages, payment result panel and store
 * grid. It registers the store item and gold-pack templates with Resources. Helpers read the
 * grid's generated rows, switch tabs through StoreControl.GetAction plus one step, and read
 * persisted ints back through ES2 under BaseData tags. Billing answers unpaid unless a fact calls
 * CmBillingAndroid.AnswerPaidForTest(true), and each fact that does so sets it back to false at
 * its end.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	/// <summary>
	/// Reassigned on each Scene call and shared with the helper methods below.
	/// </summary>
	GameObject chong, quan, pop, popWin, store, grid, none, goldP, cashP, res, show, cashItem;
	Transform packs;
	MainMenu mm;
	UILabel barText, popText;

	// 商城、充值面板(金砖/钞票)、计费回调、提示框、转圈、消息条，照场景搭建
	void Scene()
	{
		LoadGame();
		Add<ChongzhiResult>("Language");
		Add<AudioSource>("AudioCash");
		// The spinner's quan object is expected on while a billing request is pending and off two
		// steps later.
		var s = Obj("spin", null, false); s.AddComponent<ShuJuQingQiu>().quan = quan = Obj("quan", s); s.SetActive(true);
		// The bar's label receives purchase results, such as the success text naming the bought
		// item or the failure text.
		var b = Obj("msg", null, false); var mb = b.AddComponent<Huodong_MsgBar>(); mb.label = barText = Label("t", b); mb.bar = Obj("bar", b); b.SetActive(true);
		pop = Obj("pop", null, false); var pp = pop.AddComponent<PopupPanel>(); pp.window = popWin = Obj("w", pop);
		pp.text_ = popText = Label("t", popWin); pp.sureButton = Obj("s", popWin); pp.cancelButton = Obj("c", popWin); pop.SetActive(true);

		chong = Obj("ChongZhi", null, false);
		var cz = chong.AddComponent<ChongZhi>(); cz.Loading = Obj("l", chong);
		// Result children are ordered fail, then ok; a paid result is expected to show child 1 and
		// hide child 0.
		res = Obj("res", chong, false); var zf = res.AddComponent<zhifu>(); zf.res = new[] { Obj("fail", res), Obj("ok", res) }; zf.My = res; cz.zhifuLoad = res;
		show = cz.Zhifu = Obj("show", null, false); var cs = show.AddComponent<ChongzhiShow>();
		cs.LabelNum = Label("a", show); cs.LabelNum2 = Label("b", show); cs.ALL = chong; cs.MyGame = show;
		cz.Main_ = mm = chong.AddComponent<MainMenu>();
		mm._chongzhi = Obj("cz", null, false); mm._chongzhiR = Obj("R", mm._chongzhi);
		goldP = mm._chongzhijin = Obj("gold", mm._chongzhi, false); mm._chongzhijin2 = goldP.AddComponent<UIPanel>();
		// Generated gold packs become children of packs, which Pack and the clear-on-close check
		// read.
		var gs = goldP.AddComponent<GoldShow>(); gs.ALL = chong; gs.Cash = packs = Obj("Cash", Obj("p", goldP)).transform;
		var g = gs.CashObj_ = Obj("pack"); var gc = g.AddComponent<GoldContents>();
		gc.goldNum = new[] { Label("n", g), Label("c", g), Label("p", g) }; gc.ZHifu = new[] { Obj("z0", g), Obj("z1", g), Obj("z2", g) };
		// Registered under the name pack as the template for gold-pack rows.
		Resources.Register("pack", g);
		cashP = mm._chongzhiItem = Obj("cash", mm._chongzhi, false); var sh = cashP.AddComponent<CashShow>();
		sh.Cgold = Label("g", cashP); sh.Ccash = Label("c", cashP); sh.inputNum = Add<UIInput>("in", cashP);
		cashItem = Obj("ci", Obj("b", Obj("a", cashP))); var cc = cashItem.AddComponent<CashContents>();
		cc.goldNum = new[] { Label("n", cashItem), Label("c", cashItem), Label("g", cashItem) };
		// Four cash markers; a pack string whose last field is 1 is expected to show only the
		// first.
		cc.cash = Enumerable.Range(0, 4).Select(i => Obj("c" + i, cashItem)).ToArray();

		store = Obj("store", null, false); var sc = store.AddComponent<StoreControl>();
		// labels is the placeholder object, shown only when the current tab has nothing to list.
		grid = Obj("grid", Obj("pan", store)); sc.grid = grid.AddComponent<UIGrid>(); sc.Gold = Label("g", store); sc.labels = none = Obj("none", store);
		var it = sc.item = Obj("item"); var si = it.AddComponent<StoreItem>(); si.chongzhi = chong; si.icon = Add<UITexture>("i", it);
		var own = Add<UISprite>("own", it).gameObject; var pr = Add<UISprite>("pr", it).gameObject;
		// Eight labels; label 4 sits on the own sprite and label 5 on the pr sprite, the rest on
		// the item itself.
		si.labels = Enumerable.Range(0, 8).Select(i => Label("l" + i, i == 4 ? own : i == 5 ? pr : it)).ToArray();
		Resources.Register("item", it);
		store.SetActive(true); chong.SetActive(true);
	}

	/// <summary>
	/// Rows in grid child order; these are the instantiated copies of the item template.
	/// </summary>
	GameObject[] Items() => grid.transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
	/// <summary>
	/// Joins the texts of labels 0, 1, 2, 4 and 5, skipping label 3, so each row compares as one
	/// string.
	/// </summary>
	string Row(int k) => string.Concat(Items()[k].GetComponent<StoreItem>().labels.Take(6).Where((l, i) => i != 3).Select(l => l.text));
	/// <summary>
	/// The single step after GetAction lets the rebuilt grid exist before the asserts read it.
	/// </summary>
	void Tab(int t) { store.GetComponent<StoreControl>().GetAction(t); Engine.Step(); }
	void Buy(int k = 0) => Items()[k].SendMessage("BuyThis");
	/// <summary>
	/// Reads the persisted value, not the in-memory UserBo field, so it proves the purchase was
	/// saved.
	/// </summary>
	static int Saved(string tag) => ES2.Load<int>("BaseData?tag=" + tag);
	/// <summary>
	/// Three label texts, then the count of active payment markers, then whether marker k is
	/// active; a trailing 1True means exactly one marker is shown, and it is the k-th.
	/// </summary>
	string Pack(int k) { var c = packs.GetChild(k).GetComponent<GoldContents>(); return string.Concat(c.goldNum.Select(l => l.text)) + c.ZHifu.Count(z => z.activeSelf) + c.ZHifu[k].activeSelf; }

	[Fact]
	public void StoreListsEachKindOfTheTabAndSwitchesTabs()
	{
		// Owning gun 1003 before the first step means the gun tab lists only the other gun.
		Scene(); UserBo.ub.userVRmb = 100; ConfigOfGunBase.BuyGun(1003);
		Engine.Step();
		Assert.Single(Items()); Assert.False(none.activeSelf);
		Assert.Equal("【礼包】新手礼包5折2元", Row(0));
		Assert.Equal("x100", store.GetComponent<StoreControl>().Gold.text);
		Tab(3);
		Assert.Single(Items()); // 已有的AK47不列出
		Assert.Equal("【枪械】沙漠之鹰x1x10", Row(0));
		Tab(4);
		Assert.Equal("【技能】手雷x5x10", Row(0));
		Tab(5);
		Assert.Equal("【钞票】钞票x1000拥有:" + UserBo.ub.userMoney + "x10", Row(0));
	}

	[Fact]
	public void EmptyStoreShowsNoItems()
	{
		// With SMSType 0 set before Scene, the default tab lists nothing, so the placeholder shows
		// and the grid stays empty.
		ConfigGameMnager.SMSType = 0; Scene(); Engine.Step();
		Assert.True(none.activeSelf); Assert.Empty(Items());
	}

	[Fact]
	public void BuyingWithEnoughGoldDeliversAndSaves()
	{
		Scene(); UserBo.ub.userVRmb = 100; int money = UserBo.ub.userMoney; Engine.Step();
		// The first gun costs 10 gold, so 100 becomes 90. Afterwards the tab lists the remaining
		// AK47 row.
		Tab(3); Buy(); Engine.Step();
		Assert.True(ConfigOfGunBase.UserGunType.ContainsKey(1002));
		Assert.Single(Items()); Assert.Equal("【枪械】AK47x1x30", Row(0));
		Assert.Equal("成功购买了:小巧的手枪", barText.text);
		Assert.Equal(90, Saved("userVRmb")); Assert.Empty(Engine.Exceptions);
		// Each skill buy adds 5 grenades for 10 gold and the cash buy costs 10 gold, so gold ends
		// at 90 − 2×10 − 10 = 60 and the count at 10.
		Tab(4); Buy(); Buy();
		Assert.Equal(10, UserHadSkill.UList[2].count); Assert.Equal("拥有:10", Items()[0].GetComponent<StoreItem>().labels[4].text);
		Tab(5); Buy();
		Assert.Equal(money + 1000, UserBo.ub.userMoney); Assert.Equal(60, UserBo.ub.userVRmb);
		Assert.Equal(60, Saved("userVRmb")); Assert.Equal(money + 1000, Saved("userMoney"));
		// The saved gun entry is keyed by id and starts with the id; the saved skill entry reads
		// id, count, 0.
		Assert.StartsWith("1002,", ES2.LoadDictionary<int, string>("BaseData?tag=userGuns")[1002]);
		Assert.Equal("2,10,0", ES2.LoadDictionary<int, string>("BaseData?tag=hadskills")[2]);
	}

	[Fact]
	public void TooLittleGoldOffersTheRechargePanel()
	{
		// 5 gold is below the 10-gold price, so a recharge prompt appears and neither the gun nor
		// the gold changes.
		Scene(); UserBo.ub.userVRmb = 5; Engine.Step();
		Tab(3); Buy();
		Assert.Equal("金砖不足,是否前往充值？", popText.text); Assert.True(popWin.activeSelf);
		Assert.False(ConfigOfGunBase.UserGunType.ContainsKey(1002)); Assert.Equal(5, UserBo.ub.userVRmb);
		pop.SendMessage("Sure_Click");
		Assert.True(mm._chongzhi.activeSelf && mm._chongzhiR.activeSelf);
	}

	[Fact]
	public void GiftIsPaidThroughBillingUnpaidChangesNothing()
	{
		Scene(); int money = UserBo.ub.userMoney, gold = UserBo.ub.userVRmb; Engine.Step();
		// Gift packs go through billing: the spinner shows at once, and two steps later an unpaid
		// answer leaves every balance unchanged.
		Buy(); Assert.True(quan.activeSelf);
		Engine.Step(2);
		Assert.False(quan.activeSelf); Assert.Equal("购买失败!!!", barText.text);
		Assert.Equal(0, UserGunParts.ulist[1].count); Assert.Equal(1, UserHadSkill.UList[1].count);
		Assert.False(ConfigOfGunBase.UserGunType.ContainsKey(1004)); Assert.Equal(money, UserBo.ub.userMoney); Assert.Equal(gold, UserBo.ub.userVRmb);
		// A paid answer grants 10 gun parts, raises skill 1 from 1 to 4, and adds gun 1004, 1000
		// cash and 20 gold, all saved.
		CmBillingAndroid.AnswerPaidForTest(true);
		Buy(); Engine.Step(2);
		Assert.Equal(10, UserGunParts.ulist[1].count); Assert.Equal(4, UserHadSkill.UList[1].count);
		Assert.True(ConfigOfGunBase.UserGunType.ContainsKey(1004));
		Assert.Equal(money + 1000, Saved("userMoney")); Assert.Equal(gold + 20, Saved("userVRmb"));
		Assert.Equal("1,4,0", ES2.LoadDictionary<int, string>("BaseData?tag=hadskills")[1]);
		// Restores the unpaid answer for the facts that follow.
		CmBillingAndroid.AnswerPaidForTest(false);
	}

	[Fact]
	public void GoldPacksBoughtThroughBillingAndClearedOnClose()
	{
		Scene(); UserBo.ub.userVRmb = 0;
		// GoldObj builds three pack rows. An unpaid click leaves gold at 0, and a paid click on
		// pack 2 adds 500.
		chong.SendMessage("GoldObj");
		Assert.Equal(3, packs.childCount);
		Assert.Equal("小金砖606元1True", Pack(0)); Assert.Equal("大金砖50030元1True", Pack(2));
		packs.GetChild(0).SendMessage("Chongzhi_Click"); Assert.True(quan.activeSelf);
		Engine.Step(2);
		Assert.False(quan.activeSelf); Assert.Equal(0, UserBo.ub.userVRmb);
		CmBillingAndroid.AnswerPaidForTest(true);
		packs.GetChild(2).SendMessage("Chongzhi_Click"); Engine.Step(2);
		Assert.Equal(500, UserBo.ub.userVRmb); Assert.Equal(500, Saved("userVRmb"));
		// Closing the recharge page is expected to remove every generated pack row.
		chong.SendMessage("Tuichuchongzhi"); Engine.Step();
		Assert.Equal(0, packs.childCount);
		CmBillingAndroid.AnswerPaidForTest(false);
	}

	[Fact]
	public void ChongzhiShowTextsAndZhifuResultPanel()
	{
		// goldID 002 selects the 10-yuan, 150-gold pack, whose texts ChongzhiShow fills in when
		// activated.
		Scene(); UserBo.ub.userVRmb = 0; GoldContents.goldID = "002";
		show.SetActive(true);
		Assert.Equal("短信支付10元购买150块金砖", show.GetComponent<ChongzhiShow>().LabelNum.text);
		Assert.Equal("您将确定选择使用[购买150块金砖包]业务 共需花费10元", show.GetComponent<ChongzhiShow>().LabelNum2.text);
		show.SendMessage("Close"); Assert.False(show.activeSelf);
		// A false result adds nothing and keeps the result panel hidden; a true one adds that
		// pack's 150 gold and shows the ok child.
		chong.SendMessage("ZhifuResult2", false);
		Assert.Equal(0, UserBo.ub.userVRmb); Assert.False(res.activeSelf);
		chong.SendMessage("ZhifuResult2", true);
		Assert.Equal(150, UserBo.ub.userVRmb); Assert.True(res.activeSelf);
		Assert.True(res.transform.GetChild(1).gameObject.activeSelf); Assert.False(res.transform.GetChild(0).gameObject.activeSelf);
		res.SendMessage("Close"); Assert.False(res.activeSelf);
	}

	[Fact]
	public void CashShowExchangesGoldForCashWithinTheGoldHeld()
	{
		Scene(); UserBo.ub.userVRmb = 50; int money = UserBo.ub.userMoney;
		chong.SendMessage("CashObj");
		var cs = cashP.GetComponent<CashShow>();
		// Three units cost 30 gold and yield 300 cash, so one unit is 10 gold for 100 cash.
		cs.inputNum.value = "3"; cs.ShowMes();
		Assert.Equal("30 300", cs.Cgold.text + " " + cs.Ccash.text);
		// Going up by one from 9 stops at 5, the most that 50 gold buys at 10 gold a unit; going
		// down by one then gives 4, costing 40 gold for 400 cash.
		cs.inputNum.value = "9"; cs.ShowMes(); cs.AddCC(1);
		Assert.Equal("5 50 500", cs.inputNum.value + " " + cs.Cgold.text + " " + cs.Ccash.text);
		cs.AddCC(0);
		Assert.Equal("40 400", cs.Cgold.text + " " + cs.Ccash.text);
		cashP.SendMessage("DuiHuan");
		Assert.Equal(10, UserBo.ub.userVRmb); Assert.Equal(money + 400, UserBo.ub.userMoney);
		Assert.Equal(10, Saved("userVRmb")); Assert.Equal(money + 400, Saved("userMoney"));
		// With 10 gold left, the input reads 0 and a second exchange changes nothing.
		cs.AddCC(0); Assert.Equal("0", cs.inputNum.value);
		cashP.SendMessage("DuiHuan"); Assert.Equal(10, UserBo.ub.userVRmb);
	}

	[Fact]
	public void CashPackAsksForGoldWhenShortThenExchanges()
	{
		Scene(); UserBo.ub.userVRmb = 50; int money = UserBo.ub.userMoney;
		chong.SendMessage("CashObj");
		// Fields are separated by '='; the labels show the first three, and the last field selects
		// the first cash marker.
		cashItem.SendMessage("CashALL", "小钞票包=1000=100=1");
		var cc = cashItem.GetComponent<CashContents>();
		Assert.Equal("小钞票包1000100", string.Concat(cc.goldNum.Select(l => l.text)));
		Assert.Equal(new[] { true, false, false, false }, cc.cash.Select(c => c.activeSelf));
		// 50 gold is under the pack's 100-gold cost, so confirming opens the gold page with its
		// three packs instead of exchanging.
		cashItem.SendMessage("Chongzhi_Click"); chong.SendMessage("ChongCash");
		Assert.Equal("你的金砖数量不足,是否需要前去购买金砖", popText.text);
		pop.SendMessage("Sure_Click");
		Assert.True(goldP.activeSelf); Assert.Equal(3, packs.childCount); Assert.Equal(money, UserBo.ub.userMoney);
		// With 150 gold the popup asks to confirm, and confirming trades 100 gold for 1000 cash,
		// leaving 50.
		UserBo.ub.userVRmb = 150; chong.SendMessage("ChongCash");
		Assert.Equal("是否要用金砖换取钞票", popText.text);
		pop.SendMessage("Sure_Click");
		Assert.Equal(money + 1000, UserBo.ub.userMoney); Assert.Equal(50, UserBo.ub.userVRmb);
	}
}
