/*
 * A single scene popup. Awake stores the instance in the static popup field and hides the window
 * and black screen. Ask and AskSure fill in the text, show or hide the cancel button, and remember
 * a receiver and method name. Sure_Click sends that method to the receiver after closing the
 * window. When no instance has registered, every static call logs an error and returns.
 */
using UnityEngine;

/// <summary>
/// 通用提示框：场景里的提示框对象在Awake时登记自己，其他脚本用静态方法弹出。
/// 确定按钮发 Sure_Click，取消按钮发 Cancel_Click 到本对象（NGUI按钮消息）。
/// </summary>
public class PopupPanel : MonoBehaviour
{
	public static PopupPanel popup;
	public GameObject window;
	public UILabel text_;
	public GameObject sureButton;
	public GameObject cancelButton;
	public GameObject black;
	/// <summary>
	/// Receiver and method stay set only while the window is open; Cancel_Click clears both.
	/// </summary>
	private GameObject receiver;
	private string method = string.Empty;

	void Awake()
	{
		popup = this;
		if (window != null)
		{
			window.SetActive(false);
		}
		if (black != null)
		{
			black.SetActive(false);
		}
	}

	/// <summary>
	/// 询问：确定后把method发给obj；obj为空或method为空时只是提示，只有确定按钮
	/// </summary>
	public static void Ask(GameObject obj, string method, string text)
	{
		// With no receiver or no method nothing can be called, so only the confirm button is
		// shown.
		Show(obj, method, text, obj == null || string.IsNullOrEmpty(method));
	}

	/// <summary>
	/// 确认：确定后把method发给target（target为空时发给obj）；flag为真时只有确定按钮
	/// </summary>
	public static void AskSure(GameObject obj, string method, string text, GameObject target, bool flag)
	{
		// The flag chooses sure-only directly, so a cancel button can appear even with no method
		// to call.
		Show(target != null ? target : obj, method, text, flag);
	}

	/// <summary>
	/// 切换场景前黑屏
	/// </summary>
	public static void BlackShow()
	{
		if (popup == null)
		{
			Debug.LogError("PopupPanel: 场景里没有提示框");
			return;
		}
		popup.window.SetActive(false);
		if (popup.black != null)
		{
			popup.black.SetActive(true);
		}
	}

	private static void Show(GameObject obj, string method, string text, bool sureOnly)
	{
		if (popup == null)
		{
			Debug.LogError("PopupPanel: 场景里没有提示框 " + text);
			return;
		}
		popup.receiver = obj;
		// null is stored as an empty string, which Sure_Click reads as nothing to call.
		popup.method = method == null ? string.Empty : method;
		popup.text_.text = text;
		popup.sureButton.SetActive(true);
		popup.cancelButton.SetActive(!sureOnly);
		popup.window.SetActive(true);
	}

	void Sure_Click()
	{
		// 先关掉再回调，回调里可能再次弹出
		GameObject go = receiver;
		// Receiver and method are copied first because Cancel_Click clears them and the callback
		// may open the popup again.
		string m = method;
		Cancel_Click();
		if (go != null && m != string.Empty)
		{
			go.SendMessage(m);
		}
	}

	void Cancel_Click()
	{
		window.SetActive(false);
		receiver = null;
		method = string.Empty;
	}
}
