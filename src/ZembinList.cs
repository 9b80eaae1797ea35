/*
 * Spawn-table rows kept in load order in the static Zoms list, separate from ZombiesMES.Zoms.
 */
using System.Collections.Generic;

/// <summary>
/// 关卡出怪表（EnemyTable），每行一波
/// </summary>
public class ZembinList {
	public int queue;
	public int standPoint;
	public int wave;
	public int zombiesId;
	public int count;
	public static List<ZembinList> Zoms = new List<ZembinList>();
}
