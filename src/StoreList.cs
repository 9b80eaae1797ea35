/*
 * Holds store entry records keyed by id in the static Dic. ConventM builds them from JSON, and
 * GetStoreList builds them from a ten-field string array.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using System;

public class StoreList : MonoBehaviour {
	public int id;
	public string iteamid;
	public int type;	
	public int buyType;
	public int count;
	public int gold;
	public int limit;
	public string package;
	public string title;
	public string desc;
	public static Dictionary<int,StoreList> Dic = new Dictionary<int,StoreList>();
	public static StoreList ConventM(JSONObject obj){
		StoreList s=new StoreList();
		// ConventM leaves buyType, limit and package at their default values.
		s.iteamid=obj.GetString("iteamid");
		s.id=Convert.ToInt32(obj.GetNumber("id"));
		s.type=Convert.ToInt32(obj.GetNumber("typeId"));
		s.count=Convert.ToInt32(obj.GetNumber("count"));
		s.gold=Convert.ToInt32(obj.GetNumber("gold"));
		s.title=obj.GetString("title");
		s.desc=obj.GetString("desc");
		Dic.Add(s.id,s);
		return s;
	}

	/// <summary>
	/// Field order is id, iteamid, type, buyType, count, gold, limit, package, title, desc. strs
	/// needs at least ten items, the numeric fields must parse, and a repeated id makes Add throw.
	/// </summary>
	public static void GetStoreList(string[] strs){
		StoreList S = new StoreList ();
		Debug.Log (strs [0]);
		S.id = int.Parse (strs [0]);
		S.iteamid = strs [1];
		S.type = int.Parse (strs [2]);
		S.buyType = int.Parse (strs [3]);
		S.count = int.Parse (strs [4]);
		S.gold = int.Parse (strs [5]);
		S.limit = int.Parse (strs [6]);
		S.package = strs [7];
		S.title = strs [8];
		S.desc = strs [9];
		Dic.Add(S.id,S);
	}

}
