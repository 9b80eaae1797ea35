/*
 * Messages the player received, in a static dictionary keyed by message id.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家收到的留言，按留言id索引
/// </summary>
public class GetMessage {
	public string message;
	public string fromUserName;
	public string date;
	public static Dictionary<int,GetMessage> DicMess = new Dictionary<int,GetMessage>();
}
