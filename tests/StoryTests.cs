/*
 * Tests the story dialogue panel, the map selection panel and the path dots. Play loads config,
 * turns sound on and sets the player's name and drama id. Panel builds a popup and a
 * ChatStoryPanel, makes a GameAct audio source the shared start_logic._audio2, then sends _myStart
 * so the drama's first line shows. DramaClick advances one line; at the end the drama either loads
 * the attack level with its stage id or hides the panel and returns to the world. Map and
 * LujingDian cover the mission and path views.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryTests : GameTest
{
	PopupPanel popup;

	/// <summary>
	/// The texture is registered under its own path, so the panel's lookup returns this exact
	/// object for Assert.Same.
	/// </summary>
	internal static Texture2D Tex(string path) { var t = new Texture2D(1, 1) { name = path }; Resources.Register(path, t); return t; }

	/// <summary>
	/// Built for both story and map facts; its black cover is expected active when a drama hands
	/// off to a stage.
	/// </summary>
	internal static PopupPanel Popup()
	{
		var go = Obj("Popup", null, false);
		var p = go.AddComponent<PopupPanel>();
		p.window = Obj("w", go); p.black = Obj("k", go); p.text_ = Label("t", go); p.sureButton = Obj("s", go); p.cancelButton = Obj("c", go);
		go.SetActive(true);
		return p;
	}

	static void Play(int drama) { LoadGame(); PlayerPrefs.SetString("Sound", "FlagTrue"); UserBo.ub.name = "阿杰"; UserBo.ub.userDramaId = drama; }

	// 剧情面板，如场景里一样接好，再由按钮发 _myStart
	ChatStoryPanel Panel()
	{
		popup = Popup();
		// During a drama the panel is expected to play audio_[1] on this source and to switch back
		// to audio_[0] when returning to the world.
		start_logic._audio2 = Add<AudioSource>("GameAct");
		var go = Obj("Chat", null, false);
		var p = go.AddComponent<ChatStoryPanel>();
		p.Left_Role = Obj("L", go); p.Right_Role = Obj("R", go); p.Chatback = Obj("B", go); p.Loading = Obj("Load", go);
		p.playername = Label("n", go); p.playertosay = Label("s", go);
		p.Pic_Left = Add<UITexture>("pl", go); p.Pic_Right = Add<UITexture>("pr", go);
		// Once the last line shows, this collider is expected to be disabled.
		p.mainBackGround = Add<UITexture>("bg", go); p.mainBackGround.gameObject.AddComponent<BoxCollider>();
		p.audio_ = new[] { new AudioClip(), new AudioClip() };
		go.SetActive(true);
		// Sent after activation, as the scene's button does.
		go.SendMessage("_myStart");
		return p;
	}

	[Fact]
	public void DramaShowsEachSpeakerThenStartsItsStage()
	{
		Play(1); var npc = Tex("NPC/1");
		var p = Panel(); var go = p.gameObject;
		Assert.Same(p.audio_[1], start_logic._audio2.clip); Assert.True(start_logic._audio2.isPlaying);
		// The opening line has a single-space name and no portrait.
		Assert.Equal(("城市沦陷的第三天。", " "), (p.playertosay.text, p.playername.text));
		Assert.False(p.Left_Role.activeSelf || p.Pic_Right.gameObject.activeSelf);
		go.SendMessage("DramaClick");
		Assert.Equal(("阿杰，快醒醒！僵尸来了！", "林教官"), (p.playertosay.text, p.playername.text));
		Assert.Same(npc, p.Pic_Right.mainTexture); Assert.True(p.Pic_Right.gameObject.activeSelf);
		go.SendMessage("DramaClick");
		// Player lines take the name from UserBo.ub.name and show the left portrait in white.
		Assert.Equal("阿杰", p.playername.text); Assert.Equal(Color.white, p.Pic_Left.color); Assert.True(p.Left_Role.activeSelf);
		go.SendMessage("DramaClick");
		Assert.Equal("拿起枪，守住这里！", p.playertosay.text);
		Assert.False(p.mainBackGround.collider.enabled); Assert.True(popup.black.activeSelf);
		// 0.1 seconds is enough for the stage hand-off; StartType carries the stage id 1 and
		// returnChatFlag stays false.
		Engine.Run(0.1f);
		Assert.Equal(("attack", 1), (Application.loadedLevelName, MessionControl.StartType));
		Assert.False(ChatStoryPanel.returnChatFlag);
	}

	[Fact]
	public void DramaWithoutStageEndsInTheWorld()
	{
		Play(2); var p = Panel(); var go = p.gameObject;
		Assert.Equal(("阿杰，你受伤了，先休息一下。", "医生"), (p.playertosay.text, p.playername.text));
		Assert.False(p.Pic_Right.gameObject.activeSelf);
		go.SendMessage("DramaClick"); go.SendMessage("DramaClick"); Engine.Run(0.1f);
		Assert.False(go.activeSelf); Assert.Same(p.audio_[0], start_logic._audio2.clip);
		// Drama 3 has no lines, so a new panel hides itself and no level loads.
		UserBo.ub.userDramaId = 3; p = Panel(); Engine.Run(0.1f); // 没有对白的剧情
		Assert.False(p.gameObject.activeSelf);
		Assert.Equal("", Application.loadedLevelName); Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// Sets the player to drama 10101099 and adds three lines under drama 10101007. Only the middle
	/// line carries a stage, 5.
	/// </summary>
	static void MidStage()
	{
		Play(10101099);
		foreach (var (npc, text, game) in new[] { (-1, "甲", -1), (0, "乙", 5), (1, "丙", -1) })
			Dialog.dlist.Add(new Dialog { dramaId = 10101007, npcId = npc, dialogContent = text, gameId = game });
	}

	[Fact]
	public void StageInsideTheDramaResumesAfterIt()
	{
		MidStage();
		// One click reaches the middle line, whose stage starts; a fresh panel afterwards resumes
		// at the third line.
		Panel().gameObject.SendMessage("DramaClick");
		Engine.Run(0.1f);
		Assert.Equal(("attack", 5), (Application.loadedLevelName, MessionControl.StartType));
		var p = Panel();
		Assert.Equal(("丙", "林教官"), (p.playertosay.text, p.playername.text));
	}

	[Fact]
	public void SkipGoesToTheNextStageOrToTheWorld()
	{
		// Skipping drama 1 starts stage 1. Skipping drama 2, which has no stage, hides the panel.
		// Skipping the mid-stage drama starts stage 5 and later resumes at the third line.
		Play(1); Panel().gameObject.SendMessage("Skip_Click"); Engine.Run(0.1f);
		Assert.Equal(("attack", 1), (Application.loadedLevelName, MessionControl.StartType));
		UserBo.ub.userDramaId = 2;
		var p = Panel(); p.gameObject.SendMessage("Skip_Click"); Engine.Run(0.1f);
		Assert.False(p.gameObject.activeSelf); Assert.False(ChatStoryPanel.returnChatFlag);
		MidStage(); Panel().gameObject.SendMessage("Skip_Click"); Engine.Run(0.1f);
		Assert.Equal(("attack", 5), (Application.loadedLevelName, MessionControl.StartType));
		Assert.Equal("丙", Panel().playertosay.text);
	}

	SelectMap Map(int gun)
	{
		LoadGame(); popup = Popup();
		PlayerPrefs.SetInt("TeachStep", 14); PlayerPrefs.SetString("oldTime", ConventTime.GetNowTimeSeconds() + "");
		// TgunId 0 means no gun is offered; level 25 is expected to give class band 2.
		SelectMap.TgunId = gun; UserBo.ub.userLv = 25; UserBo.ub.userId = 7;
		var go = Obj("Map", null, false);
		var m = go.AddComponent<SelectMap>();
		m.panel = Add<UIPanel>("p", go); m.shows = new[] { Obj("s0", go), Obj("ready", go, false) };
		m.BuyGrenade = Obj("g", go, false); m.Tgun = Obj("t", go, false);
		m.Tgunpic = Add<UITexture>("tp", go); m.TgunName = Label("tn", go); m.Tnum = Label("tm", go);
		go.SetActive(true); Engine.Step();
		return m;
	}

	[Fact]
	public void MapTakesTheLevelBandAndSetsTheMission()
	{
		var m = Map(0);
		Assert.Equal(2, SelectMap.nowClassLv); Assert.False(m.Tgun.activeSelf);
		// The side mission sets taskType 3. The main mission then sets taskType 1, stage 1, 60
		// exp, 200 money, a gameID array with userId 7 at index 1, and shows the ready view.
		m.SendMessage("ZhiXian", 1);
		Assert.Equal((3, 2), (SelectMap.taskType, ReadyInGame.gameID[2]));
		m.SendMessage("ZhuXian", 1);
		Assert.Equal((1, 1, 60, 200), (SelectMap.taskType, SelectMap.nowGuanka, SelectMap.GetExp, SelectMap.Getmoney));
		Assert.Equal(new[] { 1, 7, 1, 0, 0, 0, 0, 0 }, ReadyInGame.gameID); Assert.True(m.shows[1].activeSelf);
	}

	[Fact]
	public void OfferedGunIsBoughtRefusedOrClosed()
	{
		var m = Map(1003);
		Assert.Equal(("AK47", "30"), (m.TgunName.text, m.Tnum.text)); Assert.True(m.Tgun.activeSelf);
		// Gun 1003 costs 30 gold: 29 brings up the shortage popup, while 30 buys it, clears TgunId
		// and leaves 0 gold.
		UserBo.ub.userVRmb = 29; m.SendMessage("BuyT");
		Assert.Equal("你的金砖数量不足.", popup.text_.text); Assert.False(ConfigOfGunBase.UserGunType.ContainsKey(1003));
		UserBo.ub.userVRmb = 30; m.SendMessage("BuyT");
		Assert.False(m.Tgun.activeSelf); Assert.Equal(0, SelectMap.TgunId); Assert.Equal(0, UserBo.ub.userVRmb);
		// Clearing the list and reloading it from the save proves the purchase was persisted.
		ConfigOfGunBase.UserGunType.Clear(); EsaySaveData.Instance.GetUserGuns();
		Assert.True(ConfigOfGunBase.UserGunType.ContainsKey(1003));
		// Closing hides the offer and clears TgunId without buying.
		SelectMap.TgunId = 1004; m.Tgun.SetActive(true); m.SendMessage("CloseT");
		Assert.False(m.Tgun.activeSelf); Assert.Equal(0, SelectMap.TgunId);
	}

	[Fact]
	public void PathShowsStarsAndLightsItsDots()
	{
		// With achievements 101 and 103 marked done, the three heads read star1, star1, star0.
		LoadGame(); EsaySaveData.Instance.Achievement[101] = 1; EsaySaveData.Instance.Achievement[103] = 1;
		var go = Obj("dian", null, false);
		go.AddComponent<SendMessageTo>().inter = 1;
		var l = go.AddComponent<LujingDian>();
		l.heads = Enumerable.Range(0, 3).Select(i => Add<UISprite>("h" + i, go)).ToArray();
		var dots = Enumerable.Range(0, 3).Select(i => Add<UISprite>("d" + i, go)).ToArray();
		dots[2].gameObject.SetActive(false);
		l.dians = dots.Select(d => d.gameObject).ToArray(); l.part = Obj("part", go, false).transform; l.hadpart = Obj("had", go, false);
		var zx = Obj("zx", go, false); zx.AddComponent<SendMessageTo>(); l.zhixians = new[] { zx }; l.start = 3; l.end = 4;
		go.SetActive(true);
		Assert.Equal("star1 star1 star0", string.Join(" ", l.heads.Select(h => h.spriteName)));
		// After 0.42 seconds only the first dot is lit and the part, had-part and side-mission
		// objects are shown; another 0.25 seconds reveals the third dot.
		go.SendMessage("ShowAnim"); Engine.Run(0.42f);
		Assert.Equal("dot1", dots[0].spriteName); Assert.NotEqual("dot1", dots[1].spriteName);
		Assert.True(l.part.gameObject.activeSelf && l.hadpart.activeSelf && zx.activeSelf);
		Engine.Run(0.25f); Assert.True(dots[2].gameObject.activeSelf);
		// OnOff false resets every dot. OnOff true with hadpart null relights up to the second dot
		// at once, shows the third again, and sets the side mission's inter to 3.
		go.SendMessage("OnOff", false); Assert.All(dots, d => Assert.Equal("dot", d.spriteName));
		dots[2].gameObject.SetActive(false); l.hadpart = null; go.SendMessage("OnOff", true);
		Assert.Equal("dot1", dots[1].spriteName); Assert.True(dots[2].gameObject.activeSelf);
		Assert.Equal(3, zx.GetComponent<SendMessageTo>().inter);
	}
}
