/*
 * Shows the spinner set by Awake while QingQiu polls SocketReceive.result once per frame, and
 * hides it again whether or not an answer came.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 等待请求结果；挂在持有转圈图标的对象上，登记 quan_。
/// </summary>
public class ShuJuQingQiu : MonoBehaviour {
	public static GameObject quan_;
	public GameObject quan;

	void Awake(){
		quan_ = quan;
		if(quan_ != null)
			quan_.SetActive(false);
	}

	// 最多等 5 秒游戏时间：有结果发 name(true)，超时发 name(false) 和 GetQingQiuResult(name)
	public static IEnumerator QingQiu(GameObject go, string name){
		if(quan_ != null)
			quan_.SetActive(true);
		float t = 0;
		do{
			yield return null;
			t += Time.deltaTime;
		}while(!SocketReceive.result && t < 5f);
		if(quan_ != null)
			quan_.SetActive(false);
		if(go == null)
			yield break;
		if(SocketReceive.result){
			// Cleared here so the next wait does not see this answer.
			SocketReceive.result = false;
			go.SendMessage(name, true);
		}else{
			go.SendMessage(name, false);
			go.SendMessage("GetQingQiuResult", name);
		}
	}
}
