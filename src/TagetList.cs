/*
 * Parses achievement status pairs from JSON into a static dictionary keyed by achieveId, keeping
 * isSuccess as an int. A repeated achieveId makes Add throw.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using System;
public class TagetList : MonoBehaviour {
	
	public  int achieveId;
	public  int isSuccess;
	public static Dictionary<int,TagetList> TList = new Dictionary<int,TagetList>();
	public static TagetList ConventM(JSONObject obj){
		TagetList t= new TagetList();
		t.achieveId=Convert.ToInt32(obj.GetNumber("achieveId"));
		t.isSuccess=Convert.ToInt32(obj.GetNumber("isSuccess"));
		TList.Add(t.achieveId,t);
		return t;
	}
}
