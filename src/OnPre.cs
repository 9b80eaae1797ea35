/*
 * Runs one weapon entry in a list. GetMessage parses an underscore-separated id, position and
 * type; on the shop page it also loads stats, prices and a picture from the gun config. The entry
 * at position 0 becomes the current weapon through ChangeMenu's statics and shows its details.
 * ShowMessage copies the stats into the detail labels and, in the shop, picks which buy widgets
 * appear from the unlock level and the pay type. FixedUpdate dims the picture unless the entry
 * sits near world x 10.
 */
using System;
using UnityEngine;

public class OnPre : MonoBehaviour
{
	public int gunId;

	public int num;

	public int type;

	public Transform panl;

	public GameObject TOpGameObejct;

	public GameObject hadgun;

	public Vector3 vect;

	private float mubiao;

	public UITexture pic_;

	public UILabel text_;

	public UILabel M_name;

	public UILabel M_huoli;

	public UILabel M_danjia;

	public UILabel M_fuzhong;

	public UILabel M_bianjiao;

	public UILabel M_wending;

	public UILabel Lockneed;

	public UILabel guncount;

	public GameObject[] buyType;

	public UILabel[] buyneed;

	private string name_;

	private int huoli_;

	private int danjia_;

	private int fuzhong_;

	private float bianjiao_;

	private float wending_;

	public int goldbuy_;

	public int moneybuy_;

	private int paytype;

	private int locked;

	private int i;

	private bool dragflag;

	private void FixedUpdate()
	{
		// The window is 9.8 to 10.2, both ends excluded: an entry at x 10.1 is drawn white, one at
		// 10.3 is drawn at 40 percent grey.
		if (base.transform.position.x > 9.8f && base.transform.position.x < 10.2f)
		{
			this.pic_.color = Color.white;
		}
		else
		{
			this.pic_.color = new Color(0.4f, 0.4f, 0.4f, 1f);
		}
	}

	private void GetMessage(string str)
	{
		string[] fields = str.Split('_');
		this.gunId = int.Parse(fields[0]);
		this.num = int.Parse(fields[1]);
		this.type = int.Parse(fields[2]);
		// Outside the shop, the name and stats keep their earlier values and no picture is loaded.
		// fuzhong_, bianjiao_ and wending_ are not assigned anywhere in this class, so ShowMessage
		// prints them as 0.
		if (ChangeMenu.nowPageTag == "商城")
		{
			// Only the shop's string carries a fourth part, the pay type; on other pages three
			// parts are enough.
			this.paytype = int.Parse(fields[3]);
			this.name_ = ConfigOfGunBase.GunBase[this.gunId].gunName;
			this.huoli_ = ConfigOfGunBase.GunBase[this.gunId].fire;
			this.danjia_ = ConfigOfGunBase.GunBase[this.gunId].clips;
			this.goldbuy_ = ConfigOfGunBase.GunBase[this.gunId].payGold;
			this.moneybuy_ = ConfigOfGunBase.GunBase[this.gunId].payMoney;
			this.locked = ConfigOfGunBase.GunBase[this.gunId].gunClaimLv;
			this.pic_.mainTexture = (Resources.Load("gunspic/" + ConfigOfGunBase.GunBase[this.gunId].picId) as Texture2D);
		}
		Debug.Log("id:" + this.gunId + "    name:" + this.name_ + "    huoli:" + this.huoli_ + "    danjia:" + this.danjia_ + "    shijian:" + this.fuzhong_ + "    bianjiao:" + this.bianjiao_ + "    wending:" + this.wending_);
		this.text_.text = this.name_;
		// num is the entry's position; only the entry with num 0 becomes ChangeMenu's current
		// weapon when it loads.
		if (this.num == 0)
		{
			ChangeMenu.gunId = this.gunId;
			ChangeMenu.当前武器 = this;
			this.ShowMessage();
		}
	}

	public void ShowMessage()
	{
		this.M_name.text = this.name_;
		this.M_huoli.text = this.huoli_.ToString();
		this.M_danjia.text = this.danjia_.ToString();
		this.M_fuzhong.text = this.fuzhong_.ToString();
		this.M_bianjiao.text = this.bianjiao_.ToString();
		this.M_wending.text = this.wending_.ToString();
		if (ChangeMenu.nowPageTag == "商城")
		{
			// gunClaimLv is compared with the user level and also indexes JunXian.junxian, which
			// gives the rank name shown as the unlock requirement.
			if (this.locked > UserBo.ub.userLv)
			{
				this.buyType[0].SetActive(false);
				this.buyType[1].SetActive(false);
				this.buyType[2].SetActive(false);
				this.buyType[4].SetActive(false);
				this.hadgun.SetActive(false);
				this.Lockneed.text = "解锁:" + JunXian.junxian[this.locked].rankName;
				this.Lockneed.transform.parent.gameObject.SetActive(true);
			}
			else
			{
				this.Lockneed.transform.parent.gameObject.SetActive(false);
				// Pay type 1 shows only the money price in buyType[0] and 2 only the gold price in
				// buyType[1]; any other value shows both.
				if (this.paytype == 1)
				{
					this.buyType[0].SetActive(true);
					this.buyType[1].SetActive(false);
					this.buyType[2].SetActive(false);
					this.buyType[4].SetActive(false);
					this.hadgun.SetActive(false);
					this.buyneed[0].text = this.moneybuy_.ToString();
				}
				else if (this.paytype == 2)
				{
					this.buyType[0].SetActive(false);
					this.buyType[1].SetActive(true);
					this.buyType[2].SetActive(false);
					this.buyType[4].SetActive(false);
					this.hadgun.SetActive(false);
					this.buyneed[1].text = this.goldbuy_.ToString();
				}
				else
				{
					this.buyType[0].SetActive(true);
					this.buyType[1].SetActive(true);
					this.buyType[2].SetActive(false);
					this.buyType[4].SetActive(false);
					this.hadgun.SetActive(false);
					this.buyneed[0].text = this.moneybuy_.ToString();
					this.buyneed[1].text = this.goldbuy_.ToString();
				}
			}
		}
		else
		{
			// Outside the shop only buyType[4] is switched on; buyType[0] and buyType[1] keep
			// their last state.
			this.Lockneed.transform.parent.gameObject.SetActive(false);
			this.buyType[4].SetActive(true);
			this.buyType[2].SetActive(false);
			this.hadgun.SetActive(false);
		}
	}
}
