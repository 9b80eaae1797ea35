/*
 * Keeps the activity panel's current page and entry position as statics.
 */
using UnityEngine;

/// <summary>
/// 活动面板：当前页和入口位置
/// </summary>
public class HUODONG : MonoBehaviour
{
	public static int NowPanel;
	public static int HDLocation;
}
