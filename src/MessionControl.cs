/*
 * Runs one battle scene's interface and session flow. Start fills the objective labels from the
 * level data, loads the stage prefab for StartType, collects that stage's achievements and sets up
 * the auto-fight button from AutoFightTime. StartPlay hides the briefing and plays a 3-2-1
 * countdown, after which the elapsed-time timer runs and hadstart turns true; from then on Update
 * watches the player's life. GameFinish and GameOver both slow time, open the result panel (or the
 * PVP panel for attack types other than 1 and 2) and end in thisOver. thisOver deducts used skills
 * from their slots and saves them, then Get11Result resets the static battle counters that other
 * scripts such as MessionJiShi read and write.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;


public class MessionControl : MonoBehaviour {	

	/// <summary>
	/// Starts at 1000 and is set back to 1000 in Get11Result after every battle.
	/// </summary>
	public static int use_life = 1000;
	public GameObject AutoFightPayment;
	public GameObject AutoFightPaymentMsg;
	public UILabel AutoFightPaymentTime;
	public GameObject DropItemList;
	public UISprite AutoFight0;
	public TweenColor AutoFight1;
	public UISprite AutoFight2;
	public UILabel AutoCoolTime;
	/// <summary>
	/// Per-battle statistics kept as statics so other scripts can update them; Get11Result zeroes
	/// all of them once the battle ends.
	/// </summary>
	public static int kill_num;
	public static int get_score;	
	public static int use_time;      
	public static int fire_cunt;
	public static string use_time_show;
	public static int hadhert;
	public static int headsoot;
	public static int NPClife;
	public static int inzembine;
	public static bool killedboss;
	public static int xuebao;
	public static int shoulei;
	public static int baozou;
	public bool isFinish;
	public PlayerControl playercont;
	public UILabel timeshow;
	public GameObject Game_Over;
	public GameObject PVP;
	public GameObject close_;

	public UILabel mubiao;	
	private int oldkillnum=0;
	/// <summary>
	/// Set by GoNext and GoNextShow, and cleared only by the reset in Get11Result.
	/// </summary>
	public static bool gonextpoint = false;
	public GameObject gonext_point;	
	public TweenPosition gonexti;
	
	public UILabel InTembine;
	[HideInInspector]
	public bool timeOver;
	[HideInInspector]
	public bool stopC = false;
	public Transform player;
	public UILabel MessionLabel;
	public GameObject MessionShow;
	public GameObject[] Anchors;
	public UISprite Sdelay;
	public static int StartType = 0;
	public GameObject XINSHOU_ZHIDAO;

	private static Dictionary<string,int> qy;
	
	public static string messionType;
	public static int attackType;
	public GameObject zhunxin;
	public GameObject ShiYong;
	public UILabel name_;
	public UITexture gunpic;
	
	private bool isshow = true;
	/// <summary>
	/// CanAutoFight is true once no cooldown time remains or after the paid unlock. UsedAutoFight
	/// is 0 after CheckAutoFight, 1 after a normal toggle-on and 2 after a paid unlock.
	/// AutoFightChache holds the time of the last accepted button press.
	/// </summary>
	private bool CanAutoFight;
	private int UsedAutoFight = 0;
	private float AutoFightChache = 0f;
	public AudioClip[] audios;
	
	void Start () {
		ResultShow.succeed = false;
		headsoot = 0;
		if(ShiYong != null){			
			// At tutorial step 8, shows the trial panel for the gun in the first slot.
			if(PlayerPrefs.GetInt("TeachStep") == 8){
				name_.text = ConfigOfGunBase.GunBase[PlayerControl.GUNID[0]].gunName;
				gunpic.mainTexture = Resources.Load("gunspic/"+ConfigOfGunBase.GunBase[PlayerControl.GUNID[0]].picId) as Texture2D;
				ShiYong.SetActive(true);
			}
		}
		// Resets the time scale, since the end of a battle leaves it at 0.3 and the payment panel
		// sets it to 0.
		Time.timeScale = 1f;
		hadstart = false;
		// Attack types 1, 2 and 10 show the level's own objective tag; any other type shows the
		// generic kill-as-many text.
		if(attackType == 1 || attackType == 2 || attackType == 10){			
			MessionLabel.text = GameInfo.DicGameInfo[LevelSelect.nowID].tag;
			mubiao.text = GameInfo.DicGameInfo[LevelSelect.nowID].tag;
		}else{
			if (Localization.language == "中文") {
				MessionLabel.text = "尽量的杀死更多的僵尸！";
				mubiao.text = "尽量的杀死更多的僵尸！";
			} else {
				MessionLabel.text = "try your best to kill more zombies！";
				mubiao.text = "try your best to kill more zombies！";
			}
		}

		Debug.Log("  关卡ID:   "+StartType+"  战斗类型: "+attackType);
		// The prefab path is built from the stage number, so StartType 9 loads "Scenes/9".
		Instantiate(Resources.Load("Scenes/"+StartType));
		
		// Achieves is static, so it is cleared before refilling; otherwise the previous stage's
		// entries would remain.
		Achieves.Clear();
		for (int i=0; i<AchievementList.AList.Count; i++) {
			if(AchievementList.AList[i].locationId == StartType)
				Achieves.Add(AchievementList.AList[i]);
		}
	
		Option.nowLocal = PlayerPrefs.GetInt ("quality");

		CheckAutoFight(AutoFightTime);
		Debug.Log("任务数量    "+ Achieves.Count);
	}	
	
	public static List<AchievementList> Achieves = new List<AchievementList>();	
	
	public static int AutoFightTime = 0;
	
	/// <summary>
	/// Button 0 closes the payment dialog and resumes play. Button 1 unlocks auto-fight when the
	/// balance is greater than 5; otherwise it shows the message panel and the game stays paused.
	/// </summary>
	void ButtonAction(int btNum){
		switch(btNum){
			case 0:
				AutoFightPaymentMsg.gameObject.SetActive(false);
				AutoFightPayment.gameObject.SetActive(false);
				Time.timeScale = 1f;
				break;
			case 1:
				if(UserBo.ub.userVRmb > 5){
					UsedAutoFight = 2;
					CanAutoFight = true;
					CameraControl.AutoFight =  true;
					AutoFight1.enabled = true;
					AutoFight2.gameObject.SetActive(true);
					AutoFight0.color = new Color(1f,1f,1f,1f);
					AutoFightPaymentMsg.gameObject.SetActive(false);
					AutoFightPayment.gameObject.SetActive(false);
					AutoCoolTime.gameObject.SetActive(false);
					Time.timeScale = 1f;
				}else{
					AutoFightPaymentMsg.gameObject.SetActive(true);
				}
				break;
		}
	}
	
	
	
	void StartPlay(){
		MessionShow.SetActive(false);
		StartCoroutine(StartDelay());
	}
	
	void AutoFightBt(){
		// Only works in attack type 1, and accepts at most one press per second.
		if(attackType == 1 && AutoFightChache <= (Time.time - 1f)){		
			if(CanAutoFight){
				if(CameraControl.AutoFight){
					CameraControl.AutoFight = false;
					AutoFight1.enabled = false;
					AutoFight2.gameObject.SetActive(false);
					AutoFight0.color = new Color(0.8f,0.8f,0.8f,0.6f);
				}else{
					CameraControl.AutoFight =  true;
					UsedAutoFight = 1;
					AutoFight1.enabled = true;
					AutoFight2.gameObject.SetActive(true);
					AutoFight0.color = new Color(1f,1f,1f,1f);
				}
			}else{			
				// Pauses the game while the payment panel is open; ButtonAction restores the time
				// scale to 1.
				Time.timeScale = 0;
				AutoFightPaymentTime.text = AutoCoolTime.text;
				AutoFightPayment.gameObject.SetActive(true);	
			}
			AutoFightChache = Time.time;
		}
	}	
	
	/// <summary>
	/// TimeLeft is in seconds. Any positive value locks auto-fight, greys the button and shows the
	/// time still needed.
	/// </summary>
	void CheckAutoFight(int TimeLeft){
		UsedAutoFight = 0;
		if(TimeLeft>0){
			AutoCoolTime.gameObject.SetActive(true);
			CanAutoFight = false;
			AutoCoolTime.text = "Need:" + ConverTime(TimeLeft);
			AutoFight1.enabled = false;
			AutoFight2.gameObject.SetActive(false);
			AutoFight0.color = new Color(0.5f,0.5f,0.5f,0.6f);
		}else{
			CanAutoFight = true;
			AutoCoolTime.gameObject.SetActive(false);
		}
	}	
	
	/// <summary>
	/// Below one hour the result is floored minutes, otherwise floored hours. For example, 1799
	/// gives 29.98, shown as "29m", and 5400 gives 1.5, shown as "1h". Zero or a negative value
	/// returns an empty string.
	/// </summary>
	string ConverTime(int ThisTime){
		string ConvertTimes = string.Empty;
		if(ThisTime>0){
			if(ThisTime/3600f<1f){
				ConvertTimes = (Mathf.Floor(ThisTime/60f).ToString("0")+ "m");
			}else{
				ConvertTimes = (Mathf.Floor(ThisTime/3600f).ToString("0")+ "h");
			}
		}
		return ConvertTimes;
	}
	
	/// <summary>
	/// The countdown waits one second, then shows 3, 2 and 1 one second apart with clips 0 to 2.
	/// Clip 3 plays as the crosshair and anchors appear, so audios needs at least four entries.
	/// About six seconds after StartPlay, the timer starts and hadstart turns true.
	/// </summary>
	IEnumerator StartDelay(){
		yield return new WaitForSeconds(1f);
		Sdelay.gameObject.SetActive(true);
		Sdelay.spriteName = "3";		
		audio.clip = audios[0];
		audio.Play();
		Sdelay.GetComponent<TweenScale>().ResetToBeginning();
		Sdelay.GetComponent<TweenScale>().Play();
		
		yield return new WaitForSeconds(1f);
		Sdelay.spriteName = "2";
		audio.clip = audios[1];
		audio.Play();
		Sdelay.GetComponent<TweenScale>().ResetToBeginning();		
		Sdelay.GetComponent<TweenScale>().Play();
		yield return new WaitForSeconds(1f);
		Sdelay.spriteName = "1";
		audio.clip = audios[2];
		audio.Play();
		Sdelay.GetComponent<TweenScale>().ResetToBeginning();
		Sdelay.GetComponent<TweenScale>().Play();
		yield return new WaitForSeconds(1f);
		Sdelay.gameObject.SetActive(false);
		close_.SetActive(false);
		audio.clip = audios[3];
		audio.Play();
		zhunxin.SetActive(true);
		for (int i=0; i<Anchors.Length; i++) {
			Anchors[i].SetActive(true);
		}
		yield return new WaitForSeconds(2f);
		StartCoroutine(Timercunt());
		// hadstart becomes true only here, so Update's death check and MessionJiShi's spawning
		// both wait for the whole countdown.
		hadstart = true;
	}
	
	public static bool hadstart = false;
	
	void CloseTiShi(){
		ShiYong.SetActive(false);
	}
	
	void XinshouJiesu(){
		XINSHOU_ZHIDAO.SetActive(false);
		Time.timeScale = 1f;
	}
	
	void GoNext(){
		gonext_point.SetActive(false);	
		gonextpoint = true;
		close_.SetActive(true);
		isshow = true;
	}
		
	public void GoNextShow(){
		if(isshow){
			stopC = true;
			Time.timeScale = 1;	
			
			gonextpoint = true;
			close_.SetActive(true);
			
			if(PlayerControl.isaimat){
				player.SendMessage("AimAt");	
			}
		}
	}
	public UILabel headShow;
	int nowB = 0;
	void Update () {		
		// Checked every frame. GameOver clears hadstart before its first yield, so a death starts
		// only one GameOver.
		if(playercont.LIFE<=0 && hadstart){
			StartCoroutine(GameOver());
		}
		// nowB remembers the headshot count last shown, so the label is rewritten and pulsed only
		// when the count changes.
		if (nowB != headsoot) {
			if(Localization.language == "中文"){
				headShow.text = "爆头x"+headsoot;
			}else{
				headShow.text = "Headx"+headsoot;
			}
			
			nowB = headsoot;
			headShow.transform.GetComponent<TweenScale>().ResetToBeginning();
			headShow.transform.GetComponent<TweenScale>().Play();
		}
	}

	public IEnumerator GameFinish()
	{
		SendMessage("StopBaoZou");		
		// stopC ends any running DaoJiShi countdown loop.
		stopC = true;
		hadstart = false;
		close_.SetActive(true);
		resultTag = 1;
		// WaitForSeconds follows the scaled time, so the 0.5 s wait below lasts about 0.5 / 0.3 ≈
		// 1.67 real seconds of slow motion.
		Time.timeScale = 0.3f;
		itemPick.itemPickList.Clear();
		int rand = 0;
		// The reward list is rebuilt from the PickList rows whose Id matches this stage.
		for(int i=0;i<itemPick.PickList.Count;i++){
			if(itemPick.PickList[i].Id == StartType){
				if(itemPick.PickList[i].Type == 7){
					// rand is 0 to 99. Values 0–59 give 1 item (60%), 60–84 give 2 (25%), 85–94
					// give 3 (10%) and 95–99 give 4 (5%).
					rand = Random.Range(0,100);
					// A fresh entry, so the shared PickList row keeps its stage Id.
					itemPick P = new itemPick();
					P.Id = 1;
					P.Type = 7;
					
					if(rand<60){
						P.Count = 1;
					}else if(rand>59 && rand<85){
						P.Count = 2;
					}else if(rand>84 && rand<95){
						P.Count = 3;
					}else{
						P.Count = 4;
					}
					itemPick.itemPickList.Add(P);
				}else{
					itemPick.itemPickList.Add(itemPick.PickList[i]);	
				}
			}
		}

		yield return new WaitForSeconds(0.5f);
		if(attackType == 1 || attackType == 2){
			Game_Over.SetActive(true);
			Game_Over.SendMessage("GetResult",resultTag);
		}else{
			
			PVP.SetActive(true);
			PVP.SendMessage("GetResult",resultTag);
			
		}
		for (int i=0; i<Anchors.Length; i++) {
			Anchors[i].SetActive(false);
		}
		messionType = "sucess";
		
		// Story progress advances only when this stage is the player's current one and the value
		// is below 25.
		if(UserBo.ub.userDramaId<25 && UserBo.ub.userDramaId == StartType){
			UserBo.ub.userDramaId++;
		}
		
		SoundControl.battelFlag = true;
		thisOver();
	}
	
	public IEnumerator GameOver()
	{
		SendMessage("StopBaoZou");	
		resultTag = 0;
		hadstart = false;
		close_.SetActive(true);
		Time.timeScale = 0.3f;
		yield return new WaitForSeconds(0.5f);
		if(attackType == 1 || attackType == 2){
			Game_Over.SetActive(true);
			Game_Over.SendMessage("GetResult",resultTag);
		}else{

			PVP.SetActive(true);
			PVP.SendMessage("GetResult",resultTag);

		}
		for (int i=0; i<Anchors.Length; i++) {
			Anchors[i].SetActive(false);
		}
		messionType = "dead";
		SoundControl.battelFlag = true;
		thisOver();
		Debug.Log("      messionType         "+messionType);
	}
	/// <summary>
	/// Set to 0 by Backmain and to 1 by Backmain_level before the Loading scene is loaded.
	/// </summary>
	public static int back_type = 0;
	void BackRePlay(){
		messionType = "quit";
		this.GamePass.SetActive(true);
	}
	
	public void Backmain(){
		back_type = 0;
		Loading.SceneName = "map";
		Application.LoadLevel("Loading");
	}
	
	public void Backmain_level(){
		back_type = 1;		
		Application.LoadLevel("Loading");
	}
	
	
	/// <summary>
	/// A true argument saves the user info, logs the run summary and resets every static battle
	/// counter. A false argument goes through Get11R, which calls back in with true.
	/// </summary>
	private void Get11Result(bool T)
	{
		if (T) {

			EsaySaveData.Instance.SaveUserInfo();
			try{
				// A slot holding 0 is logged as the fixed text "无" instead of an id.
				string[] gunIds = {string.Empty,string.Empty};
				try {
					if(PlayerControl.GUNID[0] != 0){
						gunIds[0] = PlayerControl.GUNID[0].ToString();
					}else{
						gunIds[0] = "无";
					}

					if(PlayerControl.GUNID[1] != 0){
						gunIds[1] = PlayerControl.GUNID[1].ToString();
					}else{
						gunIds[1] = "无";
					}

				} catch {
				}
				
				string Operation = string.Format("A:{0}B:{1}C:{2}D:{3}E:{4}F:{5}G:{6}H:{7}I:{8}",LevelSelect.nowID.ToString(),1,use_time_show,UserBo.ub.userLv.ToString(),xuebao.ToString(),shoulei.ToString(),baozou.ToString(),gunIds[0],gunIds[1]);
				Debug.Log(SystemInfo.deviceName+":关卡数据||||    "+Operation);
				Mes.Add(SystemInfo.deviceName, Operation);
				Mes.Clear();
			}catch{
			}
			kill_num = 0;
			get_score = 0;
			Score.OldScore = 0;
			use_time = 0;      
			fire_cunt = 0;
			use_life = 1000;
			use_time_show = "00:00:00";
			hadhert = 0;
			headsoot = 0;
			NPClife = 0;
			inzembine = 0;
			killedboss = false;
			xuebao = 0;
			shoulei = 0;
			baozou = 0;
			Time.timeScale = 1;
			gonextpoint = false;
			Debug.Log("Game Back");
			start_main.playflag = true;
			PlayerControl.GUNID[0] = 0;
			PlayerControl.GUNID[1] = 0;
				// The drop list refreshes only if its object is active in the hierarchy.
				if(DropItemList.activeInHierarchy){
					DropItemList.SendMessage("GetList");
				}
		}else{
			Get11R();
		}

	}
	
	
	
	
	private string str1 = string.Empty;
	private string usedSkills = string.Empty;
	private Dictionary<string,object> Mes = new Dictionary<string, object> ();	

	public int Timecunt = 1000;
	public void thisOver(){
		Time.timeScale = 1f;
		
		// Copies the first three result states, so both ResultShow arrays need at least three
		// entries.
		for (int i=0; i<3; i++) {
			ResultShow.Tags[i] = ResultShow.states[i];
		}
		
		if(Skills.AllSkillUsed.Count>0){
			foreach(int skillId in Skills.AllSkillUsed.Keys){
				string entry = skillId + "#" + Skills.AllSkillUsed[skillId]+"_";
				// usedSkills is never cleared, so entries from earlier calls keep adding up in it.
				usedSkills += entry;
				// Only the first slot holding the skill is changed. Uses are subtracted and the
				// count is clamped at 0; for example, 3 held minus 5 used gives 0. The count is
				// then mirrored into UserHadSkill.
				foreach(int slotId in SlotStatue.SList.Keys){
					if(SlotStatue.SList[slotId].skillId == skillId){
						SlotStatue.SList[slotId].count -= Skills.AllSkillUsed[skillId];
						if(SlotStatue.SList[slotId].count <0){
							SlotStatue.SList[slotId].count =0;
						}
						UserHadSkill.UList[skillId].count = SlotStatue.SList[slotId].count;
						break;
					}
				}
			}
			EsaySaveData.Instance.SaveHadSkills();
		
			EsaySaveData.Instance.SaveSkillPlot();
			Get11R();
		}else{
			Get11R();
		}
	}
	
	
	private void Get11R(){
		Get11Result(true);
	}
	/// <summary>
	/// Adds one to use_time each second for as long as this component's coroutines keep running.
	/// </summary>
	IEnumerator Timercunt(){		
		while (true) {
			use_time ++;
			timeshow.text = ConventTime.ConTime(use_time);
			use_time_show = timeshow.text;
			yield return new WaitForSeconds(1);
		}
	}
	
	
	void OnApplicationQuit(){
		MySocket.DicConnect();
	}
	
	
	public UILabel talkText;
	public TweenPosition talkObj;
	public UITexture Head;
	
	/// <summary>
	/// Plays only while the current level is at or beyond the story progress. Keys are split on
	/// '=', and each key's last letter (H, W or M) picks the portrait. Each line types out at 0.04
	/// s per character, then holds for 2 s.
	/// </summary>
	public IEnumerator ShowTalk(string talkKeys){
		if(LevelSelect.nowID>=UserBo.ub.userDramaId){
			string[] keys = talkKeys.Split('=');		
			talkText.text = string.Empty;
			talkObj.gameObject.SetActive(true);
			talkObj.Play(true);
			for(int j=0;j<keys.Length;j++){
				string words = Talking.Talk[keys[j]];
				switch(keys[j].Substring(keys[j].Length-1,1)){
					case "H":
						Head.mainTexture = Resources.Load("Char/char03") as Texture2D;
						break;
					case "W":
						Head.mainTexture = Resources.Load("Char/char01") as Texture2D;
						break;
					case "M":
						Head.mainTexture = Resources.Load("Char/char02") as Texture2D;
						break;
				}		
				// The loop runs to i equal to Length, so the last step shows the full text.
				for(int i=0;i<=words.Length;i++){
					talkText.text = words.Substring(0,i);
					yield return new WaitForSeconds(0.04f);
				}
				yield return new WaitForSeconds(2f);
			}
			talkObj.Play(false);
		}
	}
	public short resultTag;

	
	public UILabel DJSText;	
	
	public GameObject GamePass;
	
	
	/// <summary>
	/// Counts Timecunt down by one per 0.01 s wait, and no faster than one per frame. The loop
	/// stops early when stopC is set. timeOver is set only if the count actually reached zero.
	/// </summary>
	public IEnumerator DaoJiShi(int cunt){
		if(hadstart){
			Timecunt = cunt;
			stopC = false;
			DJSText.gameObject.SetActive(true);
			// The label's audio mute state acts as a flag: muted means normal display, and unmuted
			// means the red warning mode that starts once the count falls below 300.
			if(!DJSText.transform.audio.mute){
				DJSText.color = Color.white;
				DJSText.transform.audio.mute = true;
				DJSText.transform.GetComponent<TweenScale>().enabled = false;
			}
			while(Timecunt>0 && !stopC){
				Timecunt --;			
				DJSText.text = ConventTime.ConTime(Timecunt);
				if(Timecunt<300 && DJSText.transform.audio.mute){
					DJSText.color = Color.red;
					DJSText.transform.GetComponent<TweenScale>().enabled = true;
					DJSText.transform.audio.mute = false;
				}
				yield return new WaitForSeconds(0.01f);		
			}
			if(Timecunt<1){
				timeOver = true;
			}
			DJSText.gameObject.SetActive(false);
		}
	}
}
