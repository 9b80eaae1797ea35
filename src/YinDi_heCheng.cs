using UnityEngine;

/// <summary>
/// 锻造（合成）面板
/// </summary>
public class YinDi_heCheng : MonoBehaviour
{
	//打开面板的军械库
	public GameObject ParentBuilding;
}
