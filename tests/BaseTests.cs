using System.Linq;
using UnityEngine;
using Xunit;

public class BaseTests : GameTest
{
	CreatBuilding cb; BuildTheMap btm; UILabel pop; GameObject panels;

	// 地图场景：提示框、面板、格子地图、建筑预设，最后启用 CreatBuilding
	void Scene()
	{
		// Only loads when no save is in memory, so data a test put in with LoadGame and Seed
		// before Scene is kept.
		if (EsaySaveData.Instance == null) LoadGame();
		Add<AudioSource>("Audio");
		var cam = Add<Camera>("Camera"); cam.gameObject.tag = "MainCamera"; cam.orthographic = true; cam.orthographicSize = 320; cam.transform.position = new Vector3(480, 320, 0);
		var p = Obj("PopupPanel", null, false); var pp = p.AddComponent<PopupPanel>();
		pp.window = Obj("w", p); pop = pp.text_ = Label("t", pp.window); pp.sureButton = Obj("s", p); pp.cancelButton = Obj("c", p); p.SetActive(true);
		panels = Obj("Panels", null, false);
		panels.AddComponent<ContentManager>().arr = new[] { "Store", "UserGuns", "LevelSelect", "HUODONG", "Options", "PVP" }
			.Select(k => { var s = Add<SingleContent>(k, panels); s.key = k; return s; }).ToArray();
		panels.SetActive(true);
		var m = Obj("Map", null, false); btm = m.AddComponent<BuildTheMap>();
		var ge = Obj("ge", null, false); ge.AddComponent<GGMes>().pic = ge.AddComponent<UITexture>(); btm.ge = ge; m.SetActive(true);
		var go = Obj("CB", null, false); cb = go.AddComponent<CreatBuilding>();
		// Each GameObject field whose name does not end in "Obj" gets a fresh object. Only the
		// "...Button" ones start active.
		foreach (var f in typeof(CreatBuilding).GetFields())
			if (f.FieldType == typeof(GameObject) && !f.Name.EndsWith("Obj")) f.SetValue(cb, Obj(f.Name, null, f.Name.EndsWith("Button")));
			else if (f.FieldType == typeof(AudioSource)) f.SetValue(cb, Add<AudioSource>(f.Name));
		// The back button needs a parent, because a later test checks that parent's active state.
		cb.backButton.transform.parent = Obj("backP").transform; cb.backButton.AddComponent<BoxCollider>().enabled = false;
		Label("Mes", cb.HadUpShow);
		cb.xszd.AddComponent<XSZD>().step2 = new GameObject[3];
		// The guide's steps are children named "1" to "5", which are found by name.
		for (int i = 1; i < 6; i++) Obj(i + "", cb.xszd);
		cb.YinDiScript = Add<YinDi_heCheng>("yd"); cb.UpGunScript = Add<UpmyGun>("ug");
		cb.buildP = Obj("buildP").transform; cb.btm = btm;
		cb.buildings = new[] { 8001, 8002, 8003, 8004, 9001, 9002 }.Select(Prefab).ToArray();
		go.SetActive(true);
	}

	GameObject Prefab(int id)
	{
		var b = Obj(id + "", null, false); b.AddComponent<BoxCollider>(); b.AddComponent<UIDragObject>();
		var c = b.AddComponent<ColliderPut>();
		foreach (var f in typeof(ColliderPut).GetFields())
			if (f.FieldType == typeof(GameObject)) f.SetValue(c, Obj(f.Name, b, false));
			else if (f.FieldType == typeof(AudioSource)) f.SetValue(c, Add<AudioSource>(f.Name, b));
		c.image = Add<UITexture>("image", b).gameObject.AddComponent<TweenColor>();
		c.BuildingImage = Enumerable.Range(1, 5).Select(i => Obj("lv" + i, b)).ToArray();
		c.pics = new[] { 0, 1 }.Select(i => { var t = Add<UITexture>("pic" + i, b); t.gameObject.AddComponent<TweenAlpha>(); return t; }).ToArray();
		c.TimeTxt = Label("TimeTxt", c.timeObj); c.timeScal = Add<UISprite>("timeScal", c.timeObj);
		c.buildingIcons = Enumerable.Range(1, 4).Select(i => new Texture2D(i, i)).ToArray();
		c.CB = cb; c.btm = btm;
		// 建筑表里没有车，9002 的预设当车用，以试车位
		c.buildType = id < 9000 ? ColliderPut.Type_.主建筑 : id == 9002 ? ColliderPut.Type_.车 : ColliderPut.Type_.修饰建筑;
		c.占格数 = id < 9000 ? new Vector2(3, 3) : new Vector2(1, 1);
		return b;
	}

	/// <summary>
	/// The `g &amp;&amp;` test skips destroyed clones, which can still sit under buildP until they
	/// are removed.
	/// </summary>
	GameObject B(int id) => cb.buildP.Cast<Transform>().Select(t => t.gameObject).LastOrDefault(g => g && g.name == id + "(Clone)");
	int N(int id) => cb.buildP.Cast<Transform>().Count(t => t.gameObject && t.name == id + "(Clone)");
	static ColliderPut P(GameObject g) => g.GetComponent<ColliderPut>();
	/// <summary>
	/// Gives -1 when the shown texture is none of the icons.
	/// </summary>
	static int Icon(ColliderPut c) => System.Array.IndexOf(c.buildingIcons, c.image.GetComponent<UITexture>().mainTexture);
	Vector3 At(int x, int y) => btm.MapVec[x, y].transform.localPosition;
	void Act(string s) => cb.SendMessage("ButtonAction", s);
	static void Sure() => PopupPanel.popup.SendMessage("Sure_Click");
	/// <summary>
	/// Substring(7) strips the 7-character "button_" prefix, so "button_up" lists as "up".
	/// </summary>
	string Shown() => string.Join(",", typeof(CreatBuilding).GetFields().Where(f => f.Name.StartsWith("button_") && ((GameObject)f.GetValue(cb)).activeSelf).Select(f => f.Name.Substring(7)));
	/// <summary>
	/// Gives "" when no panel is open.
	/// </summary>
	string Open() => string.Join(",", panels.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
	static void Seed(int id, int x, int y, int lv = 1, int time = 0) => EsaySaveData.Instance.AddBuild(new HadBuildList { buildId = id, buildLv = lv, longitude = x, latitude = y, updateTime = time });

	// 按下、拖到格子 (x,y)、松开，如 NGUI 所发
	void Drag(GameObject g, int x, int y)
	{
		Input.mousePosition = g.transform.position; g.SendMessage("OnPress", true);
		Input.mousePosition = btm.MapVec[x, y].transform.position; g.SendMessage("OnDrag"); g.SendMessage("OnPress", false);
	}

	// 新进程：静态值回到初始，存档目录不变
	void Restart() { var t = new BaseTests(); System.IO.Directory.Delete(t.save); Application.persistentDataPath = save; }

	[Fact]
	public void SavedBuildingsStandOnTheirCellsAndTheGuideShowsWhenDue()
	{
		Scene();
		// These are the counts of the default save, before anything is seeded.
		Assert.Equal((1, 1, 1, 0), (CreatBuilding.dbyCount, CreatBuilding.haremCount, CreatBuilding.ckCount, CreatBuilding.bgcCount));
		Assert.Equal(At(9, 6), B(8001).transform.localPosition);
		Assert.Equal(At(4, 10), B(8002).transform.localPosition);
		Assert.True(btm.MapVec[11, 8].hadbuild && btm.MapVec[10, 14].hadbuild && !btm.MapVec[4, 6].hadbuild);
		Assert.False(cb.xszd.activeSelf);
		JuQingList.SetJinDu(0);
		Restart(); Scene();
		Assert.True(cb.xszd.activeSelf && cb.xszd.transform.FindChild("1").gameObject.activeSelf);
		Engine.Run(2.1f);
		Assert.False(cb.HadUpShow.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void BuildPlacesANewBuildingDragsItCellByCellAndRunsItsTimer()
	{
		Scene();
		cb.SendMessage("OpenCreatPanel");
		Assert.True(cb.CreatPanel.activeSelf);
		// The key is the building id followed by its level, so "80041" is 8004 at level 1.
		cb.SendMessage("SetBuildPoint", "80041");
		var a = B(8004); var c = P(a);
		Assert.False(cb.CreatPanel.activeSelf);
		Assert.Equal((At(4, 6), Color.green), (a.transform.localPosition, c.pics[1].color));
		Drag(a, 8, 6);
		Assert.Equal((At(8, 6), Color.red, false), (a.transform.localPosition, c.pics[1].color, c.suerObj.activeSelf));
		Drag(a, 4, 14);
		Assert.Equal((At(4, 14), Color.green, true), (a.transform.localPosition, c.pics[1].color, c.suerObj.activeSelf));
		c.SendMessage("SuerBuild", 1);
		var h = HadBuildList.HList.Last();
		// It gets id 4 after the three buildings of the default save, with 6 s to build.
		Assert.Equal((4, 8004, 4, 14, 6), (h.id, h.buildId, h.longitude, h.latitude, h.updateTime));
		Assert.Equal(("00:00:06", 0), (c.TimeTxt.text, Icon(c)));
		Engine.Run(2.5f);
		// After 2.5 s two whole seconds have counted. That leaves 6 − 2 = 4 s, and 2/6 = 1/3 is
		// the bar's scale.
		Assert.Equal(("00:00:04", 1), (c.TimeTxt.text, Icon(c)));
		Assert.Equal(1 / 3f, c.timeScal.transform.localScale.x, 3);
		Engine.Run(2f);
		Assert.Equal(2, Icon(c));
		Engine.Run(2f);
		Assert.Equal((3, true, false, 0), (Icon(c), c.hadbuild, c.timeObj.activeSelf, h.updateTime));
		// A 3×3 footprint placed at (4,14) covers cells 4..6 by 14..16, so (6,16) is its far
		// corner.
		Assert.True(btm.MapVec[6, 16].hadbuild);
	}

	[Fact]
	public void AFootprintFitsOnlyInsideTheGridOnFreeCellsOfItsKinds()
	{
		Scene();
		cb.SendMessage("SetBuildPoint", "80021");
		var a = B(8002);
		foreach (var (x, y, ok) in new[] { (1, 4, false), (17, 4, false), (10, 15, false), (4, 14, true) })
		{ Drag(a, x, y); Assert.Equal(ok ? Color.green : Color.red, P(a).pics[0].color); }
		// SuerBuild 0 cancels. The clone is gone after one step, and the list and the cell stay as
		// they were.
		a.SendMessage("SuerBuild", 0);
		Engine.Step();
		Assert.Equal((1, 3, false), (N(8002), HadBuildList.HList.Count, btm.MapVec[4, 14].hadbuild));
		cb.SendMessage("SetBuildPoint", "90011"); var d = B(9001);
		cb.SendMessage("SetBuildPoint", "90021"); var car = B(9002);
		Assert.Equal(Color.red, P(car).pics[0].color); // 车不能停在出生格 (4,6)
		foreach (var (g, x, ok) in new[] { (d, 1, true), (d, 9, false), (d, 15, false), (car, 15, true), (car, 4, false) })
		{ Drag(g, x, 5); Assert.Equal(ok ? Color.green : Color.red, P(g).pics[0].color); }
	}

	[Fact]
	public void ABuiltOneIsSelectedMovedWhereItFitsOrPutBack()
	{
		Scene();
		var g = B(8002); var c = P(g);
		Click(g);
		Assert.Equal("dec,squad", Shown());
		Click(g);
		// Picking the building up frees its cells, so (4,10) is empty while it moves.
		Assert.True(c.directionObj.activeSelf && !btm.MapVec[4, 10].hadbuild);
		Drag(g, 9, 7); Click(g);
		// 8001 at (9,6) covers 9..11 by 6..8, so (9,7) overlaps it. The click leaves the building
		// in move mode (step 2).
		Assert.Equal((2, true), (c.clickStep, c.directionObj.activeSelf));
		Drag(g, 4, 14); Click(g);
		Assert.Equal((0, false, true), (c.clickStep, c.directionObj.activeSelf, btm.MapVec[6, 16].hadbuild));
		Click(g); Click(g); Drag(g, 9, 7);
		// Cancelling puts the building back at its last confirmed cell (4,14), not at (9,7), where
		// it was dropped.
		cb.CancelSS();
		Assert.Equal((At(4, 14), true, ""), (g.transform.localPosition, btm.MapVec[4, 14].hadbuild, Shown()));
	}

	[Fact]
	public void EachKindShowsItsButtons()
	{
		// The second 8002 has 61 s of building left. It is the last child of buildPoint, and a
		// building still under way shows only dec and speed.
		LoadGame(); Seed(8004, 4, 14); Seed(9001, 1, 4); Seed(8002, 4, 6, 1, 61);
		Scene();
		foreach (var (id, s) in new[] { (8001, "up,dec"), (8003, "up,dec,sweep"), (8004, "up,dec,forge"), (9001, "dec,sell") })
		{ Click(B(id)); Assert.Equal(s, Shown()); }
		Assert.Same(B(8004), cb.UpGunScript.ParentBuilding);
		Click(cb.buildP.Cast<Transform>().Last().gameObject);
		Assert.Equal("dec,speed", Shown());
	}

	[Fact]
	public void UpgradesTakeTheNextRowsCostAndTheCampReloadsTheMap()
	{
		Scene();
		var g = B(8001);
		Click(g); Act("up");
		Assert.Equal((true, 1000), (cb.UpPanel.activeSelf, ColliderPut.needGold));
		Act("biginUp");
		// The default save holds 2000, so 2000 − 1000 = 1000, in memory and in the file alike.
		Assert.Equal((1000, 1000), (UserBo.ub.userMoney, ES2.Load<int>("BaseData?tag=userMoney")));
		Click(g);
		Assert.Equal("dec,speed", Shown());
		Engine.Run(4.5f);
		// The finished camp upgrade goes through the Loading scene back to "map", so the scene is
		// built again.
		Assert.Equal((2, "Loading", "map"), (CreatBuilding.buildLv, Application.loadedLevelName, Loading.SceneName));
		Scene();
		Assert.True(P(B(8001)).BuildingImage[1].activeSelf);
		Engine.Run(2.1f);
		Assert.Equal("大本营升级成功！", cb.HadUpShow.GetComponentInChildren<UILabel>().text);
		var k = P(B(8003));
		Click(k.gameObject); Act("up"); Act("biginUp");
		// The garage takes the remaining 1000.
		Assert.Equal(0, UserBo.ub.userMoney);
		Engine.Run(4.5f);
		Assert.Equal(("车库升级成功！", 2, "80032"), (cb.HadUpShow.GetComponentInChildren<UILabel>().text, HadBuildList.HList.First(h => h.buildId == 8003).buildLv, k.key));
		Assert.True(k.BuildingImage[1].activeSelf);
	}

	[Fact]
	public void UpgradesAreRefusedAboveTheCampsLevelAndForTheArsenalPastLevel2()
	{
		LoadGame(); Seed(8004, 4, 14, 2);
		Scene();
		Click(B(8002)); Act("up");
		Assert.Equal("要想继续提升该建筑物等级请先升级大本营。", pop.text);
		Click(B(8004)); Act("up");
		Assert.Equal("当前版本尚未开放3级军械库。", pop.text);
		Assert.Equal((false, 2000), (cb.UpPanel.activeSelf, UserBo.ub.userMoney));
	}

	[Fact]
	public void SpeedUpCostsAGoldPer30sLeftAndSellingPaysThePromptedPrice()
	{
		LoadGame(); Seed(8004, 4, 14, 1, 61); Seed(9001, 1, 4);
		JuQingList.xszd[2] = 1; UserBo.ub.userVRmb = 2;
		Scene();
		var g = B(8004);
		Click(g); Act("speed");
		Assert.Equal("金砖不足，无法加速", pop.text);
		UserBo.ub.userVRmb = 50;
		Click(g); Act("speed");
		// 61 s left rounds up to three 30-second blocks, so 3 gold.
		Assert.Equal("是否要花费3金砖加速建造？", pop.text);
		Sure(); Engine.Run(1.1f);
		// 50 − 3 = 47. HList[3] is the seeded 8004, coming after the three default entries.
		Assert.Equal((47, 47, true, 0), (UserBo.ub.userVRmb, ES2.Load<int>("BaseData?tag=userVRmb"), P(g).hadbuild, HadBuildList.HList[3].updateTime));
		Click(B(9001)); Act("sell");
		Assert.Equal("是否要以2金砖卖掉此建筑？", pop.text);
		Sure(); Engine.Step();
		// The sale pays 2, so 47 + 2 = 49. The list goes back from 5 to 4 entries.
		Assert.Equal((49, 49, 0, false, 4), (UserBo.ub.userVRmb, ES2.Load<int>("BaseData?tag=userVRmb"), N(9001), btm.MapVec[1, 4].hadbuild, HadBuildList.HList.Count));
	}

	[Fact]
	public void TheOtherButtonsOpenTheirPanels()
	{
		LoadGame(); Seed(8004, 4, 14, 1, 61);
		Scene();
		Click(B(8001)); Act("dec");
		Assert.Equal((true, "拥有", "80011"), (cb.HDecPanel.activeSelf, BuildDec._type, BuildDec.key));
		Act("closeDec");
		Click(B(8004)); Act("dec");
		Assert.Equal((false, true, 61), (cb.HDecPanel.activeSelf, cb.DecPanel.activeSelf, BuildDec.nowTime));
		Act("closeDec");
		Assert.False(cb.DecPanel.activeSelf); Assert.True(cb.CreatButton.activeSelf && cb.HuoDongButton.activeSelf && cb.backButton.transform.parent.gameObject.activeSelf);
		foreach (var (b, k) in new[] { ("squad", "Store"), ("sweep", "UserGuns"), ("LevelSelect", "LevelSelect"), ("huodong", "HUODONG"), ("opthion", "Options"), ("pvp", "PVP"), ("closeall", "") })
		{ Act(b); Assert.Equal(k, Open()); }
		Act("forge"); Act("shengji"); Act("about");
		Assert.True(cb.HeChengPanel.activeSelf && cb.UpgunPanel.activeSelf && pop.text.StartsWith("游戏名称"));
		Act("moregame");
		Assert.Contains(Engine.Logs, l => l.Contains("more games"));
		Act("backmain");
		Assert.Equal("main", Application.loadedLevelName);
	}

	[Fact]
	public void AFreshProcessShowsTheSameBase()
	{
		Scene();
		cb.SendMessage("SetBuildPoint", "90011"); var d = B(9001);
		Drag(d, 1, 4); d.SendMessage("SuerBuild", 1);
		cb.SendMessage("SetBuildPoint", "90011"); B(9001).SendMessage("SuerBuild", 1);
		Click(B(9001)); Act("sell"); Sure(); Engine.Step();
		var g = B(8002);
		Click(g); Click(g); Drag(g, 4, 14); Click(g);
		Click(B(8001)); Act("up"); Act("biginUp");
		Engine.Run(4.5f);
		Restart(); Scene();
		// Gold is 1000 because the camp upgrade took 1000 of 2000.
		Assert.Equal((At(1, 4), At(4, 14), 2, 52, 1000), (B(9001).transform.localPosition, B(8002).transform.localPosition, CreatBuilding.buildLv, UserBo.ub.userVRmb, UserBo.ub.userMoney));
		Assert.Equal(1, N(9001));
		Assert.True(P(B(8001)).BuildingImage[1].activeSelf && btm.MapVec[1, 4].hadbuild);
		// 21 级基地读档时坐标加偏移，存档时要减回去
		HadBuildList.HList.First(h => h.buildId == 8001).buildLv = 21; EsaySaveData.Instance.SaveMapData();
		Restart(); LoadGame(); string Cells() => string.Join(" ", HadBuildList.HList.Select(h => h.longitude + "," + h.latitude));
		var cells = Cells(); EsaySaveData.Instance.DeletBuild(HadBuildList.HList.Last().id);
		// After one building is deleted and the map saved again, every other building keeps its
		// coordinates.
		Restart(); LoadGame(); Assert.Equal(cells.Substring(0, cells.LastIndexOf(' ')), Cells());
	}
}
