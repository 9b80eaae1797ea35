/*
 * Shows the stamina panel and lets the player buy stamina with gold bricks. showUserPower fills
 * the purchase count, price, stamina and fill-bar labels on enable and after a purchase.
 * FixedUpdate refreshes the count, bar and recovery text every physics step, taking the countdown
 * from the dajishi label. HuiFu_Click checks the balance, and HuiFu spends powerCostGold, adds
 * powerAddValue and saves. A failed check opens a PopupPanel dialog whose confirm calls GoinVIP or
 * Zhuanshi on this object.
 */
using UnityEngine;

public class UserPower : MonoBehaviour
{
	public GameObject[] Powers;

	public UISprite powers_;

	public UILabel Huifu;

	public UILabel Gold;

	public GameObject Buttons;

	public GameObject TIli;

	public MainMenu menu_;

	public UILabel dajishi;

	public UILabel cishu;

	public UILabel tiligeshu;

	public UILabel addtili;

	public static int addPowerTime;

	public CreatBuilding cb;

	private void OnEnable()
	{
		this.showUserPower();
	}

	private void showUserPower()
	{
		// Every text has a Chinese and an English form, chosen by comparing Localization.language
		// with the Chinese language name.
		if (Localization.language == "中文")
		{
			this.cishu.text = "今日还可购买" + UserPower.addPowerTime + "次";
		}
		else
		{
			this.cishu.text = UserPower.addPowerTime + " times left today";
		}
		// When stamina is full, Gold keeps whatever text it had; the price is written only while
		// stamina can still rise.
		if (UserBo.ub.userPower >= UserBo.ub.userMPower)
		{
			if (Localization.language == "中文")
			{
				this.Huifu.text = "你的体力已满.";
			}
			else
			{
				this.Huifu.text = "Your SP is full";
			}
		}
		else
		{
			this.Gold.text = string.Empty + UserHpList.powerCostGold;
		}
		this.tiligeshu.text = UserBo.ub.userPower + "/" + UserBo.ub.userMPower;
		if (Localization.language == "中文")
		{
			this.addtili.text = "+" + UserHpList.powerAddValue + "体力";
		}
		else
		{
			this.addtili.text = "+" + UserHpList.powerAddValue + "SP";
		}
		// Casting to float before dividing keeps the fraction: 30 of 60 gives 0.5, where integer
		// division would give 0 until full.
		this.powers_.fillAmount = (float)UserBo.ub.userPower / UserBo.ub.userMPower;
	}

	private void FixedUpdate()
	{
		if (UserBo.ub.userPower < UserBo.ub.userMPower)
		{
			if (Localization.language == "中文")
			{
				// The countdown text is copied from dajishi, which this class does not set.
				this.Huifu.text = "您的体力将在" + this.dajishi.text + "后恢复1点";
			}
			else
			{
				this.Huifu.text = "Restore 1 SP after " + this.dajishi.text;
			}
			this.tiligeshu.text = UserBo.ub.userPower + "/" + UserBo.ub.userMPower;
			this.powers_.fillAmount = (float)UserBo.ub.userPower / UserBo.ub.userMPower;
		}
		else
		{
			this.tiligeshu.text = UserBo.ub.userPower + "/" + UserBo.ub.userMPower;
			this.powers_.fillAmount = (float)UserBo.ub.userPower / UserBo.ub.userMPower;
			if (Localization.language == "中文")
			{
				this.Huifu.text = "你的体力已满.";
			}
			else
			{
				this.Huifu.text = "Your SP is full";
			}
		}
	}

	private void HuiFu_Click()
	{
		UserPower.addPowerTime = 10;
		if (UserPower.addPowerTime <= 0)
		{
			if (Localization.language == "中文")
			{
				PopupPanel.Ask(base.gameObject, "GoinVIP", "恢复次数不够,提高VIP等级可以增加恢复次数，是否要升级VIP？");
			}
			else
			{
				PopupPanel.Ask(base.gameObject, "GoinVIP", "Not enough retore times. Get more restore times after VIP level upgraded？");
			}
			return;
		}
		// The balance must exceed the cost: with a price of 50, a balance of exactly 50 opens the
		// buy-bricks prompt instead.
		if (UserBo.ub.userVRmb > UserHpList.powerCostGold)
		{
			this.HuiFu(true);
		}
		else if (Localization.language == "中文")
		{
			PopupPanel.Ask(base.gameObject, "Zhuanshi", "你的金砖数量不足,是否需要前去购买金砖?");
		}
		else
		{
			PopupPanel.Ask(base.gameObject, "Zhuanshi", "Not enough GB, confirm to go to purchase GB?");
		}
	}

	private void GoinVIP()
	{
		// Opens CreatBuilding's activity entry 2 and hides this panel.
		this.cb.HuoDongRK(2);
		base.gameObject.SetActive(false);
	}

	private void Zhuanshi()
	{
		this.TIli.SetActive(false);
		this.menu_.JinItem2();
	}

	private void HuiFu(bool T)
	{
		if (T)
		{
			// Stamina is not capped at the maximum: 55 + 10 with a maximum of 60 gives 65, and the
			// bar then passes full.
			UserBo.ub.userVRmb -= UserHpList.powerCostGold;
			GameObject.Find("AudioCash").transform.audio.Play();
			UserBo.ub.userPower += UserHpList.powerAddValue;
			EsaySaveData.Instance.SaveUserInfo();
			this.showUserPower();
		}
		else if (Localization.language == "中文")
		{
			// The retry dialog reruns HuiFu_Click, so every check is made again.
			PopupPanel.Ask(base.gameObject, "HuiFu_Click", "网络连接失败，是否重新连接？");
		}
		else
		{
			PopupPanel.Ask(base.gameObject, "HuiFu_Click", "Network connection failed. Retry now?");
		}
	}
}
