using UnityEngine;

/// <summary>
/// ContentManager 管理的一个面板：key 为名字，relativego 随它一起显示隐藏
/// </summary>
public class SingleContent : MonoBehaviour
{
	public string key;
	public GameObject relativego;
}
