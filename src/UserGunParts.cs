/*
 * Counts of each gun part the player owns, filed by debrisId in ulist.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家的枪械碎片，按碎片id索引
/// </summary>
public class UserGunParts {
	public int debrisId;
	public int count;
	public static Dictionary<int,UserGunParts> ulist = new Dictionary<int,UserGunParts>();
}
