using UnityEngine;

/// <summary>
/// 设置面板：画质档位
/// </summary>
public class Option : MonoBehaviour
{
	public static int nowLocal;
}
