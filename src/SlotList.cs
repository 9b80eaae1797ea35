/*
 * Parses slot unlock rules from JSON into a static dictionary keyed by location, not by id.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using System;

public class SlotList : MonoBehaviour {
	public int id;
	public int unlockType;
	public int unlockCost;	
	public int unlockLv;	
	public int location;
	public int goldCost;
	public static Dictionary<int,SlotList> SList = new Dictionary<int,SlotList>();
	public static SlotList ConventM(JSONObject obj){
		SlotList s=new SlotList();		
		s.unlockType=Convert.ToInt32(obj.GetNumber("unlockType"));
		s.unlockCost=Convert.ToInt32(obj.GetNumber("unlockCost"));
		s.unlockLv=Convert.ToInt32(obj.GetNumber("unlockLv"));
		s.location=Convert.ToInt32(obj.GetNumber("location"));
		s.goldCost=Convert.ToInt32(obj.GetNumber("goldCost"));

		// Add throws if the location is already present, so loading the same data twice fails at
		// the first repeated location.
		SList.Add(s.location,s);
		return s;
	}
}
