/*
 * Holds a ShopPay reference, a private id list, a static counter and a string array, with no
 * methods.
 */
using UnityEngine;
using System.Collections.Generic;


public class ShopLisoner : MonoBehaviour {

	public ShopPay ShopScript;
	private List<string> payId = new List<string> ();
	public static int Le=0;
	public string[] sss;
}
