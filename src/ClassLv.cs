/*
 * Parses rows of three integers, classLv, maxLv and minLv, from JSON objects and appends each row
 * to the static list classlv.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;



public class ClassLv
{
    public static List< ClassLv> classlv = new List<ClassLv>();
  

    

    public static ClassLv GetClassLv(JSONObject obj)
    {
        // A plain data row, not attached to any GameObject.
        ClassLv classlv = new ClassLv();
        // All three keys are read unconditionally; unlike Arena, no ContainsKey check guards them.
        classlv.classLv = System.Convert.ToInt32(obj.GetNumber("classLv"));
        classlv.maxLv = System.Convert.ToInt32(obj.GetNumber("maxLv"));
        classlv.minLv = System.Convert.ToInt32(obj.GetNumber("minLv"));
        // The local variable shadows the static field, so the type name is needed to reach the
        // list.
        ClassLv.classlv.Add(classlv);
        return classlv;
    }

	public int classLv;
    public int maxLv;
    public int minLv;
}
