/*
 * Shows a message bar when another script sets myText, then hides it after showTime seconds.
 */
using UnityEngine;

/// <summary>
/// 消息条：myText 有内容时显示 showTime 秒后隐藏
/// </summary>
public class Huodong_MsgBar : MonoBehaviour
{
	public static string myText = string.Empty;
	public UILabel label;
	public GameObject bar;
	public float showTime = 2f;
	private float hideTime;

	void Update()
	{
		// The static text is consumed here; a new text while the bar is open restarts the timer.
		if (!string.IsNullOrEmpty(myText))
		{
			label.text = myText;
			myText = string.Empty;
			bar.SetActive(true);
			hideTime = Time.time + showTime;
		}
		else if (bar.activeSelf && Time.time >= hideTime)
		{
			bar.SetActive(false);
		}
	}
}
