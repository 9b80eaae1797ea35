/*
 * GetResult shows win or loss, the kill count and time, and the experience and money gained (zero
 * on a loss). Only on a win does it add the stage rewards to UserBo, level up through the
 * experience table, mark achievements done, add the drops, finish the first tutorial battle and
 * save achievements, gun parts and user info.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 结算面板：显示胜负；胜利时发关卡经验和钞票、按经验表升级、完成本关成就、发掉落，并记下首场战斗已完成
/// </summary>
public class ResultShow : MonoBehaviour {
	public static int[] Tags = new int[3];//本关成就id
	public static int[] states = new int[3];//本局完成的成就id，未完成为0
	public static bool succeed;
	public GameObject win;
	public GameObject lose;
	public UILabel expShow;
	public UILabel moneyShow;
	public UILabel killShow;
	public UILabel timeShow;

	void GetResult (short resultTag) {
		succeed = resultTag == 1;
		win.SetActive(succeed);
		lose.SetActive(!succeed);
		for (int i = 0; i < 3; i++)
			states[i] = succeed && i < MessionControl.Achieves.Count ? MessionControl.Achieves[i].id : 0;
		Show(killShow, MessionControl.kill_num.ToString());
		Show(timeShow, MessionControl.use_time_show);
		Show(expShow, "+" + (succeed ? LevelSelect.exp : 0));
		Show(moneyShow, "+" + (succeed ? LevelSelect.money : 0));
		if (!succeed)
			return;
		EsaySaveData es = EsaySaveData.Instance;
		UserBo ub = UserBo.ub;
		ub.userMoney += LevelSelect.money;
		ub.userExp += LevelSelect.exp;
		//经验表：等级→该级经验上限，满了升一级，余下的带到下一级
		Dictionary<int,int> table = es.userExp;
		// Levels up only while the next level exists in the table, so experience never carries
		// past the last level. Example: table {1:100, 2:200, 3:300}, level 1, experience 250 gives
		// level 2 with 150, then stops because 150 < 200.
		while (table.ContainsKey(ub.userLv) && table.ContainsKey(ub.userLv + 1) && ub.userExp >= table[ub.userLv]) {
			ub.userExp -= table[ub.userLv];
			ub.userLv++;
		}
		if (table.ContainsKey(ub.userLv))
			ub.userMaxExp = table[ub.userLv];
		for (int i = 0; i < 3; i++) {
			// 0 marks an empty slot and is skipped.
			if (states[i] != 0)
				es.Achievement[states[i]] = 1;
		}
		//掉落：5 钞票，6 金砖，7 枪械碎片（Id 为碎片id）
		foreach (itemPick p in itemPick.itemPickList) {
			switch (p.Type) {
			case 5:
				ub.userMoney += p.Count;
				break;
			case 6:
				ub.userVRmb += p.Count;
				break;
			case 7:
				// The first drop of a part creates an entry with count 0 before the drop is added.
				if (!UserGunParts.ulist.ContainsKey(p.Id)) {
					UserGunParts gp = new UserGunParts();
					gp.debrisId = p.Id;
					UserGunParts.ulist.Add(p.Id, gp);
				}
				UserGunParts.ulist[p.Id].count += p.Count;
				break;
			}
		}
		//新手第一场战斗（主菜单的 JuQingList.xszd[0]）打赢即完成
		if (JuQingList.xszd.ContainsKey(0) && JuQingList.xszd[0] == 0)
			JuQingList.SetJinDu(0);
		// The three saves run only on a win; the loss path returned earlier.
		es.SaveAchievement();
		es.SaveGunParts();
		es.SaveUserInfo();
	}

	void Show (UILabel label, string text) {
		if (label != null)
			label.text = text;
	}
}
