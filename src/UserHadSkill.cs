/*
 * Holds the skills the user owns, each with a count and a slot, parsed from JSON into the static
 * UList keyed by skillId. StoreItem changes counts in this same dictionary when a skill is bought.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using System;


public class UserHadSkill : MonoBehaviour {
	public int skillId;
	public int count;
	public int skillSlot;
	public static Dictionary<int,UserHadSkill> UList = new Dictionary<int,UserHadSkill>();
	public static UserHadSkill ConventM(JSONObject obj){
		UserHadSkill u=new UserHadSkill();
		u.skillId=Convert.ToInt32(obj.GetNumber("skillId"));
		u.count=Convert.ToInt32(obj.GetNumber("count"));
		u.skillSlot=Convert.ToInt32(obj.GetNumber("skillSlot"));

		// A repeated skillId keeps the first entry and drops the new one without an error, though
		// the new object is still returned.
		if(!UList.ContainsKey(u.skillId)){
			UList.Add(u.skillId,u);
		}
		return u;
	}
}
