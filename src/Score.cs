using UnityEngine;

/// <summary>
/// 战斗得分：上一次显示的分数
/// </summary>
public class Score : MonoBehaviour {
	public static int OldScore;
}
