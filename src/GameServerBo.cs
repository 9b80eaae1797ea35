/*
 * Static list of zone servers.
 */
using System.Collections.Generic;

/// <summary>
/// 分区服务器列表。
/// </summary>
public class GameServerBo {
	public static List<GameServerBo> gslist = new List<GameServerBo>();
}
