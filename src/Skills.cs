using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 战斗技能：子弹特效序号（0 普通子弹）和本局用掉的技能（技能id→次数）
/// </summary>
public class Skills : MonoBehaviour {
	public static int SuperBullet = 0;
	public static Dictionary<int,int> AllSkillUsed = new Dictionary<int,int>();

	//每局开始清零，结算时 MessionControl.thisOver 从技能格子里扣掉
	void Start () {
		SuperBullet = 0;
		AllSkillUsed.Clear();
	}
}
