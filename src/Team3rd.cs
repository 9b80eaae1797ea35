using UnityEngine;

/// <summary>
/// 三人组队：打开方式、各位置的好友和当前选的位置
/// </summary>
public class Team3rd : MonoBehaviour
{
	public static string nowtype = string.Empty;
	public int[] playerId = new int[3];
	public string[] playerName = new string[3];
	public int nowPoint;
}
