/*
 * Static table of building configuration rows, one per building and level, with a sale price
 * derived from the upgrade gold.
 */
using System.Collections.Generic;

/// <summary>
/// 建筑配置表（Configuration/BuildTable），键为 buildId+等级，如 "80011"
/// </summary>
public class BuildList
{
	public int buildId;
	public string name;
	public int type;
	public int lv;
	public int updateGold;
	public int updateCash;
	public int updateTime;
	public int updateType;
	public string desc;
	public int unlockCostGold;
	public int unlockCostCash;
	public int unlockCostType;
	public int value;
	//卖出价：updateGold 的十分之一，向上取整（与出售提示一致）
	public int price {
		// Integer division rounds up: updateGold 95 gives (95+9)/10 = 10, 100 gives 10, 101 gives
		// 11.
		get { return (updateGold + 9) / 10; }
	}
	public static Dictionary<string, BuildList> BList = new Dictionary<string, BuildList> ();
}
