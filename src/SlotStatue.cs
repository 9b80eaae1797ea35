/*
 * Parses a saved slot state from JSON into a static dictionary keyed by slotId. The state holds
 * the slot, its assigned skill, a count and an unlock flag stored as an int.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using System;


public class SlotStatue : MonoBehaviour {
	public int slotId;
	public int skillId;
	public int count;
	public int isUnlock;
	public static Dictionary<int,SlotStatue> SList = new Dictionary<int,SlotStatue>();
	public static SlotStatue ConventM(JSONObject obj){
		SlotStatue s=new SlotStatue();		
		s.slotId=Convert.ToInt32(obj.GetNumber("slotId"));
		s.skillId=Convert.ToInt32(obj.GetNumber("skillId"));
		s.count=Convert.ToInt32(obj.GetNumber("count"));
		s.isUnlock=Convert.ToInt32(obj.GetNumber("isUnlock"));

		// Unlike UserHadSkill, a repeated slotId makes Add throw, so SList has to be cleared
		// before reloading.
		SList.Add(s.slotId,s);
		return s;
	}
}
