using UnityEngine;

/// <summary>
/// 基地镜头：UserDrag 为假时（面板打开、拖动建筑中）玩家不能拖动镜头
/// </summary>
public class CameraRect : MonoBehaviour
{
	public static bool UserDrag = true;
}
