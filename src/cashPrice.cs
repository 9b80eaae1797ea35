/*
 * Gold-bar to cash exchange rows filed by id in DicCash; each row pairs a gold amount with its
 * cash amount, and a repeated id keeps the last row.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using System;

/// <summary>
/// 金砖兑换钞票
/// </summary>
public class cashPrice {
	public int gold;
	public int cash;
	public static Dictionary<int,cashPrice> DicCash = new Dictionary<int,cashPrice>();
	public static cashPrice ConventM(JSONObject obj){
		cashPrice c=new cashPrice();
		c.gold=Convert.ToInt32(obj.GetNumber("gold"));
		c.cash=Convert.ToInt32(obj.GetNumber("cash"));
		DicCash[Convert.ToInt32(obj.GetNumber("id"))]=c;
		return c;
	}
}
