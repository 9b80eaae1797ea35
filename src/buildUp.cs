using UnityEngine;

/// <summary>
/// 升级面板要升级的建筑
/// </summary>
public class buildUp : MonoBehaviour
{
	public static string _name;
	public static int _ID;
}
