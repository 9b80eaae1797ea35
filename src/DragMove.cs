/*
 * Keeps the friend gun chosen last, shown at 1.2x scale, and sets the previous choice back to
 * scale 1.
 */
using UnityEngine;

/// <summary>
/// 好友枪列表：记录点中的枪，点中的放大，上一把还原
/// </summary>
public class DragMove : MonoBehaviour
{
	public int gunId;
	public GameObject nowObj;

	public void GetAction(int id, GameObject obj)
	{
		if (nowObj != null)
		{
			nowObj.transform.localScale = Vector3.one;
		}
		gunId = id;
		nowObj = obj;
		// Choosing the same gun again resets it to 1 and then scales it back to 1.2.
		obj.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
	}
}
