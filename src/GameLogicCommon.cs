/*
 * Makes a random hero name from a surname and one or two given-name characters.
 */
using UnityEngine;

/// <summary>
/// 随机角色名：姓 + 一到两个字
/// </summary>
public static class GameLogicCommon
{
	private static string[] xing = { "李", "王", "张", "刘", "陈", "杨", "赵", "周", "吴", "孙", "欧阳", "司马", "上官" };
	private static string[] ming = { "铁", "刚", "飞", "龙", "虎", "雷", "风", "影", "狼", "鹰", "霸", "天", "战", "锋", "猎", "枪" };

	public static string GeneraterHeroName()
	{
		string name = xing[Random.Range(0, xing.Length)] + ming[Random.Range(0, ming.Length)];
		// Range(0, 2) returns 0 or 1, so half of the names get a second character.
		if (Random.Range(0, 2) == 1)
		{
			name += ming[Random.Range(0, ming.Length)];
		}
		return name;
	}
}
