/*
 * Parses gun model and picture rows into GList, keyed by gunId and star joined as text.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using System;

/// <summary>
/// 枪械模型与图片，键为 枪id+星级，如 1001 零星为 "10010"
/// </summary>
public class GunModleList {
	public int picId;
	public int modeId;
	public static Dictionary<string,GunModleList> GList = new Dictionary<string,GunModleList>();
	public static GunModleList ConventM(JSONObject obj){
		GunModleList g=new GunModleList();
		g.picId=Convert.ToInt32(obj.GetNumber("picId"));
		g.modeId=Convert.ToInt32(obj.GetNumber("modeId"));
		// The two numbers are joined, not added: gunId 2003 with star 2 gives "20032".
		GList[Convert.ToInt32(obj.GetNumber("gunId"))+""+Convert.ToInt32(obj.GetNumber("star"))]=g;
		return g;
	}
}
