/*
 * On Awake, copies this scene's inspector colours into static fields that other code reads; until
 * then the statics hold the same defaults.
 */
using UnityEngine;

/// <summary>
/// 特效开关：场景的环境色，僵尸离开染色区域后回到这里的颜色
/// </summary>
public class TeXiaoKaiGuan : MonoBehaviour {
	public static Color _EnvColor = new Color(0.48f, 0.48f, 0.48f, 1.0f);
	public static Color _EnvRimColor = new Color(0.7f, 0.55f, 0.25f, 1.0f);
	public Color EnvColor = new Color(0.48f, 0.48f, 0.48f, 1.0f);
	public Color EnvRimColor = new Color(0.7f, 0.55f, 0.25f, 1.0f);

	void Awake () {
		_EnvColor = EnvColor;
		_EnvRimColor = EnvRimColor;
	}
}
