using System.Collections.Generic;

/// <summary>
/// 关卡掉落（GameReward）：Id 关卡，Type 物品类型（7 为枪械碎片），Count 数量
/// </summary>
public class itemPick {
	public int Id;
	public int Type;
	public int Count;
	public static List<itemPick> PickList = new List<itemPick>();
	public static List<itemPick> itemPickList = new List<itemPick>();//本局获得
}
