/*
 * Parses NPC rows and appends each to npcList; the fields are private, reached only through the
 * get and set methods.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using System;

/// <summary>
/// 剧情中的NPC
/// </summary>
public class NPC {
	int npcId;
	string npcName;
	int npcPicId;
	public static List<NPC> npcList = new List<NPC>();
	public int getNpcId(){ return npcId; }
	public void setNpcId(int id){ npcId=id; }
	public string getNpcName(){ return npcName; }
	public void setNpcName(string name){ npcName=name; }
	public int getNpcPicId(){ return npcPicId; }
	public void setNpcPicId(int picId){ npcPicId=picId; }
	public static NPC ConventM(JSONObject obj){
		NPC n=new NPC();
		n.npcId=Convert.ToInt32(obj.GetNumber("npcId"));
		n.npcName=obj.GetString("npcName");
		n.npcPicId=Convert.ToInt32(obj.GetNumber("npcPicId"));
		// Rows are appended as they come, so a repeated npcId gives two entries.
		npcList.Add(n);
		return n;
	}
}
