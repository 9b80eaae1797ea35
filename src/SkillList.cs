/*
 * Builds skill definitions from JSON objects and indexes them by id in a static dictionary.
 * StoreItem reads names and descriptions from this dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using System;


public class SkillList
{
	public int id;	
	public string name;	
	public string des;
	public long keepTime;
	public long codeTime;
	public int unlockLv;
	public int price;	
	public int unlockGold;	
	public int dps;
	public int ceiling;
	public static Dictionary<int,SkillList> SkillsDic = new Dictionary<int,SkillList>();
	public static SkillList GetList(JSONObject obj)
	{			
		SkillList s = new SkillList ();		
		// Convert.ToInt32 rounds the JSON number to the nearest integer, using banker's rounding
		// at .5.
		s.id=Convert.ToInt32(obj.GetNumber("id"));	
		s.name=obj.GetString("name");
		s.des=obj.GetString("des");
		s.keepTime=Convert.ToInt64(obj.GetNumber("keepTime"));
		s.codeTime=Convert.ToInt64(obj.GetNumber("codeTime"));
		s.unlockLv=Convert.ToInt32(obj.GetNumber("unlockLv"));
		s.price=Convert.ToInt32(obj.GetNumber("price"));
		s.unlockGold=Convert.ToInt32(obj.GetNumber("unlockGold"));	
		s.dps = Convert.ToInt32(obj.GetNumber("dps"));
		s.ceiling = Convert.ToInt32(obj.GetNumber("ceiling"));

		Debug.Log("IDIDIDID   "+s.id+"  name  "+s.name+"  keeptime:  "+s.keepTime);
		// Dictionary.Add throws on a repeated id. The catch logs the error and keeps the first
		// entry, and the new object is still returned.
		try {
			SkillsDic.Add(s.id,s);
		} catch (Exception ex) {
			Debug.LogError("技能Error："+ex);
		}
		return s;
	}
}
