/*
 * Holds the player's health and the shared weapon arrays. Start sets full health from UserBo when
 * available. A hit that would be fatal while a life can still be bought opens the buy-life panel
 * and holds the damage. Update settles the held damage once the panel closes.
 */
using UnityEngine;

/// <summary>
/// 玩家：两把枪（0 主手 1 副手）的伤害、模型、子弹、id、类型；血量和买命
/// </summary>
public class PlayerControl : MonoBehaviour {
	/// <summary>
	/// Each array has two slots: index 0 for the main hand, 1 for the off hand.
	/// </summary>
	public static int[] HERT = new int[2];
	public static int[] MOLDLEID = new int[2];
	public static int[] BULLET = new int[2];
	public static int[] GUNID = new int[2];
	public static int[] GUNTYPE = new int[2];
	public static bool isaimat;//是否在瞄准

	public int LIFE = 1000;
	public int OldLife;//满血
	public UISprite xuetiao;//血条
	public bool canbuylife = true;
	public GameObject lifeMes;//买命面板（LifeMes）
	public GameObject aim;//瞄准镜
	private int dying;//等待买命时挂起的致命伤害

	void Start () {
		if (UserBo.ub != null && UserBo.ub.userMaxHp > 0)
			LIFE = UserBo.ub.userMaxHp;
		OldLife = LIFE;
		isaimat = false;
	}

	//致命一击时若还能买命，先打开买命面板；放弃（canbuylife 为 false）才真正死亡
	public void BeHert (int hert) {
		if (LIFE <= 0 || dying > 0)
			return;
		// Damage is added to the mission total even when it is held back for the buy-life panel.
		MessionControl.hadhert += hert;
		if (LIFE - hert <= 0 && canbuylife && lifeMes != null) {
			dying = hert;
			lifeMes.SetActive(true);
			return;
		}
		LIFE -= hert;
		if (LIFE < 0)
			LIFE = 0;
		// Example: LIFE 250 of OldLife 1000 fills the bar to 0.25.
		xuetiao.fillAmount = (float)LIFE / OldLife;
	}

	void Update () {
		// When the panel closes with canbuylife false the player dies here; with it still true,
		// LIFE is left as it is and the held damage is dropped.
		if (dying > 0 && !lifeMes.activeSelf) {
			if (!canbuylife) {
				LIFE = 0;
				xuetiao.fillAmount = 0f;
			}
			dying = 0;
		}
	}

	//开关瞄准
	void AimAt () {
		isaimat = !isaimat;
		if (aim != null)
			aim.SetActive(isaimat);
	}
}
