/*
 * Checks parts of the game that run without the server: the share panel, the help panel, the asset
 * bundle cache, screen and language helpers, small buttons, and the reply handler
 * SocketReceive.Deal. Each test builds its objects inactive, wires fields, activates them and
 * steps frames. It then reads labels, transforms, saved data and static state. Rec records Reward
 * messages arriving from a row nested under it, and also hosts the bundle download coroutines.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

public class MiscTests : GameTest
{
	/// <summary>
	/// got lists each Reward message received, so a test can check that a child row's message
	/// reached this object.
	/// </summary>
	class Rec : MonoBehaviour { public List<string> got = new List<string>(); void Reward() => got.Add("Reward"); }

	[Fact]
	public void ShareSignsInSharesAndShowsTheAnswer()
	{
		// Logging every platform out means each starts unbound, with sprite 1 gray.
		foreach (var p in new OpenPlatformBase[] { SinaWeibo.instance, TencentWeibo.instance, Facebook.instance, Twitter.instance }) p.Logout();
		var go = Obj("Share", null, false);
		var s = go.AddComponent<ShareMessage>();
		s.sprites = Enumerable.Range(0, 4).Select(i => Add<UISprite>("i" + i, go)).ToArray();
		s.labels = Enumerable.Range(0, 4).Select(i => Label("l" + i, go)).ToArray();
		s.weiboicon = Add<UISprite>("icon", go); s.nowshare = new[] { Obj("n0", go, false), Obj("n1", go, false), Obj("n2", go, false) };
		s.FenXiang = Add<TweenPosition>("fx", go); s.FenXiang.to = Vector3.one;
		var fx = s.FenXiang.transform;
		go.SetActive(true); Engine.Step();
		Assert.Equal(Color.gray, s.sprites[1].color);
		// Argument 1 selects Tencent. The first send binds it within two frames while the panel
		// stays at zero. The second send, now bound, slides FenXiang to Vector3.one.
		go.SendMessage("SendSinaWeibo", 1); Engine.Step(2);
		Assert.True(TencentWeibo.instance.IsBinded); Assert.Equal(Vector3.zero, fx.localPosition); Assert.Equal("", s.labels[3].text);
		Assert.Equal((Color.white, Color.gray), (s.sprites[1].color, s.sprites[0].color));
		go.SendMessage("SendSinaWeibo", 1);
		Assert.Equal(("腾讯微博", "tencentweibo", Vector3.one), (s.labels[0].text, s.weiboicon.spriteName, fx.localPosition));
		// Share shows the in-progress text with nowshare[0]; two frames later come the success
		// text and nowshare[1].
		go.SendMessage("Share");
		Assert.Equal("正在分享", s.labels[3].text); Assert.True(s.nowshare[0].activeSelf);
		Engine.Step(2);
		Assert.Equal("分享成功！！！", s.labels[3].text); Assert.True(s.nowshare[1].activeSelf); Assert.False(s.nowshare[2].activeSelf);
		go.SendMessage("ToHide");
		Assert.False(s.nowshare[0].activeSelf || s.nowshare[1].activeSelf); Assert.Equal(Vector3.zero, fx.localPosition);
		s.onShareCallBack(new UniShare.ResponseResult { returnType = UniShare.ReturnType.REQUEST_FAILED }); // SDK 回报失败
		Assert.Equal("分享失败！！！", s.labels[3].text);
		// CloseShare and ChangeLog each move the panel back to zero; Tencent stays bound
		// afterwards.
		go.SendMessage("SendSinaWeibo", 1); go.SendMessage("CloseShare"); Assert.Equal(Vector3.zero, fx.localPosition);
		go.SendMessage("SendSinaWeibo", 1); go.SendMessage("ChangeLog");
		Assert.Equal(Vector3.zero, fx.localPosition); Assert.True(TencentWeibo.instance.IsBinded);
	}

	[Fact]
	public void HelpShowsEachTypeAndKeepsIt()
	{
		LoadGame();
		// Registers the background textures the help panel picks by type.
		var bg = new[] { "BigPic/car", "BigPic/hecheng", "BigPic/mall", "WorldMap/world" }.ToDictionary(n => n, StoryTests.Tex);
		var go = Obj("help", null, false);
		var h = go.AddComponent<helppanel>();
		h.helpText = Label("t", go); h.helptitle = Label("n", go); h.backgroud = Add<UITexture>("b", go);
		// Expected background for types 1 to 6: types 1 and 4 share car, and types 2 and 3 share
		// hecheng.
		var want = new[] { "car", "hecheng", "hecheng", "car", "mall", "world" };
		for (int t = 1; t <= 6; t++)
		{
			// The type is set before each activation; closing hides the panel but keeps Helptype.
			helppanel.Helptype = t; go.SetActive(true);
			Assert.Equal((helpList.helpDic[t].title, helpList.helpDic[t].content), (h.helptitle.text, h.helpText.text));
			Assert.EndsWith(want[t - 1], h.backgroud.mainTexture.name);
			go.SendMessage("close_click");
			Assert.False(go.activeSelf); Assert.Equal(t, helppanel.Helptype);
		}
		Assert.Equal("宝箱", helpList.helpDic[1].title);
	}

	[Fact]
	public void BundlesAreKeptFoundByPictureAndReleasedOnce()
	{
		var f = Path.Combine(save, "b.unity3d"); File.WriteAllText(f, "x");
		string url = "file://" + f, bad = "file://" + save + "/none";
		var h = Add<Rec>("h");
		h.StartCoroutine(AssetBundleManager.downloadAssetBundle(url, 2));
		h.StartCoroutine(AssetBundleManager.downloadAssetBundle(bad, 2));
		Engine.Step(3);
		// The cache is keyed by URL and version: version 1 misses, and the failed URL is absent
		// and logged as a warning.
		Assert.NotNull(AssetBundleManager.getAssetBundle(url, 2)); Assert.Null(AssetBundleManager.getAssetBundle(url, 1));
		Assert.Null(AssetBundleManager.getAssetBundle(bad, 2)); Assert.Contains(Engine.Logs, l => l.StartsWith("Warning: ") && l.Contains(bad));
		// This reference list maps picture bg to the URL at version 2; GetABbyPicName reads it and
		// returns null for unknown names.
		using (var w = File.CreateText(Path.Combine(save, "assetbundleref10001.txt")))
			new XmlSerializer(typeof(List<AssetBundleRef_bravadex>)).Serialize(w, new List<AssetBundleRef_bravadex> { new AssetBundleRef_bravadex(url, 2, "bg") });
		Assert.Equal(url, AssetBundleManager.GetABbyPicName("bg").url); Assert.Null(AssetBundleManager.GetABbyPicName("x"));
		var pic = Obj("pic", null, false);
		pic.AddComponent<AssetDestry>().texname = "bg";
		// Enabling then disabling AssetDestry for bg releases the bundle. After a fresh download
		// the same toggle leaves it loaded, so the release happens once.
		pic.SetActive(true); pic.SetActive(false);
		Assert.Null(AssetBundleManager.getAssetBundle(url, 2));
		h.StartCoroutine(AssetBundleManager.downloadAssetBundle(url, 2)); Engine.Step(3);
		pic.SetActive(true); pic.SetActive(false);
		Assert.NotNull(AssetBundleManager.getAssetBundle(url, 2));
		AssetBundleManager.Unload(url, 2, true); Assert.Null(AssetBundleManager.getAssetBundle(url, 2));
	}

	[Fact]
	public void SmallScreensShowWhatTheirCodeSays()
	{
		// 1920×1280 is twice 960×640, so ObjectScale doubles x and y (1, 2 → 2, 4); finally
		// restores 960×640 for the checks after it.
		Screen.width = 1920; Screen.height = 1280;
		try { var o = Obj("o"); o.transform.localScale = new Vector3(1, 2, 1); o.AddComponent<ObjectScale>(); Assert.Equal(new Vector3(2, 4, 1), o.transform.localScale); }
		finally { Screen.width = 960; Screen.height = 640; }
		var world = StoryTests.Tex("WorldMap/world");
		var b = Obj("b", null, false); var bf = b.AddComponent<Berfochat>(); bf.te = Add<UITexture>("te", b); b.SetActive(true);
		Assert.Same(world, bf.te.mainTexture); Assert.Equal(new Vector3(960, 640, 1), bf.te.transform.localScale);
		LoactionPic Pic()
		{
			var g = Obj("lp"); g.AddComponent<UITexture>(); g.AddComponent<UISprite>();
			var lp = g.AddComponent<LoactionPic>();
			lp.pics = new[] { new Texture2D(1, 1), new Texture2D(1, 1) }; lp.spAtla = new[] { Add<UIAtlas>("a0"), Add<UIAtlas>("a1") };
			return lp;
		}
		// cn is made under the default language and en after switching to English; they take index
		// 0 and 1 respectively of their pictures and atlases.
		var cn = Pic(); Engine.Step(); Localization.language = "English"; var en = Pic(); Engine.Step();
		Assert.Equal((cn.pics[0], cn.spAtla[0]), (cn.GetComponent<UITexture>().mainTexture, cn.GetComponent<UISprite>().atlas));
		Assert.Equal((en.pics[1], en.spAtla[1]), (en.GetComponent<UITexture>().mainTexture, en.GetComponent<UISprite>().atlas));
		var night = Add<MeshRenderer>("n"); var day = Add<MeshRenderer>("d");
		night.materials = new[] { new Material((Shader)null) }; day.materials = new[] { new Material((Shader)null) };
		// m1 recolours ALL with the night setting and m2 recolours Road with its default setting;
		// one frame applies both.
		var m1 = Add<MainColor>("m1"); m1.ALL = new[] { night }; m1.Road = new MeshRenderer[0]; m1.selectDay = MainColor.Days.night;
		var m2 = Add<MainColor>("m2"); m2.ALL = new MeshRenderer[0]; m2.Road = new[] { day };
		Engine.Step();
		Assert.Equal((new Color(0.11718f, 0.15625f, 0.19531f, 1), new Color(0.273f, 0.3125f, 0.3515f, 1)), (night.material.color, day.material.color));
	}

	[Fact]
	public void SmallButtonsDoWhatTheirCodeSays()
	{
		var top = Obj("list"); var rec = top.AddComponent<Rec>();
		// The row sits three levels below list, so Reward_Click must travel up to the Rec on top.
		var row = Obj("row", Obj("grid", Obj("panel", top)));
		var rc = row.AddComponent<DipanRewardsContents>(); rc.labels = Enumerable.Range(0, 4).Select(i => Label("l" + i, row)).ToArray();
		// The argument splits on "_" into title, type, amount and reward id 7; the amount gets a
		// money prefix.
		row.SendMessage("ShowReward", "宝箱_钞票_500_7");
		Assert.Equal(("宝箱", "钞票", "金钱：500"), (rc.labels[0].text, rc.labels[1].text, rc.labels[2].text));
		row.SendMessage("Reward_Click"); Assert.Equal(7, DipanRewardsContents.rewardID); Assert.Equal(new[] { "Reward" }, rec.got);
		var info = Add<DipanInfo>("info"); info.main = Obj("main"); info.SendMessage("close"); Assert.False(info.main.activeSelf);
		var chong = Obj("ChongZhi", null, false); chong.AddComponent<ChongZhi>().Loading = Obj("l", chong); chong.SetActive(true);
		var w = Add<wangluo>("w"); w.my = Obj("dlg"); w.ALL = chong;
		// Opening the phone's network settings shows up as this Android call in Engine.Logs.
		bool Settings() => Engine.Logs.Any(l => l.Contains("currentActivity.startActivity(android.content.Intent(java.lang.String(android.settings.SETTINGS)))"));
		w.SendMessage("Cancel"); Assert.False(w.my.activeSelf || Settings());
		w.my.SetActive(true); w.SendMessage("sure"); Assert.False(w.my.activeSelf); Assert.True(Settings());//打开手机的网络设置
		var z = Add<zhifubao>("z"); z.Targ = z.transform;
		Click(z.gameObject); z.SendMessage("ZhifuResult", "9000"); z.SendMessage("OnGUI");
		// The payment result is kept in the private field str, which is read by reflection.
		Assert.Equal("9000", typeof(zhifubao).GetField("str", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(z)); // OnGUI 显示的文字
		Assert.Empty(Engine.Exceptions);
		// GetRandom(1, 6) stays within 1 to 5 over 50 draws; when min is not below max it returns
		// min: (3, 3) → 3 and (4, 2) → 4.
		Assert.All(Enumerable.Range(0, 50).Select(_ => MyRandom.GetRandom(1, 6)), v => Assert.InRange(v, 1, 5));
		Assert.Equal((3, 4), (MyRandom.GetRandom(3, 3), MyRandom.GetRandom(4, 2)));
	}

	[Fact]
	public void RepliesAndSetupFillTheRecords()
	{
		LoadGame();
		Assert.Equal(("手雷", 20, 2), (SkillList.SkillsDic[2].name, SlotList.SList[2].unlockCost, ClassLv.classlv[1].classLv));
		// The first SetJinDu(9) leaves xszd[9] at 0 in memory; only after a second call does the
		// saved dictionary hold 1.
		Assert.Equal(0, JuQingList.xszd[1]); JuQingList.SetJinDu(9); Assert.Equal(0, JuQingList.xszd[9]);
		JuQingList.SetJinDu(9); Assert.Equal(1, ES2.LoadDictionary<int, int>("BaseData?tag=xszd")[9]);
		// Preset so the assertion can show that the version reply leaves dataURL unchanged.
		UpdateVersionPanel.dataURL = "old";
		// Single quotes become double quotes before Deal. msg 5 fills version data, 103 the arena
		// list, 102 user, guide, achievements, slots and skills, and 24 the store.
		foreach (var line in new[] {
			"{'msg':5,'system':1,'dataVersion':3,'gameVersion':2,'modeVerions':4,'gameURL':'g','dataIsLast':0,'gameIsLast':1,'modeIsLast':1}",
			"{'msg':103,'lastTime':60,'arena':[{'userId':5,'userName':'甲','userLv':3,'rank':1}]}",
			"{'msg':102,'user':{'userId':5,'userName':'甲','userLv':3},'guide':[{'guideId':0,'isSuccess':1}],'achieve':[{'achieveId':101,'isSuccess':1}],"
				+ "'slots':[{'slotId':2,'skillId':3,'count':4,'isUnlock':1}],'skills':[{'skillId':3,'count':4,'skillSlot':2}]}",
			"{'msg':24,'store':[{'id':90,'iteamid':'1002','typeId':3,'count':1,'gold':10,'title':'手枪','desc':'d'}]}" })
			SocketReceive.Deal(line.Replace('\'', '"'));
		Assert.Equal((3, "old", "g", 0), (UpdateVersionPanel._dataVersion, UpdateVersionPanel.dataURL, UpdateVersionPanel.gameURL, UpdateVersionPanel._dataIsLast));
		var a = Assert.Single(Arena.arenaList); Assert.Equal(("甲", 1, 0), (a.userName, a.rank, a.challengeTime));
		Assert.Equal((1, 1), (ES2.LoadDictionary<int, int>("BaseData?tag=xszd")[0], TagetList.TList[101].isSuccess));
		Assert.Equal((4, 1, 2), (SlotStatue.SList[2].count, SlotStatue.SList.Count, UserHadSkill.UList[3].skillSlot));
		Assert.Equal(("手枪", 3), (StoreList.Dic[90].title, StoreList.Dic[90].type));
	}
}
