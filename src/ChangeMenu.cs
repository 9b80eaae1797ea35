/*
 * Static state of the gun-change and shop menu that other scripts read and write: current page
 * tag, selected gun and result flags for purchase, upgrade and sale.
 */
using UnityEngine;

/// <summary>
/// 换枪/商城菜单：当前页、当前选中的枪和买卖升级的结果标记
/// </summary>
public class ChangeMenu : MonoBehaviour
{
	public static string nowPageTag = string.Empty;
	public static int gunId;
	public static OnPre 当前武器;
	public static bool hadup;
	public static bool buyFlag;
	public static bool SellSeccess;

	//返回：关闭菜单
	public void Return_Click()
	{
		gameObject.SetActive(false);
	}
}
