using UnityEngine;

/// <summary>
/// 玩家装备的枪：主手、副手（0 为未装备）
/// </summary>
public class UserGuns : MonoBehaviour {
	public static int zhushouID;
	public static int fushouID;
}
