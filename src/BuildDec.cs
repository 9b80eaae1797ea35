using UnityEngine;

/// <summary>
/// 建筑详情面板要显示的建筑
/// </summary>
public class BuildDec : MonoBehaviour
{
	//"拥有" 或 "商城"
	public static string _type;
	public static int id;
	public static string key;
	//剩余建造时间
	public static int nowTime;
}
