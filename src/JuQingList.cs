/*
 * Holds guide-progress records read from JSON, and a static map from guide location to progress
 * that is saved with ES2 on every change. SetJinDu stores 0 the first time it sees a location and
 * 1 on any later call.
 */
using System;
using System.Collections.Generic;
using Boomlagoon.JSON;
using UnityEngine;

public class JuQingList : MonoBehaviour
{
    public static Dictionary<int, int> xszd = new Dictionary<int, int>();

    public int guideId;

    public int isSuccess;

    public static JuQingList ConventM(JSONObject obj)
    {
        JuQingList juQingList = new JuQingList();
        // GetNumber yields a double, and Convert.ToInt32 rounds it to the nearest integer instead
        // of truncating.
        juQingList.guideId = Convert.ToInt32(obj.GetNumber("guideId"));
        juQingList.isSuccess = Convert.ToInt32(obj.GetNumber("isSuccess"));
        Debug.Log("新手指导：" + juQingList.guideId + "完成状态：" + juQingList.isSuccess);
        return juQingList;
    }

    public static void SetJinDu(int location)
    {
        if (xszd.ContainsKey(location))
        {
            xszd[location] = 1;
        }
        else
        {
            xszd.Add(location, 0);
        }
        // Saves the whole dictionary under the "xszd" tag after each change.
        ES2.Save(xszd, EsaySaveData.Instance.path + "?tag=xszd");
    }
}
