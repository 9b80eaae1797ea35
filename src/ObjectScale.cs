/*
 * Once on Awake, scales the object's x and y by the screen size relative to 960 by 640 and
 * publishes that ratio in dis; at 1920 by 1080 the ratio is 2 by 1.6875.
 */
using UnityEngine;

public class ObjectScale : MonoBehaviour
{
	public static Vector2 dis;

	private void Awake()
	{
		ObjectScale.dis = new Vector2(Screen.width / 960f, Screen.height / 640f);
		base.gameObject.transform.localScale = new Vector3(base.gameObject.transform.localScale.x * ObjectScale.dis.x, base.gameObject.transform.localScale.y * ObjectScale.dis.y, 1f);
	}

	private void Update()
	{
	}
}
