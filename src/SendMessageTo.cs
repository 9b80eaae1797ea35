using UnityEngine;

/// <summary>
/// 地图上的关卡点，inter 为该点的关卡id
/// </summary>
public class SendMessageTo : MonoBehaviour {
	public int inter;
}
