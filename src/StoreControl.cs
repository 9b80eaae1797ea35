/*
 * Fills a grid with store items of the category held in the static oldlocation. It destroys the
 * existing children, clones the item prefab for each StoreList entry of that type, and passes
 * "type_id" to each clone's GetMes. GetAction switches the category and rebuilds the grid, and
 * StoreItem sends HadGetMes up its parent chain after a gun purchase.
 */
using UnityEngine;
public class StoreControl : MonoBehaviour {
	public GameObject item;
	public UIGrid grid;
	public UILabel Gold;
	public GameObject labels;
	GameObject clone;
	/// <summary>
	/// Static, so the chosen category is shared by all instances and survives between Start calls.
	/// It starts at 2.
	/// </summary>
	public static int oldlocation=2;
	// Use this for initialization
	void Start () {
		AskMes ();
	}
	void AskMes(){
		HadGetMes (true);
	}
	void HadGetMes(bool T){
		if (T) {
			foreach (Transform chid in grid.transform) {
				Destroy (chid.gameObject); 
			}
			// Destroy only takes effect at the end of the frame. Detaching the children keeps
			// Reposition from laying out the ones being destroyed.
			grid.transform.DetachChildren ();
			//读取符合的物品

			if(StoreList.Dic.Count>0){
				labels.SetActive(false);
			}else{
				labels.SetActive(true);
			}
			foreach(int st in StoreList.Dic.Keys){
				if(StoreList.Dic[st].type == oldlocation){
					clone = Instantiate(item) as GameObject;
					clone.transform.parent=grid.transform;
					clone.transform.localScale= new Vector3(1,1,1);
					clone.transform.localPosition=new Vector3(0,0,0);
					// For example, category 4 with key 12 sends "4_12".
					clone.SendMessage("GetMes",oldlocation+"_"+st);
				}
			}

			grid.Reposition();
			// If the grid's parent has a SpringPanel, it is aimed at (0,0,-5) and enabled to
			// scroll the list back.
			if(grid.transform.parent.GetComponent<SpringPanel>()){
				SpringPanel sp = grid.transform.parent.GetComponent<SpringPanel>();
				sp.target = new Vector3(0,0,-5);
				sp.enabled=true;
			}
		}
	}

	public void GetAction(int location){
		if (location != oldlocation) {
			Debug.Log("按钮Location："+location);	
			oldlocation=location;
			AskMes ();
		}
	}

	void FixedUpdate(){
		Gold.text = "x" + UserBo.ub.userVRmb;
	}

	void CloseStore(){
		gameObject.SetActive(false);
	}
}
