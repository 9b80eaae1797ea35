/*
 * Fills a UIGrid with one row per key in UserBo.FriendsList each time it is enabled, sending each
 * row GetMes with its key, and destroys the rows on disable so the next enable rebuilds the list
 * from scratch.
 */
using UnityEngine;

public class FriendShow : MonoBehaviour {
	public GameObject item;
	public UIGrid grid;
	// Use this for initialization
	void Start () {
		// Panel height scales 420 by screen height over 640: a screen 1280 pixels high gives 840.
		grid .transform .parent .GetComponent <UIPanel>().SetRect(0,-35,2048,420*Screen .height /640f);
	}
	
	void OnEnable(){
		foreach(int I in UserBo.FriendsList.Keys){
			GameObject ite=Instantiate(item)as GameObject;
			ite .transform .parent =grid .transform ;
			ite.transform.localPosition =new Vector3(0,0,0);
			ite .transform .localScale =new Vector3(1,1,1);
			ite .SendMessage ("GetMes",I);
		}
		grid .Reposition ();
	}
	void OnDisable(){
		foreach(Transform item in grid.transform ){
			Destroy(item .gameObject);
		}
	}
}
