/*
 * Inspector colours for one area, defaulting to the same values as TeXiaoKaiGuan's environment
 * colours.
 */
using UnityEngine;

/// <summary>
/// 染色区域：僵尸进入后身体和边缘光渐变成这里的颜色
/// </summary>
public class ZombieColorArea : MonoBehaviour {
	public Color AreaColor = new Color(0.48f, 0.48f, 0.48f, 1.0f);
	public Color RimColor = new Color(0.7f, 0.55f, 0.25f, 1.0f);
}
