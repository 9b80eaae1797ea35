/*
 * On click, starts an Android payment through a Java helper class. It passes the current activity
 * and a string array of order details, including the target object's text and the callback name
 * ZhifuResult. ZhifuResult stores the returned text and sets flag. OnGUI then draws that text at
 * the top left.
 */
using UnityEngine;

public class zhifubao : MonoBehaviour
{
	private bool flag;

	private int ran;

	private string str = "sssssssssssssssssssssss";

	public Transform Targ;

	private void OnClick()
	{
		this.str = "YYYYYYYYYYY";
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaClass androidJavaClass2 = new AndroidJavaClass("com.brirovikr.game.AlipayUtil");
		AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		androidJavaClass2.Call("alpayPay", new object[]
		{
			androidJavaObject,
			new string[]
			{
				"游戏名称",
				"大钻石",
				"0.01",
				this.ran.ToString(),
				"http://payments.example:20002/pay_server/AaliPay",
				this.Targ.transform.ToString(),
				"ZhifuResult"
			}
		});
	}

	private void ZhifuResult(string zhifu)
	{
		this.flag = true;
		this.str = zhifu;
	}

	private void OnGUI()
	{
		if (this.flag)
		{
			// The flag is cleared in the same OnGUI call, and OnGUI runs several times per frame,
			// so the top-left label shows only briefly. Otherwise the rect starts at y -90 with
			// height 80, which places it above the visible area.
			this.flag = false;
			GUI.Label(new Rect(0f, 0f, 150f, 50f), "zhifu: " + this.str);
		}
		else
		{
			GUI.Label(new Rect(90f, -90f, 150f, 80f), "zhifu: " + this.str);
		}
	}
}
