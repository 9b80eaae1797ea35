// Stands in for the China Mobile billing SDK: every purchase comes back unpaid ("0") unless a test calls AnswerPaidForTest(true).
using System;
using UnityEngine;

public class CmBillingAndroid
{
	static CmBillingAndroid instance;
	static bool answerPaid;
	bool initialized;

	public static CmBillingAndroid Instance { get { return instance ??= new CmBillingAndroid(); } }

	public static void AnswerPaidForTest(bool paid) { answerPaid = paid; }

	public void InitializeApp() { initialized = true; }

	// 结果在下一帧发给 gameObjectName 物体上的 callbackMethod："1" 已支付，"0" 未支付
	public void DoBilling(bool useSms, bool isRepeated, string billingIndex, string cpParam, string gameObjectName, string callbackMethod)
	{
		string result = initialized && answerPaid ? "1" : "0";
		Debug.Log("CmBilling " + billingIndex + " -> " + result);
		PluginAnswer.Later(() =>
		{
			GameObject go = GameObject.Find(gameObjectName);
			if (go != null) go.SendMessage(callbackMethod, result);
			else Debug.LogError("CmBilling: no object " + gameObjectName);
		});
	}

	public void ShowMoreGames() { Debug.Log("CmBilling: more games page"); }

	public void ExitWithUI() { Application.Quit(); }
}

// 下一帧执行一次回调，然后销毁自身（SDK 的异步回答）
public class PluginAnswer : MonoBehaviour
{
	Action act;
	public static void Later(Action a) { new GameObject("PluginAnswer").AddComponent<PluginAnswer>().act = a; }
	void Update()
	{
		Action a = act;
		act = null;
		Destroy(gameObject);
		if (a != null) a();
	}
}
