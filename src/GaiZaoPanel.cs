/*
 * Remembers the forge item last picked in the modification panel and copies its gun id.
 */
using UnityEngine;

/// <summary>
/// 改造面板：记录点中的枪
/// </summary>
public class GaiZaoPanel : MonoBehaviour
{
	public DuanZaoItem nowItem;
	public int GunId;

	public void GetObj(DuanZaoItem item)
	{
		nowItem = item;
		GunId = item.GunId;
	}
}
