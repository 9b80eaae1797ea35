using UnityEngine;

/// <summary>
/// 按名字显示一个面板，其余隐藏（交给 ContentManager）
/// </summary>
public static class ShowPanelControl
{
	public static void ShowName(string name)
	{
		ContentManager.SetSingelContent(name);
	}
}
