using UnityEngine;

/// <summary>
/// 消息查看：当前查看的任务
/// </summary>
public class MsgCheck : MonoBehaviour
{
	public static int MissionID;
}
