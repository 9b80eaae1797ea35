using UnityEngine;

/// <summary>
/// 枪械升级面板
/// </summary>
public class UpmyGun : MonoBehaviour
{
	//打开面板的军械库
	public GameObject ParentBuilding;
}
