/*
 * Zombie behaviour. Each frame it moves toward the target; on arrival it either counts as having
 * got through and is destroyed, or bites the target's PlayerControl once a second. Damage that
 * takes Life to 0 or below adds a kill.
 */
using UnityEngine;

/// <summary>
/// 僵尸：每帧以 move_speed 走向目标；overDestroy 时到达即算进入一只并消失，否则每秒咬一口目标上的玩家；血量打光算击杀并消失
/// </summary>
public class EnemyControl : MonoBehaviour {
	public Transform player;//目标点
	public bool overDestroy;
	public int Life = 100;
	public int attack_hert = 10;
	public float move_speed = 1f;
	/// <summary>
	/// Set before Destroy, which only takes effect at the end of the frame, so a second hit in the
	/// same frame does not count another kill.
	/// </summary>
	private bool dead;
	private float nextdo;

	void Update () {
		if (dead || player == null)
			return;
		// MoveTowards never overshoots, so the exact equality test below is reached on arrival.
		transform.position = Vector3.MoveTowards(transform.position, player.position, move_speed * Time.deltaTime);
		if (transform.position != player.position) {
			transform.LookAt(player);
		} else if (overDestroy) {
			MessionJiShi.overDesNum++;
			Over();
		} else if (Time.time > nextdo) {
			nextdo = Time.time + 1f;
			PlayerControl pc = player.GetComponent<PlayerControl>();
			if (pc != null)
				pc.BeHert(attack_hert);
		}
	}

	//受到伤害（LuQiFire 等发 "BeHert"）
	public void BeHert (int hert) {
		if (dead)
			return;
		Life -= hert;
		if (Life <= 0) {
			MessionControl.kill_num++;
			Over();
		}
	}

	void Over () {
		dead = true;
		Destroy(gameObject);
	}
}
