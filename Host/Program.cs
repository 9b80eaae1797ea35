// Does Unity's part for the game's first scene: makes its objects, wires their fields as the scene does, starts the
// server stand-in when PlayerPrefs names no serverHost, runs frames, plays the player's part up to the main menu and
// prints the log, the screens shown and the labels as they change. Usage: dotnet run --project Host [saveFolder]
using System;
using System.Collections.Generic;
using System.IO;
using GameServer;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Text last printed for each label created through Label; Show compares against it to print
	/// only changes.
	/// </summary>
	static readonly Dictionary<UILabel, string> labels = new Dictionary<UILabel, string>();
	/// <summary>
	/// Last printed visibility of each panel created through Panel; starts false, so the first time
	/// a panel opens it prints "shown".
	/// </summary>
	static readonly Dictionary<GameObject, bool> screens = new Dictionary<GameObject, bool>();

	static void Main(string[] args)
	{
		// The save folder is the first argument, or "save" under the working directory, made
		// absolute.
		Application.persistentDataPath = Path.GetFullPath(args.Length > 0 ? args[0] : "save");
		bool saved = File.Exists(Path.Combine(Application.persistentDataPath, "BaseData"));
		Console.WriteLine("save folder " + Application.persistentDataPath + (saved ? " (has a save)" : " (empty)"));
		Server server = null;
		// Starts a local Server only when no serverHost is stored; Start(0) leaves the port choice
		// to the server, and the port it ends on is stored for MySocket to read.
		if (PlayerPrefs.GetString("serverHost") == "")
		{
			server = Server.Start(0);
			PlayerPrefs.SetString("serverHost", "127.0.0.1");
			PlayerPrefs.SetInt("serverPort", server.Port);
			Console.WriteLine("server stand-in on 127.0.0.1:" + server.Port);
		}
		Engine.Echo = true;
		try { Play(); }
		finally
		{
			// The client connection is closed before the server stops.
			MySocket.DicConnect();
			// 下次启动再起新的服务器
			if (server != null) { server.Stop(); PlayerPrefs.DeleteKey("serverHost"); PlayerPrefs.DeleteKey("serverPort"); }
		}
	}

	static void Play()
	{
		// GameAct: start_logic and its AudioSource
		var act = Obj("GameAct", null, false);
		act.AddComponent<AudioSource>();
		var logic = act.AddComponent<start_logic>();
		// the popup, the wait spinner and the tip, which register themselves on Awake
		var pop = Obj("Popup", null, false);
		// Each of these objects is created inactive and its fields are set before SetActive(true),
		// so the component's Awake already sees window, text_, quan or tipgo.
		var pp = pop.AddComponent<PopupPanel>();
		pp.window = Panel("PopupWindow", pop);
		pp.text_ = Label("Text", pp.window); pp.sureButton = Obj("Sure", pp.window); pp.cancelButton = Obj("Cancel", pp.window);
		pop.SetActive(true);
		var spin = Obj("Spinner", null, false);
		spin.AddComponent<ShuJuQingQiu>().quan = Obj("Quan", spin);
		spin.SetActive(true);
		var glob = Obj("Global", null, false);
		glob.AddComponent<GlobalStatic>().tipgo = Obj("Tip", glob, false);
		glob.SetActive(true);
		// the login panels under the panel switcher
		var zhuce = Obj("Zhuce");
		var anchor = Obj("Anchor", zhuce, false);
		var dipan = anchor.AddComponent<DiPanControl>();
		var upd = Panel("UpdateVersionPanel", anchor);
		var uvp = upd.AddComponent<UpdateVersionPanel>();
		uvp.lblSlider = Label("Percent", upd);
		uvp.spSlider = Obj("Slider", upd).AddComponent<UISlider>();
		uvp.tex = Label("Tex", upd); uvp.mess = Label("Mess", upd);
		uvp.loadings = Obj("Loadings", upd); uvp.buttons = Obj("Buttons", upd, false);
		uvp.setup = (TextAsset)Resources.Load("setup");
		uvp.gameact = act.transform;
		var login = Panel("Panel_DengLu", anchor);
		var btm = login.AddComponent<ButtonTOMain>();
		btm.zoneUI = Label("Zone", login);
		btm.button_ = Obj("Enter", login);
		btm.button_.AddComponent<BoxCollider>();
		btm.GameAct = act.transform;
		var create = Panel("Panel_chuangjianjuese", anchor);
		var role = create.AddComponent<CreateRole>();
		role.Renwu = Obj("Renwu", create).AddComponent<UITexture>();
		role.nameText = Label("Name", create);
		role.chuanJian = create; role.fengQu = login; role.GameAct = act.transform;
		var reg = Panel("Panel_zhuce", anchor);
		var zc = reg.AddComponent<ZhuCeZhanHao>();
		zc.Label_ = new UILabel[6];
		for (int i = 0; i < 6; i++) zc.Label_[i] = Label("Label" + i, reg);
		zc.ZhuChe = Obj("ZhuChe", reg);
		zc.ZhuChe.AddComponent<BoxCollider>();
		// The order of this array is the order of panels handed to DiPanControl: update, login,
		// create role, register.
		dipan.panels = new[] { upd, login, create, reg };
		// the main menu and its HUD
		var main = Panel("main", null);
		var menu = main.AddComponent<MainMenu>();
		menu.main = main; menu.Zhuce = zhuce; menu.Anchor = anchor;
		var hud = main.AddComponent<MainMessage>();
		hud.username = Label("UserName", main); hud.level = Label("Level", main); hud.money = Label("Money", main);
		hud.gold = Label("Gold", main); hud.expnum = Label("Exp", main); hud.tiligeshu = Label("Power", main);
		hud.daojishi = Label("Countdown", main);
		logic.updateVersion = uvp; logic.Zhuce = zhuce; logic.main = main;
		// GameAct is activated last, after every field of start_logic, the update panel and the
		// login panels is set.
		anchor.SetActive(true); upd.SetActive(true); act.SetActive(true);

		// Up to 10 seconds, that is 500 frames of 0.02 s, for the version check to finish and the
		// login panel to open.
		if (!Run(() => login.activeInHierarchy, 10)) { Console.WriteLine("the login panel did not open"); return; }
		Console.WriteLine("setup processed: " + ConfigOfGunBase.GunBase.Count + " guns, " + JunXian.junxian.Count + " ranks, "
			+ GameInfo.DicGameInfo.Count + " stages, " + BuildList.BList.Count + " building levels; login panel shown");
		Console.WriteLine("save: " + HadBuildList.HList.Count + " buildings, " + SlotStatue.SList.Count + " skill slots, name '" + UserBo.ub.userName + "'");
		// Waits for whichever comes first: the create-role panel, the main menu or a popup.
		Run(() => create.activeInHierarchy || main.activeSelf || pp.window.activeSelf, 15);
		// At most two attempts. The first types the saved user name if there is one; the second,
		// or a first with no saved name, asks for a random name. Each attempt presses create.
		for (int tries = 0; create.activeInHierarchy && tries < 2; tries++)
		{
			// the player types the saved name, or asks for a random one, then presses create
			if (tries == 0 && UserBo.ub.userName != "") role.nameText.text = UserBo.ub.userName;
			else create.SendMessage("btn_random_Click");
			create.SendMessage("Chuangjian");
			Run(() => main.activeSelf || pp.window.activeSelf, 15);
			// A popup with no main menu behind it is dismissed through its Sure_Click before the
			// next attempt.
			if (pp.window.activeSelf && !main.activeSelf) pop.SendMessage("Sure_Click");
		}
		// The condition is never true, so this runs a full second (50 frames) to let late screen
		// and label changes print.
		Run(() => false, 1);
		Console.WriteLine(main.activeSelf ? "main menu shown for " + UserBo.ub.userName : "stopped before the main menu");
	}

	/// <summary>
	/// Steps the engine in 0.02 s frames until done() holds or seconds run out; 10 seconds gives
	/// 500 frames. done() is checked again at the end, so a condition met on the last frame still
	/// returns true.
	/// </summary>
	static bool Run(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds / 0.02f && !done(); i++)
		{
			Engine.Step();
			Show();
		}
		return done();
	}

	// prints each screen shown or hidden and each label whose text changed
	static void Show()
	{
		// The keys are copied first because the loop writes new values into the dictionary, and a
		// Dictionary cannot be changed while it is enumerated. The assignment inside the condition
		// stores the new state as it prints.
		foreach (var g in new List<GameObject>(screens.Keys))
			if (screens[g] != g.activeInHierarchy) Console.WriteLine("[screen] " + g.name + ((screens[g] = g.activeInHierarchy) ? " shown" : " hidden"));
		foreach (var l in new List<UILabel>(labels.Keys))
			if (labels[l] != l.text) Console.WriteLine("[label] " + l.transform.parent.name + "/" + l.name + ": " + (labels[l] = l.text));
	}

	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		// The parent is set before SetActive, so an inactive parent already keeps the child out of
		// the hierarchy when it activates.
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static GameObject Panel(string name, GameObject parent)
	{
		var go = Obj(name, parent, false);
		screens[go] = false;
		return go;
	}

	static UILabel Label(string name, GameObject parent)
	{
		// Labels print as parent/name, so every label here is created with a parent.
		var l = Obj(name, parent).AddComponent<UILabel>();
		labels[l] = "";
		return l;
	}
}
