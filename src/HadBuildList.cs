using System.Collections.Generic;

/// <summary>
/// 玩家拥有的建筑（存档 maps）
/// </summary>
public class HadBuildList
{
	public int id;
	public int buildId;
	public int buildLv;
	//格子坐标
	public int longitude;
	public int latitude;
	//剩余建造秒数，0 为已建成
	public int updateTime;
	public int buildTime;
	public int value;
	public static List<HadBuildList> HList = new List<HadBuildList> ();
}
