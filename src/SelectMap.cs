/*
 * Runs a level-select screen and keeps the chosen level in statics that other screens read.
 * OnEnable finds the level class whose range holds the player's level. Start sizes the panel,
 * defaults to the player's drama level and may open a grenade offer and a one-off gun offer.
 * ZhuXian and ZhiXian record the task type, level and rewards, fill ReadyInGame.gameID and open
 * shows[1]. BuyT spends gold bricks on the offered gun.
 */
using UnityEngine;

public class SelectMap : MonoBehaviour
{
	public static int taskType;

	public static int SceneID;

	public static int nowGuanka = 1;

	public static int guankaID;

	public static int Getmoney;

	public static int GetExp;

	public GameObject[] shows;

	public UIPanel panel;

	public static int nowClassLv;

	public GameObject BuyGrenade;

	public GameObject Tgun;

	public UITexture Tgunpic;

	public UILabel TgunName;

	public UILabel Tnum;

	public static int TgunId;

	private float point;

	public static int rewardid;

	private void OnEnable()
	{
		// The first class whose min–max range holds the level wins; if none does, nowClassLv keeps
		// its previous value.
		for (int i = 0; i < ClassLv.classlv.Count; i++)
		{
			if (ClassLv.classlv[i].minLv <= UserBo.ub.userLv && ClassLv.classlv[i].maxLv >= UserBo.ub.userLv)
			{
				SelectMap.nowClassLv = ClassLv.classlv[i].classLv;
				Debug.Log("   玩家等级   " + UserBo.ub.userLv + "   关卡级别    " + SelectMap.nowClassLv);
				break;
			}
		}
		Debug.Log(ClassLv.classlv.ToString());
	}

	private void Start()
	{
		// The panel takes 550 of every 640 pixels of height and is centred vertically: at height
		// 1280 it is 1100 tall with y = -(1280 - 1100) / 2 = -90.
		float panelHeight = 550 * Screen.height / 640f;
		this.panel.SetRect(0f, -(Screen.height - panelHeight) * 0.5f, Screen.width, panelHeight);
		int userDramaId = UserBo.ub.userDramaId;
		SelectMap.taskType = 1;
		SelectMap.nowGuanka = userDramaId;
		Debug.Log(userDramaId + "   zhuxianID");
		// The offer needs tutorial step above 12, more than 86400 seconds since the saved oldTime
		// (the difference is divided by 1000, so both are milliseconds), and fewer than one
		// grenade or blood pack. Once the tutorial check passes, long.Parse throws if oldTime is
		// not a number.
		if (PlayerPrefs.GetInt("TeachStep") > 12 && (ConventTime.GetNowTimeSeconds() - long.Parse(PlayerPrefs.GetString("oldTime") + string.Empty)) / 1000L > 86400L && (PlayerPrefs.GetInt("GrenableNum") < 1 || PlayerPrefs.GetInt("BloodNum") < 1))
		{
			this.BuyGrenade.SetActive(true);
		}
		// The gun offer appears only for a nonzero TgunId that the user does not own yet, and only
		// after tutorial step 13.
		if (SelectMap.TgunId != 0 && !ConfigOfGunBase.UserGunType.ContainsKey(SelectMap.TgunId) && PlayerPrefs.GetInt("TeachStep") > 13)
		{
			this.TgunName.text = ConfigOfGunBase.GunBase[SelectMap.TgunId].gunName;
			this.Tnum.text = ConfigOfGunBase.GunBase[SelectMap.TgunId].payGold.ToString();
			this.Tgunpic.mainTexture = (Resources.Load("gunspic/" + ConfigOfGunBase.GunBase[SelectMap.TgunId].picId) as Texture2D);
			this.Tgun.SetActive(true);
		}
	}

	private void CloseT()
	{
		this.Tgun.SetActive(false);
		// Clearing TgunId stops a later Start from offering the gun again.
		SelectMap.TgunId = 0;
	}

	private void BuyT()
	{
		// The check is strictly less-than, so a balance equal to the price is enough.
		if (UserBo.ub.userVRmb < ConfigOfGunBase.GunBase[SelectMap.TgunId].payGold)
		{
			PopupPanel.Ask(null, string.Empty, "你的金砖数量不足.");
		}
		else
		{
			UserBo.ub.userVRmb -= ConfigOfGunBase.GunBase[SelectMap.TgunId].payGold;
			EsaySaveData.Instance.SaveUserInfo();
			ConfigOfGunBase.BuyGun(SelectMap.TgunId);
			this.Tgun.SetActive(false);
			SelectMap.TgunId = 0;
		}
	}

	private void ZhuXian(int zhuxianID)
	{
		SelectMap.taskType = 1;
		SelectMap.nowGuanka = zhuxianID;
		// rewardId indexes both the experience and the cash reward tables; an id missing from any
		// of the three tables throws.
		SelectMap.rewardid = GameInfo.DicGameInfo[zhuxianID].rewardId;
		SelectMap.GetExp = Reward.rewardExp[SelectMap.rewardid].rewardNum;
		SelectMap.Getmoney = Reward.rewardCash[SelectMap.rewardid].rewardNum;
		// Slots hold the user's drama id, the user id and a mode of 1; the rest are zero. ZhiXian
		// uses mode 2 and task type 3.
		ReadyInGame.gameID = new int[]
		{
			UserBo.ub.userDramaId,
			UserBo.ub.userId,
			1,
			0,
			0,
			0,
			0,
			0
		};
		this.shows[1].SetActive(true);
	}

	private void ZhiXian(int zhixianID)
	{
		SelectMap.taskType = 3;
		SelectMap.nowGuanka = zhixianID;
		SelectMap.rewardid = GameInfo.DicGameInfo[zhixianID].rewardId;
		SelectMap.GetExp = Reward.rewardExp[SelectMap.rewardid].rewardNum;
		SelectMap.Getmoney = Reward.rewardCash[SelectMap.rewardid].rewardNum;
		ReadyInGame.gameID = new int[]
		{
			UserBo.ub.userDramaId,
			UserBo.ub.userId,
			2,
			0,
			0,
			0,
			0,
			0
		};
		this.shows[1].SetActive(true);
	}

	private void ShangJin(int shangjinID)
	{
	}
}
