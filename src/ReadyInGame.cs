/*
 * Static array of eight values sent to the server when entering a stage.
 */
using UnityEngine;

/// <summary>
/// 进入战斗前的准备：发给服务器的进关参数（关卡、玩家id、类型...）
/// </summary>
public class ReadyInGame : MonoBehaviour {
	public static int[] gameID = new int[8];
}
