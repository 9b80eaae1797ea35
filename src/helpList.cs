/*
 * Help texts from config, one title and body per page type in helpDic; a repeated type keeps the
 * last row.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;
using System;

/// <summary>
/// 帮助说明，按页面类型索引（见 helppanel）
/// </summary>
public class helpList {
	public string title;
	public string content;
	public static Dictionary<int,helpList> helpDic = new Dictionary<int,helpList>();
	public static helpList ConventM(JSONObject obj){
		helpList h=new helpList();
		h.title=obj.GetString("title");
		h.content=obj.GetString("content");
		helpDic[Convert.ToInt32(obj.GetNumber("type"))]=h;
		return h;
	}
}
