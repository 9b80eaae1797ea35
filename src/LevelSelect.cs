using UnityEngine;

/// <summary>
/// 关卡选择：当前关卡id及其通关奖励
/// </summary>
public class LevelSelect : MonoBehaviour {
	/// <summary>
	/// Static, so these keep their values across scenes until set again. ResultShow pays out exp
	/// and money.
	/// </summary>
	public static int nowID;//当前关卡
	public static int exp;//通关经验
	public static int money;//通关钞票
}
