/*
 * Purchase tiers from config, kept twice: by string id in DicGold and in load order in
 * goldlPriceist.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using System;

/// <summary>
/// 金砖计费点，按计费编号索引（如 "001"）
/// </summary>
public class goldPrice {
	public int gold;
	public int priceCNY;
	public string summry;
	public static Dictionary<string,goldPrice> DicGold = new Dictionary<string,goldPrice>();
	public static List<goldPrice> goldlPriceist = new List<goldPrice>();
	public static goldPrice ConventM(JSONObject obj){
		goldPrice g=new goldPrice();
		g.gold=Convert.ToInt32(obj.GetNumber("gold"));
		g.priceCNY=Convert.ToInt32(obj.GetNumber("priceCNY"));
		g.summry=obj.GetString("summry");
		DicGold[obj.GetString("id")]=g;
		// Unlike the dictionary, the list adds a repeated id again, so the two can differ in size.
		goldlPriceist.Add(g);
		return g;
	}
}
