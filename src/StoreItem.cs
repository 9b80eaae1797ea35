/*
 * Shows and sells one store entry. GetMes parses "location_id", looks up StoreList.Dic[id] and
 * fills the labels and icon by category: 1 shows two extra labels, 2 is a gift, 3 a gun, 4 a skill
 * and 5 cash. BuyThis hands gifts to the top-up object through static fields. For other categories
 * it compares userVRmb with the price and either prompts a top-up or calls HadBuy. ZhifuResult
 * receives the payment outcome, HadBuy grants the goods and saves, and HadBuyGift unpacks a gift
 * package.
 */
using UnityEngine;
using System.Collections.Generic;
public class StoreItem : MonoBehaviour {
	public UILabel[] labels;
	public UITexture icon;
	/// <summary>
	/// Key into StoreList.Dic, set only by GetMes.
	/// </summary>
	private int id;
	/// <summary>
	/// Category number from GetMes; FixedUpdate, BuyThis and HadBuy all branch on it.
	/// </summary>
	private int location;
	static Dictionary<string,int> ux;
	float nowtime;
	public GameObject chongzhi;
	
	public void GetMes(string str){
		// Expects "location_id" with two integers. int.Parse throws on anything else, and any
		// further parts are ignored.
		string[] strs = str.Split ('_');
		location = int.Parse (strs [0]);
		id = int.Parse (strs [1]);
		switch(location){
		case 1:
			labels[6].gameObject.SetActive(true);
			labels[7].gameObject.SetActive(true);
			break;
		case 2:
			if(Localization.language == "中文"){
				labels[0].text = "【礼包】";
			}else{
				labels[0].text = "[Gift]";
			}
			Debug.Log("包裹内容："+StoreList.Dic[id].package);
			labels[1].text = StoreList.Dic[id].title;
			// A limit above 0 shows, for example, 8 as "8折"; a limit of 0 or less shows nothing.
			if(StoreList.Dic[id].limit >0){
				labels[2].text = StoreList.Dic[id].limit+"折";
			}else{
				labels[2].text = "";
			}
			labels[5].transform.parent.GetComponent<UISprite>().enabled=false;
			labels[3].text =   StoreList.Dic[id].desc;
			icon.mainTexture = Resources.Load("Others/gift") as Texture2D;
			labels[4].parent.gameObject.SetActive(false);
			labels[5].text = StoreList.Dic[id].gold+"元";
			break;
		case 3:
			// A gun the user already owns removes this entry from the grid instead of showing it.
			if(ConfigOfGunBase.UserGunType.ContainsKey(int.Parse(StoreList.Dic[id].iteamid))){
				Destroy(this.gameObject);
				return;
			}
			if(Localization.language == "中文"){
				labels[0].text = "【枪械】";
			}else{
				labels[0].text = "[Firearms]";
			}
			labels[4].parent.gameObject.SetActive(false);
			// iteamid must parse to a key present in ConfigOfGunBase.GunBase, or the lookup
			// throws.
			labels[1].text = ConfigOfGunBase.GunBase[int.Parse(StoreList.Dic[id].iteamid)].gunName;
			labels[2].text = "x"+StoreList.Dic[id].count;
			labels[3].text = ConfigOfGunBase.GunBase[int.Parse(StoreList.Dic[id].iteamid)].gunContent;
			labels[5].text = "x"+StoreList.Dic[id].gold;
			icon.mainTexture = Resources.Load("gunspic/"+ConfigOfGunBase.GunBase[int.Parse(StoreList.Dic[id].iteamid)].picId) as Texture2D;
			icon.SetDimensions(100,50);
			break;
		case 4:
			if(Localization.language == "中文"){
				labels[0].text = "【技能】";
				// The owned count is written only when the skill is already in UList. Otherwise
				// labels[4] keeps its previous text.
				if(UserHadSkill.UList.ContainsKey(int.Parse(StoreList.Dic[id].iteamid))){
				labels[4].text = "拥有:"+UserHadSkill.UList[int.Parse(StoreList.Dic[id].iteamid)].count;
				}
			}else{
				labels[0].text = "[Skill]";
				if(UserHadSkill.UList.ContainsKey(int.Parse(StoreList.Dic[id].iteamid))){
					labels[4].text = "Had:"+UserHadSkill.UList[int.Parse(StoreList.Dic[id].iteamid)].count;
				}
			}
			labels[1].text = SkillList.SkillsDic[int.Parse(StoreList.Dic[id].iteamid)].name;
			labels[2].text = "x"+StoreList.Dic[id].count;
			labels[3].text = SkillList.SkillsDic[int.Parse(StoreList.Dic[id].iteamid)].des;
			labels[5].text = "x"+StoreList.Dic[id].gold;
			// The item id also serves as the texture name under Skills/ in Resources.
			icon.mainTexture = Resources.Load("Skills/"+StoreList.Dic[id].iteamid) as Texture2D;
			break;
		case 5:
			if(Localization.language == "中文"){
				labels[0].text = "【钞票】";
				labels[4].text = "拥有:"+UserBo.ub.userMoney;
			}else{
				labels[0].text = "[Cash]";
				labels[4].text = "Had:"+UserBo.ub.userMoney;
			}
			icon.mainTexture = Resources.Load("Others/money") as Texture2D;
			labels[1].text = StoreList.Dic[id].title;
			labels[3].text = StoreList.Dic[id].desc;
			labels[2].text = "x"+StoreList.Dic[id].count;
			labels[5].text = "x"+StoreList.Dic[id].gold;
			break;
		}
	}
	//刷新
	public void FixedUpdate(){
		if(location == 1){
		}else if(location ==5){
			if(Localization.language == "中文"){
				labels[4].text = "拥有:"+UserBo.ub.userMoney;
			}else{
				labels[4].text = "Had:"+UserBo.ub.userMoney;
			}
		}
	}

	void BuyThis(){
		if (location == 2) {
			Debug.Log("礼包key："+StoreList.Dic[id].iteamid);

			// Drops the first character of iteamid to get the payment id, so "g123" gives "123".
			// An empty iteamid makes the length argument negative, and Substring throws.
			string goldid = StoreList.Dic[id].iteamid.Substring(1,StoreList.Dic[id].iteamid.Length-1);
			// Static fields pass the id, price and name to the top-up flow before ChongGold is
			// sent. quan_ is shown here and hidden again in ZhifuResult.
			GoldContents.goldID=goldid;
			GoldContents.price=StoreList.Dic[id].gold.ToString();
			GoldContents.goodsName=StoreList.Dic[id].title.ToString();
			ChongzhiResult.ChongzhiObj = this.gameObject;
			chongzhi.SendMessage("ChongGold");
			ShuJuQingQiu.quan_.SetActive(true);

		}else{
			// For example, userVRmb 50 against gold 80 prompts a top-up, while userVRmb 80 or more
			// buys.
			if (UserBo.ub.userVRmb < StoreList.Dic [id].gold) {
				if(Localization.language == "中文"){
					// The Chinese prompt passes chongzhi and "Jinruchongzhi" to PopupPanel.Ask.
					// The English prompt only shows a message with no target.
					PopupPanel.Ask(chongzhi,"Jinruchongzhi","金砖不足,是否前往充值？");
				}else{
					PopupPanel.Ask(null,"","Need more gold.");
				}
			} else {
				HadBuy(true);	
			}
		}
	}

	void ZhifuResult(string str){
		ShuJuQingQiu.quan_.SetActive(false);
		// "1" means paid. Any other string shows a failure and grants nothing.
		if (str == "1") {
			HadBuy(true);
		}else{
			Huodong_MsgBar.myText = "购买失败!!!";
		}
	}
	/// <summary>
	/// Currency is deducted here only for categories 3, 4 and 5. A gift (2) is paid through the
	/// top-up flow, and category 1 deducts nothing.
	/// </summary>
	void HadBuy(bool T){
		if (T) {
			if(Localization.language == "中文"){
			Huodong_MsgBar.myText = "成功购买了:"+labels[3].text;}
			else{
			Huodong_MsgBar.myText = "Buy success!!!";}
			switch (location) {
			case 3:
				// The entry shrinks to zero scale at once, because it is removed from Dic and the
				// grid is rebuilt right after.
				transform.localScale = new Vector3(0,0,0);
				if(!ConfigOfGunBase.UserGunType.ContainsKey(int.Parse(StoreList.Dic[id].iteamid))){
				ConfigOfGunBase.BuyGun(int.Parse(StoreList.Dic[id].iteamid));
				}
				UserBo.ub.userVRmb-= StoreList.Dic[id].gold;
				// The key is removed before HadGetMes is sent, so the rebuilt grid leaves this gun
				// out. The message goes to the object three parents up.
				StoreList.Dic.Remove(id);
				transform.parent.parent.parent.SendMessage("HadGetMes",true);
				break;
			case 5:
				// count is added to userMoney and gold is taken from userVRmb; for example, count
				// 1000 and gold 10.
				UserBo.ub.userMoney+= StoreList.Dic[id].count;
				UserBo.ub.userVRmb-= StoreList.Dic[id].gold;
				break;
			case 2:
				HadBuyGift(true);
				break;
			case 4:
			case 1:
				if(location == 4){
					if(UserHadSkill.UList.ContainsKey(int.Parse(StoreList.Dic[id].iteamid))){
						// Buying a skill adds count to an existing entry, or creates a new one
						// with skillSlot 0.
						UserHadSkill.UList[int.Parse(StoreList.Dic[id].iteamid)].count+= StoreList.Dic[id].count;
					}else{
						UserHadSkill uh = new UserHadSkill();
						uh.skillId = int.Parse(StoreList.Dic[id].iteamid);
						uh.count=StoreList.Dic[id].count;
						uh.skillSlot=0;
						UserHadSkill.UList.Add(int.Parse(StoreList.Dic[id].iteamid),uh);
					}
					UserBo.ub.userVRmb-= StoreList.Dic[id].gold;
				}
			
				if(Localization.language == "中文"){
				labels[4].text = "拥有:"+UserHadSkill.UList[int.Parse(StoreList.Dic[id].iteamid)].count;
				}else{
				labels[4].text = "Had:"+UserHadSkill.UList[int.Parse(StoreList.Dic[id].iteamid)].count;
				}
				EsaySaveData.Instance.SaveHadSkills();
				// GetMes runs again to refresh this entry's labels in place.
				GetMes(location+"_"+id);
				break;
			default:
				break;
			
			}
			// SaveUserInfo runs for every category after the switch, including gifts, which have
			// already saved.
			EsaySaveData.Instance.SaveUserInfo();
		}
	}

	public void HadBuyGift(bool T){
		if (T) {
			// Entries are split by '#' and each has the form "type_id_count"; for example, "4_7_3"
			// adds 3 of skill 7. The types are 2 gun parts, 3 gun (count ignored), 4 skill, 5
			// userMoney and 6 userVRmb, and other types are skipped. Each entry needs three
			// numeric parts, or the indexing or int.Parse throws.
			string[] packageIts = StoreList.Dic[id].package.Split('#');
			string[] its;
			for(int i = 0;i<packageIts.Length;i++){
				its = packageIts[i].Split('_');
				int iid = int.Parse(its[1]);
				int icount = int.Parse(its[2]);
				switch(its[0]){
				case"2":
					if(UserGunParts.ulist.ContainsKey(iid)){
						UserGunParts.ulist[iid].count+= icount;
					}else{
						UserGunParts gp = new UserGunParts();
						gp.debrisId=iid;
						gp.count=icount;
						UserGunParts.ulist.Add(iid,gp);
					}
					break;
				case"3":
					if(!ConfigOfGunBase.UserGunType.ContainsKey(iid)){
						ConfigOfGunBase.BuyGun(iid);
					}
					break;
				case"4":
					if(UserHadSkill.UList.ContainsKey(iid)){
						UserHadSkill.UList[iid].count+= icount;
					}else{
						// A skill created here keeps skillSlot at its default 0.
						UserHadSkill us = new UserHadSkill();
						us.skillId=iid;
						us.count=icount;
						UserHadSkill.UList.Add(iid,us);
					}
					break;
				case"5":
					UserBo.ub.userMoney+= icount;
					break;
				case"6":
					UserBo.ub.userVRmb+=icount;
					break;
				}
			}
		
		EsaySaveData.Instance.SaveUserInfo();
		EsaySaveData.Instance.SaveGunParts();
		EsaySaveData.Instance.SaveHadSkills();
		
		}
	}

}
