/*
 * Drives the base-building screen. On enable it rebuilds the placed buildings from
 * HadBuildList.HList onto cells of btm, tallies the static per-type counters and may switch on the
 * tutorial guide. Selecting a building goes through ShowButton, which shows that type's action
 * buttons and records selectObj. Those buttons call ButtonAction, which opens panels or
 * PopupPanel.Ask prompts; the prompts call back by method name on the selected building or on this
 * object. Network actions send a socket message, then run ShuJuQingQiu.QingQiu, which calls a bool
 * handler here that either opens a panel or offers a retry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using LitJson;

public class CreatBuilding : MonoBehaviour
{
	/// <summary>
	/// Canback compares this static level with the stored "buildLv" pref, and ButtonAction "up"
	/// uses it to cap the level of the other buildings.
	/// </summary>
	public static int buildLv = 1;
	/// <summary>
	/// Set during OnEnable from the level of an entry with buildId 8004; if there are several such
	/// entries, the last one in HList wins.
	/// </summary>
	public static int jxkLv = 1;
	public GameObject[] buildings;
	public static int ID = 1000;
	public GameObject CreatButton;
	public GameObject HuoDongButton;
	public GameObject backButton;
	public GameObject CreatPanel;
	public GameObject DecPanel;
	public GameObject HDecPanel;
	public GameObject UpPanel;
	public GameObject SaoDangPanel;
	public GameObject HeChengPanel;
	public GameObject UpgunPanel;
	public Transform buildP;
	public GameObject LmCamera;
	/// <summary>
	/// AllFriend stores this type string, and GoInFriend reads it once the request finishes.
	/// </summary>
	private string friendtype=string.Empty;
	/// <summary>
	/// OnEnable rebuilds these static tallies from HList. Being static, they keep their values
	/// while this object is disabled and are zeroed only on the next enable.
	/// </summary>
	public static int haremCount;
	public static int dbyCount;
	public static int bgcCount;

	public static int ckCount;
	public BuildTheMap btm;
	public GameObject texiao;

	public AudioClip Audioclip_;
	AudioSource audio_;
	public GameObject xszd;

	void OnEnable ()
	{
		// The scene must contain an object named "Audio" with an AudioSource; its clip is replaced
		// and restarted each time this screen is enabled.
		audio_=GameObject.Find("Audio").GetComponent<AudioSource>();
		audio_.clip=Audioclip_;
		audio_.Play();

		Debug.Log ("拥有建筑： " +HadBuildList.HList.Count+"  大本营：  "+buildLv );
		// The counters are zeroed first because statics keep the values from the previous enable;
		// without this, each re-enable would add the same buildings again.
		haremCount = 0;
		dbyCount = 0;
		bgcCount = 0;
		ckCount = 0;
		if (HadBuildList.HList.Count > 0) {
				for (int i=0; i<HadBuildList.HList.Count; i++) {
						// A prefab is matched when its GameObject name equals the buildId as text,
						// e.g. buildId 8003 picks the prefab named "8003".
						for (int j=0; j <buildings.Length; j++) {
								if (buildings [j].name == HadBuildList.HList [i].buildId.ToString ()) {
										obj = Instantiate (buildings [j])as GameObject;
										break;
								}
						}
						switch (HadBuildList.HList [i].buildId) {
						case 8001:
				
								dbyCount++;
								break;
						case 8002:
								haremCount++;
								break;
						case 8003:
								ckCount++;
								break;
						case 8004:
							jxkLv=HadBuildList.HList[i].buildLv;
							bgcCount++;
								break;
						}
						obj.SetActive (true);
						obj.transform.parent = buildP;
						obj.transform.localScale = new Vector3 (1f, 1f, 1f);
						// longitude is the first index into btm.MapVec and latitude the second;
						// the building copies that cell's local position under buildP.
						obj.transform.localPosition = btm.MapVec [HadBuildList.HList [i].longitude, HadBuildList.HList [i].latitude].transform.localPosition;
						// BigenState receives the saved entry id so the building can restore its
						// own state from it.
						obj.SendMessage ("BigenState", HadBuildList.HList [i].id);
				}
		}

		// Starts the delayed level check, which also turns the back button's collider on after two
		// seconds.
		StartCoroutine (Canback ());
		
		Debug.Log ("大本营:" + dbyCount + " 营房:" + haremCount + " 车库:" + ckCount + "  军械库:" + bgcCount + "  新手指导：" +UserBo.ub.guide);
		#region canclesomedj
		if(MessionControl.back_type==0)
		{
		// Only the first step whose value is 0, in dictionary enumeration order, is examined,
		// because the break after the switch leaves the loop whether or not the guide was shown.
		// Each later step also needs the previous step marked 1, plus an owned 8004 building or a
		// user level condition for steps 3 to 5.
		foreach(int step in JuQingList.xszd.Keys)
		{
			if(JuQingList.xszd[step]==0)
			{
				switch(step)
				{
				case 1:
				xszd.SetActive(true);
					break;
				case 2:
					if(JuQingList.xszd[1]==1)
					{
						xszd.SetActive(true);
					}
					break;
				case 3:
					if(JuQingList.xszd[2]==1&&bgcCount>0)
					{
						xszd.SetActive(true);
					}
					break;
				case 4:
					if(JuQingList.xszd[3]==1&&UserBo.ub.userLv>10)
					{
						xszd.SetActive(true);
					}
					break;
				case 5:
					if(JuQingList.xszd[4]==1&&UserBo.ub.userLv>=10)
					{
						xszd.SetActive(true);
					}
					break;
				}
                break;
			}
		}
		}
		// back_type 1 jumps straight to level select through ButtonAction, which runs CloseButton
		// first.
		switch(MessionControl.back_type)
		{
		case 0:
			break;
		case 1:
				ButtonAction("LevelSelect");
			break;
		}



		#endregion
	}

	/// <summary>
	/// Waits two seconds, then compares the stored pref "buildLv" (default 1) with the static
	/// level. A difference shows the upgrade notice and saves the new level, so the notice appears
	/// once per change: pref 2 and buildLv 3 show it and store 3.
	/// </summary>
	IEnumerator Canback ()
	{

		yield return new WaitForSeconds(2); 
		if (PlayerPrefs.GetInt ("buildLv", 1) != CreatBuilding.buildLv) {
			ShowBuildHadUp();
				PlayerPrefs.SetInt ("buildLv", CreatBuilding.buildLv);
		} 	backButton.collider.enabled = true;

	}

	Vector3 oldpoint;
	int nowQuLv;

	void LateUpdate ()
	{
		// oldpoint follows buildP's world position every frame.
		if (oldpoint != buildP.position) {
			oldpoint = buildP.position;
		}
		// texiao is switched only when Option.nowLocal changes: shown above 3 and hidden at 3 or
		// below. nowQuLv starts at 0, so the first frame applies unless nowLocal is also 0.
		if (nowQuLv != Option.nowLocal) {
				if (Option.nowLocal <= 3) {
					texiao.SetActive(false);
				} else {
					texiao.SetActive(true);
				}
				nowQuLv = Option.nowLocal;
		}

		// Back key: SMSType 3 calls EgameExit on the current Android activity, SMSType 4 opens the
		// billing library's exit UI, and any other value asks through PopupPanel with QuitGame on
		// this object as the callback.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if(ConfigGameMnager.SMSType==3){
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call("EgameExit");
			}else if(ConfigGameMnager.SMSType==4){
    			CmBillingAndroid.Instance.ExitWithUI ();
			}else{
		if (Localization.language == "中文") {
				PopupPanel.Ask (this.gameObject, "QuitGame", "是否要退出游戏！");
		} else {
			
				PopupPanel.Ask (this.gameObject, "QuitGame", "Would you want to Quit?");
		}
		}
		}
	}

	/// <summary>
	/// Destroys the building last placed by SetBuildPoint and still held in oldObj, and deselects
	/// the current selection, before the creation panel replaces the main buttons.
	/// </summary>
	void OpenCreatPanel ()
	{
		if (oldObj != null) {
			Destroy (oldObj);
		}
		if (selectObj != null) {
			selectObj.SendMessage ("CancelSelect");
		}
		CreatButton.SetActive (false);
				backButton.transform.parent.gameObject.SetActive (false);
		HuoDongButton.SetActive (false);
		CreatPanel.SetActive (true);
	}

	void CloseCreatPanel ()
	{
		CreatButton.SetActive (true);
				backButton.transform.parent.gameObject.SetActive (true);
		HuoDongButton.SetActive (true);
		CreatPanel.SetActive (false);
	}

	/// <summary>
	/// key indexes BuildList.BList, and the prefab is found by its buildId name. The new building
	/// always starts at cell (4,6), and nowVec tells its ColliderPut that cell. It becomes both
	/// selectObj and oldObj, so reopening the creation panel destroys it.
	/// </summary>
	void SetBuildPoint (string key)
	{
		Debug.Log ("建筑名称:" + key);
		foreach (GameObject a in buildings) {
						if (a.name == BuildList.BList [key].buildId.ToString ()) {
								obj = Instantiate (a)as GameObject;
								selectObj = obj;
								Debug.Log("11   :"+obj.transform.localPosition);
								break;
						}
				}
				obj.transform.parent = buildP;
				obj.transform.localScale = new Vector3 (1f, 1f, 1f);
				obj.transform.localPosition = btm.MapVec [4, 6].transform.localPosition;
				obj.GetComponent<ColliderPut> ().nowVec = new Vector2 (4, 6);
				oldObj = obj;
				obj.SetActive (true);
				obj.SendMessage ("GetMes", key);
	// While the guide is showing, a newly placed 8004 building is handed to slot 1 of the XSZD
	// step2 array, and XSZD.cando is set.
	if(obj.name=="8004(Clone)"&&xszd.activeInHierarchy)
	{
	xszd.GetComponent<XSZD>().step2[1]=obj;
		XSZD.cando=true;
	}

				CloseCreatPanel ();
		}

	public AudioSource s_bt1;
	public AudioSource s_cancel;
	public AudioSource s_big_cancel;
	public AudioSource s_set;

	/// <summary>
	/// Deselects the building, plays the cancel sound, hides LmCamera and brings the main buttons
	/// back through CloseButton.
	/// </summary>
	public void CancelSS ()
	{
		
		if(selectObj!=null)
		{
		selectObj.GetComponent<ColliderPut> ().CancelSelect ();
		}
		s_cancel.Play ();
		LmCamera.SetActive (false);
		CloseButton ();
	}

	GameObject obj;
	public GameObject  button_up;
	public GameObject button_dec;
	public GameObject button_sell;
	public GameObject button_speed;
	public GameObject button_cancel;
	public GameObject button_squad;
	public GameObject button_cancelUp;
	public GameObject button_forge;
	public GameObject button_sweep;
	public GameObject button_pvp;
	/// <summary>
	/// ShowButton and SetBuildPoint set this; most ButtonAction cases read its ColliderPut, so they
	/// need a selection.
	/// </summary>
	[HideInInspector]
	public
	GameObject selectObj;
	[HideInInspector]
	public
	GameObject oldObj;

	public YinDi_heCheng YinDiScript;

	public UpmyGun UpGunScript;

	/// <summary>
	/// str chooses the button set: a building id, one of 9001 to 9011, or one of the two
	/// in-progress state strings. A different previous selection is cancelled first, so only one
	/// building stays selected. CloseButton clears every button, then only that type's buttons come
	/// back; an unknown str leaves the main buttons hidden and no action buttons shown.
	/// </summary>
	public void ShowButton (string str, GameObject _obj)
	{
		if (selectObj != null&&selectObj!=_obj) {
			selectObj.GetComponent<ColliderPut> ().CancelSelect ();
			
		}
		CloseButton ();
		HuoDongButton.SetActive (false);
		CreatButton.SetActive (false);
				backButton.transform.parent.gameObject.SetActive (false);
		switch (str) {
				

				case "8004":


						button_up.SetActive (true);
						button_dec.SetActive (true);
						button_forge.SetActive (true);
						// For 8004 the selected building becomes ParentBuilding of both
						// YinDiScript and UpGunScript, so their panels act on it.
						if (obj != null) {
								YinDiScript.ParentBuilding = _obj;
					UpGunScript.ParentBuilding=_obj;
					

						}
						break;
				case "8001":

						button_up.SetActive (true);
						button_dec.SetActive (true);

						break;
				case "8002":


						button_dec.SetActive (true);
			button_squad.SetActive(true);
						break;

				case "8003":
						
						
						button_up.SetActive (true);
						button_dec.SetActive (true);
						button_sweep.SetActive (true);
						break;
				
			case "9001":
			case "9002":
			case "9003":
			case "9004":
			case "9005":
			case "9006":
			case "9007":
			case "9008":
			case "9009":
			case "9010":
			case "9011":
			button_dec.SetActive (true);
			button_sell.SetActive (true);
				break;
			case "正在锻造":
				button_speed.SetActive(true);
				button_dec.SetActive (true);
				break;
			case "正在升级":
				button_speed.SetActive(true);
				button_dec.SetActive (true);
				break;
		}
		selectObj = _obj;
	
		
		}
		public GameObject HadUpShow;
	/// <summary>
	/// Hides the per-building buttons and restores the three main ones; button_cancel and
	/// button_cancelUp are not touched here.
	/// </summary>
	public void CloseButton ()
	{
		CreatButton.SetActive (true);
		HuoDongButton.SetActive (true);
				backButton.transform.parent.gameObject.SetActive (true);
		button_up.SetActive (false);
		button_dec.SetActive (false);
		button_sell.SetActive (false);
		button_speed.SetActive (false);
			button_squad.SetActive (false);
		button_pvp.SetActive (false);
			button_forge.SetActive (false);
			button_sweep.SetActive (false);
		
		}
		private static Dictionary<string, int> ys;
		private static Dictionary<string,int> yt;
		private static  Dictionary<string,int> yu;
		
		public GameObject chongzhi;

		/// <summary>
		/// Dispatches a UI command by name. CloseButton runs first and restores the main buttons,
		/// so cases that open a panel hide them again. After the switch, the selected building's
		/// clickStep is reset to 0.
		/// </summary>
		public void ButtonAction (string str)
		{
			
				CloseButton ();
				switch (str) {
				case "dec":
					BuildDec._type="拥有";
						BuildDec.id = selectObj.GetComponent<ColliderPut> ().ID;
						// A finished building that is not upgrading opens HDecPanel. While it is
						// being built or upgraded, DecPanel opens and also receives the remaining
						// TimeCunt.
						if (selectObj.GetComponent<ColliderPut> ().hadbuild&&!selectObj.GetComponent<ColliderPut> ().isUpdating) {
								BuildDec.key = selectObj.GetComponent<ColliderPut> ().key;
				
								HDecPanel.SetActive (true);
						} else {
								
								BuildDec.key = selectObj.GetComponent<ColliderPut> ().key;
								BuildDec.nowTime = selectObj.GetComponent<ColliderPut> ().TimeCunt;
								DecPanel.SetActive (true);
						}
						CreatButton.SetActive (false);
				backButton.transform.parent.gameObject.SetActive (false);
						HuoDongButton.SetActive (false);
						break;
				case "up":
					// Levels below 1 are raised to 1 first, and an upgrade needs a level below 5.
					// An 8004 building stops at level 2 with a notice. Other buildings must stay
					// below buildLv, except 8001, which only the cap of 5 limits; e.g. with
					// buildLv 2, a building at level 2 gets the upgrade-first notice.
					if(selectObj.GetComponent<ColliderPut>().nowLV<1)
					{
					selectObj.GetComponent<ColliderPut>().nowLV=1;
					}
					if (selectObj.GetComponent<ColliderPut> ().nowLV < 5) {
						if(BuildList.BList[selectObj.GetComponent<ColliderPut> ().key].buildId==8004&&selectObj.GetComponent<ColliderPut> ().nowLV>1){
							if (Localization.language == "中文") {
									PopupPanel.Ask (null, string.Empty, "当前版本尚未开放3级军械库。");
							} else {
								
									PopupPanel.Ask (null, string.Empty, "Level 3 Arsenal is not open yet at current version");
							}
							return;
							
						}
					
							if (selectObj.GetComponent<ColliderPut> ().nowLV < CreatBuilding.buildLv||BuildList.BList [selectObj.GetComponent<ColliderPut> ().key].buildId == 8001) {
								
								buildUp._name = selectObj.GetComponent<ColliderPut> ()._name;
								buildUp._ID = selectObj.GetComponent<ColliderPut> ().ID;
								// The price is read from the next BList entry, the key parsed as
								// int plus one: key "15" reads BList["16"].updateCash. This needs
								// a numeric key with a following entry.
								ColliderPut.needGold = BuildList.BList [(int.Parse (selectObj.GetComponent<ColliderPut> ().key) + 1).ToString ()].updateCash; 
								UpPanel.SetActive (true);
								CreatButton.SetActive (false);
							} else {
								if (Localization.language == "中文") {
									
										PopupPanel.Ask (null, string.Empty, "要想继续提升该建筑物等级请先升级大本营。");
								} else {
										PopupPanel.Ask (null, string.Empty, "Please upgrade the Camp first, before upgrading this factory.");
								}
						}
				
						} else {
								if (Localization.language == "中文") {
									
										PopupPanel.Ask (null, string.Empty, "建筑已经达到满级，不能再升级！");
								} else {
									
										PopupPanel.Ask (null, string.Empty, "The building has reached MAX level!");
								}
						}
						backButton.transform.parent.gameObject.SetActive (false);
						CreatButton.SetActive (false);
						HuoDongButton.SetActive (false);
						Debug.Log ("need gold: " + ColliderPut.needGold);

						break;
				case "speed":
						// The cost is TimeCunt divided by 30 and rounded up: 95 gives 3, with a
						// remainder of 5, so 4. The shortfall notice needs tutorial step 2 to be
						// non-zero; while it is 0, the speed-up prompt shows whatever the balance.
						int needcash = selectObj.GetComponent<ColliderPut> ().TimeCunt;
			int cashshangxian=needcash/30;
			if(needcash%30!=0)
			{
			cashshangxian+=1;
			}
						if ( UserBo.ub.userVRmb < cashshangxian&&JuQingList.xszd[2]!=0) {
								if (Localization.language == "中文") {
					PopupPanel.Ask(chongzhi, "Jinruchongzhi", "金砖不足，无法加速");
								} else {
									
					PopupPanel.Ask(chongzhi, "Jinruchongzhi", "Need more gold");
								}
				} else {
						if (Localization.language == "中文") {
				
								PopupPanel.Ask (selectObj, "SpeedBuild", "是否要花费" + cashshangxian + "金砖加速建造？");
						} else {
								
								PopupPanel.Ask (selectObj, "SpeedBuild", "Use " + cashshangxian + " gold to update?");
						}
		XSZD.cando=true;
				}
						break;
				case "cancel":
						
								PopupPanel.Ask (selectObj, "CancelBuild", "是否要销毁此建筑？");
						
						break;
				case "cancelUp":
						PopupPanel.Ask (selectObj, "CancelUp", "是否要取消升级？");
						break;
				case "sell":
						// The sale price is a tenth of updateGold rounded up: 125 gives 12.5 and
						// then 13, while 120 stays 12.
						float gold = BuildList.BList [selectObj.GetComponent<ColliderPut> ().key].updateGold / 10f;
						if (gold > Mathf.Floor (gold)) {
								gold = Mathf.Floor (gold) + 1;
						}
						if (Localization.language == "中文") {
				
								PopupPanel.Ask (selectObj, "SellBuild", "是否要以" + gold.ToString () + "金砖卖掉此建筑？");
						} else {
								
								PopupPanel.Ask (selectObj, "SellBuild", "To sell this build by " + gold.ToString () + " gold?");
						}
						break;
				case "closeDec":
						HDecPanel.SetActive (false);
						backButton.transform.parent.gameObject.SetActive (true);
						CreatButton.SetActive (true);
						HuoDongButton.SetActive (true);
						DecPanel.SetActive (false);

						break;
				case "closeUpPanel":
						UpPanel.SetActive (false);
						break;
				case "squad":


			ShowPanelControl.ShowName("Store");

		

						break;
				case "biginUp":
						UpPanel.SetActive (false);
						// Closes UpPanel and sends UpBuild to the selected building, which does
						// the upgrade itself.
						selectObj.SendMessage ("UpBuild");
						break;
				case "backmain":

						Application.LoadLevel ("main");

						break;
				case "sweep":

			GetSlotStatue(true);
						break;
				case "forge":

			CameraRect.UserDrag=false;
			GetPartList();

						break;
				case "shengji":
			CameraRect.UserDrag=false;

			UpgunPanel.SetActive(true);
			backButton.transform.parent.gameObject.SetActive (false);
			CreatButton.SetActive (false);
			HuoDongButton.SetActive (false);
						break;
				case "LevelSelect":
					CameraRect.UserDrag=false;
			ShowPanelControl.ShowName("LevelSelect");
						break;
				case "closeall":
			ShowPanelControl.ShowName(string.Empty);
			CameraRect.UserDrag=true;
						break;
				case "huodong":
					HUODONG.NowPanel=-1;
			CameraRect.UserDrag=false;
					ShowPanelControl.ShowName("HUODONG");
			backButton.transform.parent.gameObject.SetActive (false);
			CreatButton.SetActive (false);
			HuoDongButton.SetActive (false);
						break;
				case "opthion":
			CameraRect.UserDrag=false;
			ShowPanelControl.ShowName("Options");
			
						
						break;
				case "pvp":
			CameraRect.UserDrag=false;
			ShowPanelControl.ShowName("PVP");
			backButton.transform.parent.gameObject.SetActive (false);
			CreatButton.SetActive (false);
			HuoDongButton.SetActive (false);
						break;
				case "about":
						PopupPanel.Ask (null, string.Empty, "游戏名称：行尸走肉之猎杀僵尸\n游戏类型：FPS\n开发者：示例互动娱乐有限公司\n客服电话：4000000000\n版本号：1.0");

						break;
				case "moregame":
			ChongZhi.MoreGame();
						break;
				}
		// Resets the selected building's click counter after every command, whichever case ran.
		if(selectObj!=null)
		{
			selectObj.GetComponent<ColliderPut>().clickStep=0;
		}
		}

	/// <summary>
	/// With T true it blocks camera drag, opens the UserGuns panel and hides the main buttons.
	/// </summary>
	void GetSlotStatue (bool T)
	{
		if (T) {
			CameraRect.UserDrag=false;
			ShowPanelControl.ShowName("UserGuns");
			backButton.transform.parent.gameObject.SetActive (false);
				CreatButton.SetActive (false);
				HuoDongButton.SetActive (false);
		}
	}

	void GetPartList ()
	{
		HadGetList (true);
		
	}

	/// <summary>
	/// With T true it opens HeChengPanel and hides the main buttons. With T false it shows a
	/// network-failure popup whose callback is GetPartList on this object.
	/// </summary>
	void HadGetList (bool T)
	{

		if (T) {

		HeChengPanel.SetActive(true);
				backButton.transform.parent.gameObject.SetActive (false);
				HuoDongButton.SetActive (false);
				CreatButton.SetActive (false);

		}  else {
				if (Localization.language == "中文") {
						PopupPanel.Ask (this.gameObject, "GetPartList", "网络连接失败。");
				} else {
						PopupPanel.Ask (this.gameObject, "GetPartList", "Network connection failed.");
				}
		}
	}
	/// <summary>
	/// Fills BuildDec from a key passed in, not from a placed building, and shows HDecPanel.
	/// </summary>
	void ItemShowDec(string _str)
	{
		BuildDec.key=_str;
		BuildDec._type="商城";
		HDecPanel.SetActive (true);
	}

	/// <summary>
	/// Closes the socket connection when the application quits.
	/// </summary>
	void OnApplicationQuit ()
	{
		Debug.Log("程序退出");
		MySocket.DicConnect();
	}
	public void JingJi()
	{
		GoInJingji(true);

	}
	/// <summary>
	/// With T true it clears the building buttons, blocks camera drag and opens the PVP_JJpm panel.
	/// With T false it asks to retry, with JingJi as the callback.
	/// </summary>
	void GoInJingji(bool T)
	{
		if(T)
		{
			CloseButton();
			CameraRect.UserDrag=false;
			backButton.transform.parent.gameObject.SetActive (false);
			CreatButton.SetActive (false);
			HuoDongButton.SetActive (false);
			ShowPanelControl.ShowName("PVP_JJpm");
		}else{
			if(Localization.language=="中文"){
				PopupPanel.Ask(this.gameObject,"JingJi","网络连接失败，是否重新连接？");
			}else{
				PopupPanel.Ask(this.gameObject,"JingJi","Network connection failed. Retry now?");
			}
		}
	}
	void ChaKanPaiming()
	{
		ShowPanelControl.ShowName("PVP_pmck");
	}
	public void Tuandui()
	{
		GoInTuandui(true);
	}
	/// <summary>
	/// With T true it opens PVP_T_own; otherwise it offers a retry that calls Tuandui again.
	/// </summary>
	void GoInTuandui(bool T)
	{
		if(T)
		{
			ShowPanelControl.ShowName("PVP_T_own");
		}else{
		if(Localization.language=="中文")
			{
				PopupPanel.Ask(this.gameObject,"Tuandui","网络连接失败，是否重新连接？");
			}else{
				PopupPanel.Ask(this.gameObject,"Tuandui","Network connection failed. Retry now?");
			}
		}
	}
	public void Citys()
	{
		ShowPanelControl.ShowName("PVP_T_citys");
	}

	public void R3rd()
	{
		Team3rd.nowtype="new";
		ShowPanelControl.ShowName("PVP_T_3rd");
	}
	/// <summary>
	/// Sends message 303 with MsgCheck.MissionID, then QingQiu calls ShowTeamP with the result.
	/// Success sets Team3rd.nowtype before opening the panel; failure offers a retry that calls
	/// M3rd again.
	/// </summary>
	public void M3rd()
	{
		SocketSend.SendMSG_303(UserBo.ub.userId,MsgCheck.MissionID);
		StartCoroutine(ShuJuQingQiu.QingQiu(this.gameObject,"ShowTeamP"));
	}
	void ShowTeamP(bool T)
	{
	if(T)
		{
		Team3rd.nowtype="jieshou";
		ShowPanelControl.ShowName("PVP_T_3rd");
		}else{
		if(Localization.language=="中文")
			{
				PopupPanel.Ask(this.gameObject,"M3rd","网络连接失败，是否重新连接？");
			}else{
				PopupPanel.Ask(this.gameObject,"M3rd","Network connection failed. Retry now?");
			}
		}
	}

	/// <summary>
	/// Keeps type for GoInFriend, sends message 18 for this user, and waits for the result through
	/// QingQiu.
	/// </summary>
	public void AllFriend(string type)
	{
		friendtype=type;
		SocketSend.SendMSG_18(string.Empty,UserBo.ub.userId,6,0);
		StartCoroutine(ShuJuQingQiu.QingQiu(this.gameObject,"GoInFriend"));
	}
	void GoInFriend(bool T)
	{
		if(T)
		{
			switch(friendtype)
			{
			case "邀请":
				
				break;
			}
			ShowPanelControl.ShowName("FriendShow");
		}else{
			if(Localization.language=="中文")
			{
				PopupPanel.Ask(this.gameObject,"AllFriend","网络连接失败，是否重新连接？");
			}else{
				PopupPanel.Ask(this.gameObject,"AllFriend","Network connection failed. Retry now?");
			}
		}
	}
	/// <summary>
	/// Works like M3rd but for the given mission id, and opens the panel with nowtype "chakan".
	/// </summary>
	public void ChaKan(int missionID)
	{
		SocketSend.SendMSG_303(UserBo.ub.userId,missionID);
		StartCoroutine(ShuJuQingQiu.QingQiu(this.gameObject,"ShowCha"));
	}
	void ShowCha(bool T)
	{
	if(T)
		{
		Team3rd.nowtype="chakan";
		ShowPanelControl.ShowName("PVP_T_3rd");
		}else{
		if(Localization.language=="中文")
			{
				PopupPanel.Ask(this.gameObject,"ChaKan","网络连接失败，是否重新连接？");
			}else{
				PopupPanel.Ask(this.gameObject,"ChaKan","Network connection failed. Retry now?");
			}
		}
	}
	/// <summary>
	/// The child "Mes" label names the selected building if there is one; otherwise it uses the
	/// fixed base-upgrade text that Canback relies on.
	/// </summary>
	public void ShowBuildHadUp()
	{
		HadUpShow.SetActive(true);
		if(selectObj!=null)
		{
			HadUpShow.transform.FindChild("Mes").GetComponent<UILabel>().text=selectObj.GetComponent<ColliderPut> ()._name+"升级成功！";
		}else{
			HadUpShow.transform.FindChild("Mes").GetComponent<UILabel>().text="大本营升级成功！";
		}
	}
	public void CloseHadShow()
	{
		HadUpShow.SetActive(false);
	}
	/// <summary>
	/// Stores the activity location, then reuses the "huodong" command to open the panel.
	/// </summary>
	public void HuoDongRK(int Local)
	{
		HUODONG.HDLocation=Local;
		ButtonAction("huodong");
	}

}
