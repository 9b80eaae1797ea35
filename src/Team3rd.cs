/*
 * Keeps the team in three-slot static arrays; playerId and playerName start as references to those
 * same arrays, not copies.
 */
using UnityEngine;

/// <summary>
/// 三人组队：打开方式、各位置的好友和当前选的位置；队伍存在静态数组里，面板显示前收到的 303 应答也能看到
/// </summary>
public class Team3rd : MonoBehaviour
{
	public static string nowtype = string.Empty;
	public static int[] teamId = new int[3];
	public static string[] teamName = new string[3];
	public int[] playerId = teamId;
	public string[] playerName = teamName;
	public int nowPoint;
}
