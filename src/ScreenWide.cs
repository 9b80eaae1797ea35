/*
 * Gives the current screen size in pixels, read fresh on each access.
 */
using UnityEngine;

/// <summary>
/// 屏幕宽高，背景图按它铺满
/// </summary>
public static class ScreenWide
{
	public static Vector2 Screen_wh
	{
		get { return new Vector2(Screen.width, Screen.height); }
	}
}
