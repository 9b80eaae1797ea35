/*
 * Drives one building on the map grid: placing and moving it by drag, confirming or cancelling
 * placement, timed construction and upgrades, speeding up and selling. OnDrag asks btm for a valid
 * cell under the tile kinds of buildType, OnPress and the click steps save or free the footprint
 * 占格数 at nowVec through btm, and SuerBuild or CancelSelect end a placement. Saved records live in
 * HadBuildList.HList and are written through EsaySaveData, and currency lives in UserBo.ub. The
 * TimeShow coroutine counts TimeCunt down once per second and at zero finishes construction or
 * applies an upgrade, depending on hadbuild and upType.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class ColliderPut : MonoBehaviour {
	//建筑类型
	public enum Type_{
		主建筑,车,修饰建筑
	}
	public Type_ buildType;

	public TweenColor image;
	public GameObject[] BuildingImage;
	public CreatBuilding CB;

	/// <summary>
	/// Lookup key into BuildList.BList, built as buildId followed by level, e.g. buildId 8002 at
	/// level 3 gives "80023".
	/// </summary>
	public string key;
	public string _name;

	public int ID;
	public GameObject LvShow;

	public int nowLV;

	//是否已经建造
	public bool hadbuild;

	//是否正在升级中
	public bool isUpdating;

	public bool canmove = true;

	BoxCollider bcollider;

	public static int needGold;

	public UITexture MM_Logo;
	public GameObject directionObj;
	public GameObject suerObj;
	public GameObject timeObj;

	//初始位置
	Vector3 oldpoint;

	//当前位置
	public Vector2 nowVec;

	public AudioSource s_bt1;
	public AudioSource s_cancel;
	public AudioSource s_set;
	public AudioSource s_big_cancel;

	/// <summary>
	/// Click state: 0 idle, 1 buttons shown, 2 moving, where the next click places the building if
	/// btm.canBuild.
	/// </summary>
	[HideInInspector]/*编辑器隐藏*/public int clickStep;
	public UITexture[] pics;

	List<GameObject> obj=new List<GameObject>();

	public BuildTheMap btm;

	/// <summary>
	/// 建筑占格数
	/// </summary>
	public Vector2 占格数;

	public UILabel TimeTxt;
	public UISprite timeScal;

	/// <summary>
	/// 正在建造的临时图片组
	/// </summary>
	public Texture2D[] buildingIcons;

	/// <summary>
	/// Seconds left on the running timer; oldTime keeps its start value for the progress bar, and
	/// upType 1 marks the timer as an upgrade.
	/// </summary>
	public int TimeCunt;
	int oldTime;
	UITexture imageIcon;
	int upType;

	/// <summary>
	/// A new, unbuilt, movable building starts in move mode: its collider center goes to z -10 and
	/// the direction handles show; the z is set back to 10 wherever the building is fixed.
	/// </summary>
	void Awake()
	{
		bcollider = transform.GetComponent<BoxCollider>();
		imageIcon=image.GetComponent<UITexture>();
		oldpoint = transform.localPosition;
		if (!hadbuild&&canmove) {
			bcollider.center = new Vector3(bcollider.center.x, bcollider.center.y, -10f);
			directionObj.SetActive(true);
		}
	}

	/// <summary>
	/// Prepares a fresh placement at nowVec: checks the footprint, copies the cell into
	/// btm.saveVec, sets clickStep to 2 and tints pics green or red, skipping the recolour when the
	/// first picture already has that colour.
	/// </summary>
	void GetMes(string key_){
		key = key_;
		_name = BuildList.BList[key_].name;
		CB.LmCamera.SetActive(true);

		// Checks the footprint against the tile kinds OnDrag uses for this building type.
		btm.ChageCanBuild((int)nowVec.x, (int)nowVec.y, buildType == Type_.车 ? new List<int> { 3 } : buildType == Type_.修饰建筑 ? new List<int> { 1,4 } : new List<int> { 1,2}, 占格数);
		btm.saveVec = nowVec;

		clickStep = 2;

		if (btm.canBuild && pics[0].color != Color.green)
		{
			for (int i = 0; i < pics.Length; i++)
			{
				pics[i].color = Color.green;
				pics[i].GetComponent<TweenAlpha>().enabled = false;
				pics[i].alpha = 1f;
			}
		}
		else if (!btm.canBuild && pics[0].color != Color.red)
		{
			for (int i = 0; i < pics.Length; i++)
			{
				pics[i].color = Color.red;
				pics[i].GetComponent<TweenAlpha>().enabled = true;
			}
		}
	}

	/// <summary>
	/// On press, records the pointer offset for dragging and frees the footprint cells; on release,
	/// a valid spot is saved back at btm.saveVec and an unbuilt building shows the confirm buttons.
	/// </summary>
	void OnPress(bool T){
		if (canmove) {
			if (T) {
				btm.dic_point =Camera.main.ScreenToWorldPoint(Input.mousePosition)-transform.position;

				if (hadbuild||btm.canBuild) {
					btm.DeletBuild(占格数, nowVec);
				}
			} else {
				if (btm.canBuild) {
					nowVec=btm.saveVec;
					btm.SaveBuild(占格数,nowVec);
					if (hadbuild) {
						// A moved building rewrites its saved record and the map save only when
						// buildLv is 1 to 5 and the position actually changed.
						if (oldpoint != transform.localPosition) {
							oldpoint = transform.localPosition;
							switch (CreatBuilding.buildLv) {
							case 1:
							case 2:
							case 3:
							case 4:
							case 5:
								for (int i = 0; i < HadBuildList.HList.Count; i++) {
									if (HadBuildList.HList [i].id == ID) {
										HadBuildList.HList [i].longitude = (int)nowVec.x;
										HadBuildList.HList [i].latitude = (int)nowVec.y;
										break;
									}
								}
								EsaySaveData.Instance.SaveMapData ();
								break;
							default:
								break;
							}
						}
					} else {
						suerObj.SetActive(true);
					}
				} else {
					suerObj.SetActive(false);
				}
			}
		}
		// Runs on press and release alike, so camera dragging is re-enabled after OnDrag turned it
		// off during step 2.
		CameraRect.UserDrag = true;
	}

	/// <summary>
	/// Leaves move mode; an invalid spot snaps the building back to oldpoint. A new placement is
	/// destroyed after freeing any cells it held, while a built one saves its footprint at nowVec
	/// again and is locked.
	/// </summary>
	public void CancelSelect(){
		bcollider.center=new Vector3(bcollider.center.x,bcollider.center.y,10f);
		directionObj.SetActive(false);
		suerObj.SetActive(false);
		if (!btm.canBuild) {
			transform.localPosition=oldpoint;
		}
		transform.GetComponent<UIDragObject>().target=null;

		for (int i = 0; i < pics.Length; i++)
		{
			pics[i].GetComponent<TweenAlpha>().enabled = false;
			pics[i].color = new Color(0.3f, 0.65f, 0.8f, 1f);
			pics[i].alpha = 1f;
		}
		CB.LmCamera.SetActive(false);
		clickStep=0;
		CameraRect.UserDrag = true;
		if (!hadbuild&&canmove) {
			if (btm.canBuild) btm.DeletBuild(占格数,nowVec);
			Destroy(gameObject);
		} else {
			btm.SaveBuild(占格数,nowVec);
			canmove=false;
		}
	}

	/// <summary>
	/// 0 取消建造
	/// 1 确认建造
	/// </summary>
	public void SuerBuild(int _do){
		// Case 0 undoes the placement; case 1 commits it at btm.saveVec. Both then hide the
		// location camera, clear the selection and reset the tint.
		switch(_do){
		case 0:
			s_cancel.Play();
			if (hadbuild) {
				CancelSelect();	
				bcollider.center = new Vector3(bcollider.center.x, bcollider.center.y, 10f);
			} else {
				if (btm.canBuild) btm.DeletBuild(占格数,nowVec);
				Destroy(gameObject);
			}
			break;
		case 1:
			s_set.Play();
			nowVec=btm.saveVec;
			if (!hadbuild) {
				// Only buildLv 1 to 5 creates and saves a level-1 record locally and calls
				// HadDone; 21, 31, 41 and 51 send message 121 with cell coordinates reduced by a
				// per-level offset, e.g. cell (10, 9) at 31 is sent as (2, 2).
				switch (CreatBuilding.buildLv) {
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
					HadBuildList newHad = new HadBuildList ();
					newHad.buildId =BuildList.BList[key].buildId;
					newHad.buildLv = 1;
					newHad.longitude = (int)nowVec.x;
					newHad.latitude = (int)nowVec.y;
					// A new 主建筑 record stores 6 seconds of construction, matching the timer
					// HadDone starts; other types store 0.
					newHad.updateTime = buildType == Type_.主建筑 ? 6 : 0;
					EsaySaveData.Instance.AddBuild (newHad);
					CreatBuilding.ID = newHad.id;
					nowLV = newHad.buildLv;
					HadDone (true);
					break;
				case 21:
					SocketSend.SendMSG_121 (UserBo.ub.userId, BuildList.BList[key].buildId,(int)nowVec.x-2,(int)nowVec.y-2);
					break;
				case 31:
					SocketSend.SendMSG_121 (UserBo.ub.userId,  BuildList.BList[key].buildId,(int)nowVec.x-8,(int)nowVec.y-7);
					break;
				case 41:
					SocketSend.SendMSG_121 (UserBo.ub.userId, BuildList.BList[key].buildId,(int)nowVec.x-13,(int)nowVec.y-12);
					break;
				case 51:
					SocketSend.SendMSG_121 (UserBo.ub.userId, BuildList.BList[key].buildId,(int)nowVec.x-18,(int)nowVec.y-17);
					break;
				default:
					break;
				}
				// Marks the running timer as not an upgrade, so TimeShow skips the level-up
				// branch.
				upType = 2;
			}
			CB.oldObj = null;
			directionObj.SetActive(false);
			suerObj.SetActive(false);
			canmove = false;
			clickStep = 0;
			bcollider.center = new Vector3(bcollider.center.x, bcollider.center.y, 10f);
			oldpoint = transform.localPosition;
			btm.SaveBuild(占格数, nowVec);
			break;
		default:
			break;
		}
		CB.LmCamera.SetActive(false);
		CB.selectObj = null;
		CB.CloseButton();
		transform.GetComponent<UIDragObject>().target=null;
		for (int i = 0; i < pics.Length; i++)
		{
			pics[i].color = new Color(0.3f, 0.65f, 0.8f, 1f);
		}
	}

	/// <summary>
	/// On success a 主建筑 stays unbuilt and starts a 6-second countdown showing the first
	/// construction icon, and its buildId bumps one CreatBuilding counter; 修饰建筑 and 车 count as
	/// built at once. On failure a reconnect prompt is shown.
	/// </summary>
	void HadDone(bool T){
		if (T) {
			ID = CreatBuilding.ID;
			if (buildType == Type_.主建筑) {
				TimeCunt = 6;
				oldTime = TimeCunt;
				StartCoroutine ("TimeShow");
				imageIcon.mainTexture =buildingIcons[0];
				switch (BuildList.BList[key].buildId) {
				case 8001:
					CreatBuilding.dbyCount++;
					break;
				case 8002:
					CreatBuilding.haremCount++;
					break;
				case 8003:
					CreatBuilding.ckCount++;
					break;
				case 8004:
					CreatBuilding.bgcCount++;
					break;
				default:
					break;
				}
			} else if (buildType == Type_.修饰建筑 || buildType == Type_.车) {
				hadbuild = true;
			}
			XSZD.cando = true;
		} else {
			if (Localization.language == "中文") {
				PopupPanel.Ask (null, string.Empty, "网络连接失败，是否重新连接？");
			} else {
				PopupPanel.Ask (null, string.Empty, "Connect failed，ReConnect？");
			}
		}
	}

	#region Click Build

	/// <summary>
	/// A built building cycles clickStep: first click shows its buttons, second frees its cells and
	/// enters move mode, third places it if the spot is valid or plays the cancel sound.
	/// </summary>
	void OnClick(){
		if (hadbuild) {
			//建造完成的建筑物点击后可以操作
			if (isUpdating) {
				CB.ShowButton ("正在升级",gameObject);
			} else {
				switch(clickStep){
				case 0:
					// Passes the first four characters of key, e.g. "8002" from "80023".
					CB.ShowButton (key.Substring(0,4),gameObject);
					clickStep++;
					break;
				case 1:
					s_bt1.Play();
					canmove=true;
					CB.ShowButton (key.Substring(0,4),gameObject);
					transform.GetComponent<UIDragObject>().target=transform;
					CB.LmCamera.SetActive(true);
					bcollider.center=new Vector3(bcollider.center.x,bcollider.center.y,-10f);
					directionObj.SetActive(true);
					btm.DeletBuild(占格数,nowVec);
					btm.canBuild=true;
					clickStep++;
					break;
				case 2:
					if (btm.canBuild) {
						CB.LmCamera.SetActive(false);
						bcollider.center=new Vector3(bcollider.center.x,bcollider.center.y,10f);
						canmove=false;
						directionObj.SetActive(false);
						CB.CloseButton();
						transform.GetComponent<UIDragObject>().target=null;
						suerObj.SetActive(false);
						btm.SaveBuild(占格数,nowVec);
						clickStep=0;
						s_set.Play();
					}else{
						s_cancel.Play();
					}
					break;
				default:
					break;
				}
			}
		} else if (!canmove) {
			// Neither built nor movable means construction is still running, so the
			// under-construction buttons are shown.
			CB.ShowButton ("正在锻造",gameObject);
		}
	}

	void OnDrag(){
		if (clickStep == 2) {
			CameraRect.UserDrag=false;
		}
		if (canmove) {
			suerObj.SetActive(false);
			switch (buildType) {
			case Type_.主建筑:
				btm.OnDragMove(new List<int>{1,2}, 占格数, transform);
				break;
			case Type_.车:
				btm.OnDragMove(new List<int>{3},占格数,transform);
				break;
			case Type_.修饰建筑:
				btm.OnDragMove(new List<int>{1,4}, 占格数, transform);
				break;
			default:
				break;
			}
			// Recolours only when the validity changed, so the alpha tween is not restarted on
			// every drag event.
			if(pics[0]){
				if(btm.canBuild&&pics[0].color!=Color.green){
					for(int i=0;i<pics.Length;i++){
						pics[i].color=Color.green;
						pics[i].GetComponent<TweenAlpha>().enabled=false;
						pics[i].alpha=1f;
					}
				}else if(!btm.canBuild&&pics[0].color!=Color.red){
					for(int i=0;i<pics.Length;i++){
						pics[i].color=Color.red;
						pics[i].GetComponent<TweenAlpha>().enabled=true;
					}
				}
			}
		}
	}
	#endregion
	#region Time Show

	/// <summary>
	/// Updates the text and bar every second. The bar width is 1 - TimeCunt/oldTime; with oldTime
	/// 6, TimeCunt 4 gives 0.33 and the second icon, and TimeCunt 2 gives 0.67 and the third.
	/// Setting TimeCunt to 0 from outside ends the loop after the current wait.
	/// </summary>
	IEnumerator TimeShow(){
		timeObj.SetActive(true);
		while (TimeCunt>0) {
			TimeTxt.text = ConventTime.ConTime (TimeCunt);
			timeScal.transform.localScale=new Vector3(1f-TimeCunt/(oldTime*1f),1f,1f);
			if (!hadbuild) {
				if (timeScal.transform.localScale.x > 0.3f && timeScal.transform.localScale.x < 0.6f) {
					imageIcon.mainTexture = buildingIcons [1];
				} else if (timeScal.transform.localScale.x > 0.6f && timeScal.transform.localScale.x < 0.98f) {
					imageIcon.mainTexture = buildingIcons [2];
				}
			}
			yield return new WaitForSeconds (1);
			TimeCunt--;

		}
		timeObj.SetActive(false);
		// Construction end: shows the final icon, marks the building built, clears updateTime in
		// its record and saves.
		if (!hadbuild) {
			imageIcon.mainTexture = buildingIcons [3];
			hadbuild = true;
			for (int i = 0; i < HadBuildList.HList.Count; i++) {
				if (HadBuildList.HList [i].id == ID) {
					HadBuildList.HList [i].updateTime = 0;
				}
			}
			EsaySaveData.Instance.SaveMapData ();
		} else {
			if (upType == 1) {
				// Upgrading building 8001 raises CreatBuilding.buildLv and reloads the map scene
				// through Loading.
				if (BuildList.BList [key].buildId == 8001) {
					//大本营已升级，就应该增加大本营等级对应的等级上限值
					CreatBuilding.buildLv++;

					for (int i = 0; i < HadBuildList.HList.Count; i++) {
						if (HadBuildList.HList [i].id == ID) {
							HadBuildList.HList [i].updateTime = 0;
							HadBuildList.HList [i].buildLv++;
							nowLV = HadBuildList.HList [i].buildLv;
							break;
						}
					}
					EsaySaveData.Instance.SaveMapData ();
					Loading.SceneName = "map";
					Application.LoadLevel ("Loading");
				} else {
					for (int i = 0; i < HadBuildList.HList.Count; i++) {
						if (HadBuildList.HList [i].id == ID) {
							HadBuildList.HList [i].updateTime = 0;
							HadBuildList.HList [i].buildLv++;
							nowLV = HadBuildList.HList [i].buildLv;
							key =HadBuildList.HList[i].buildId+""+HadBuildList.HList[i].buildLv;
							Debug.Log("lx_upID" + HadBuildList.HList[i].buildId + "nowlv" + HadBuildList.HList[i].buildLv);
							break;
						}
					}
					// Shows only the level picture whose index plus one equals nowLV, e.g. level 2
					// shows index 1.
					for (int i = 0; i < BuildingImage.Length; i++) {
						if (i + 1 == nowLV) {
							BuildingImage [i].SetActive (true);
						} else {
							BuildingImage [i].SetActive (false);
						}
					}
					if (BuildList.BList [key].buildId == 8004) {
						CreatBuilding.jxkLv++;
					}
					//显示已经升级的界面

					CB.ShowBuildHadUp ();
					EsaySaveData.Instance.SaveMapData ();
				}
			}

		}
		isUpdating = false;
		if (CB.selectObj == gameObject) {
			CB.CloseButton ();
		}
	}
	#endregion

	void ReLoadMap(bool T){
		if (T) {
			Loading.SceneName = "map";
			Application.LoadLevel ("Loading");
		}
	}

	void CancelBuild(){
		Destroy (gameObject);
	}

	void SpeedBuild(){
		HadSpeedBuild(true);
	}

	void HadSpeedBuild(bool T){
		if (T) {
			//每剩30秒（不足30秒按30秒）一金砖，与加速提示一致
			UserBo.ub.userVRmb -= (TimeCunt + 29) / 30;
			EsaySaveData.Instance.SaveUserInfo ();
			TimeCunt = 0;
			
			Debug.Log("加速建筑");

			XSZD.cando = true;
		}
	}

	void UpBuild(){
		//升级建筑
		//首先判定是不是大本营
		//判定是否可以升级


		if(nowLV >= CreatBuilding.buildLv && BuildList.BList[key].buildId != 8001)
		{
			if (Localization.language == "中文") {
				PopupPanel.Ask (null, string.Empty, "升级大本营提升其他建筑等级上限");
			} else {
				PopupPanel.Ask (null, string.Empty, "Upgrades base increased other building level cap");
			}
			return;
		}
		upType=1;
		HadUped(true);
	}
	void HadUped(bool T){

		if (T) {
			// Cost comes from the next level's entry: updateType 1 takes updateCash from
			// userMoney, otherwise updateGold from userVRmb.
			string nextKey=BuildList.BList [key].buildId+""+(nowLV+1);
			
			if (BuildList.BList [nextKey].updateType == 1) {
				UserBo.ub.userMoney -= BuildList.BList[nextKey].updateCash;
			} else {
				UserBo.ub.userVRmb -= BuildList.BList[nextKey].updateGold;
			}
			EsaySaveData.Instance.SaveUserInfo();
			TimeCunt = 4;
			isUpdating = true;
			CancelSelect();
			oldTime = TimeCunt;
			// Stops any countdown started by name before starting the 4-second upgrade timer, so
			// only one runs.
			StopCoroutine("TimeShow");
			StartCoroutine("TimeShow");
			XSZD.cando = true;
		}
	}

	/// <summary>
	/// Zeroing TimeCunt lets a running TimeShow leave its loop and run its completion branch.
	/// </summary>
	void CancelUp(){
		TimeCunt =0;
		isUpdating = false;
	}

	void SellBuild(){
		//出售建筑
		HadSellBuild(true);
	}
	void HadSellBuild(bool T){
		if (T) {
			// Refunds the price of the current level's entry to userVRmb, then removes the save
			// record, frees the cells and destroys the object.
			UserBo.ub.userVRmb += BuildList.BList [key].price;
			EsaySaveData.Instance.SaveUserInfo ();
			EsaySaveData.Instance.DeletBuild (ID);
			btm.DeletBuild (占格数, nowVec);
			Destroy (gameObject);
		}
	}

	//读取存储的状态
	void BigenState(int id_){

		ID = id_;
		for(int i=0;i<HadBuildList.HList.Count;i++){
			if (HadBuildList.HList [i].id == id_) {
				nowLV=HadBuildList.HList[i].buildLv;
				key = HadBuildList.HList [i].buildId + "" + HadBuildList.HList [i].buildLv;
				if (HadBuildList.HList [i].updateTime >0) {
					imageIcon.mainTexture =buildingIcons[0];
					hadbuild=false;
					TimeCunt=HadBuildList.HList[i].updateTime;
					oldTime=TimeCunt;
					isUpdating = true;


					StartCoroutine ("TimeShow");
				} else {
					hadbuild=true;
					isUpdating = false;
				}
				btm.saveVec=new Vector2(HadBuildList.HList[i].longitude,HadBuildList.HList[i].latitude);
				break;
			}
		}
		_name = BuildList.BList [key].name;
		canmove=false;
		directionObj.SetActive(false);
		bcollider.center=new Vector3(bcollider.center.x,bcollider.center.y,10f);
		oldpoint = transform.localPosition;
		transform.GetComponent<UIDragObject>().target=null;
		OnDrag();
		// Takes the saved cell through btm.saveVec and marks the footprint occupied before the
		// pictures get their idle tint.
		nowVec=btm.saveVec;
		btm.SaveBuild(占格数,nowVec);
		for (int i = 0; i < pics.Length; i++)
		{
			pics[i].color = new Color(0.3f, 0.65f, 0.8f, 1f);
		}

		Debug.Log("主建筑等级："+CreatBuilding.buildLv);

		if (_name == "大本营") {
			for (int i = 0; i < BuildingImage.Length; i++) {
				if (nowLV == i + 1) {
					BuildingImage [i].SetActive (true);
				} else {
					BuildingImage [i].SetActive (false);
				}
			}
		}
	}
}
