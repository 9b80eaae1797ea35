using UnityEngine;

/// <summary>
/// 挂在名为 Language 的对象上，接收计费SDK的结果（"1" 成功，其余失败），
/// 转成 ZhifuResult("1"|"0") 交给发起购买的 ChongzhiObj
/// </summary>
public class ChongzhiResult : MonoBehaviour
{
	public static GameObject ChongzhiObj;

	//和游戏计费回调
	void HeYouxResult(string result)
	{
		ZhifuResult(result);
	}

	//短信/支付宝计费回调
	void ZhifuResult(string result)
	{
		if (ChongzhiObj == null)
		{
			Debug.LogError("ChongzhiResult: 没有等待支付结果的对象 " + result);
			return;
		}
		GameObject go = ChongzhiObj;
		ChongzhiObj = null;
		go.SendMessage("ZhifuResult", result == "1" ? "1" : "0");
	}
}
