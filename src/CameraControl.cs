using UnityEngine;

/// <summary>
/// 战斗镜头：自动战斗开关
/// </summary>
public class CameraControl : MonoBehaviour {
	public static bool AutoFight;
}
