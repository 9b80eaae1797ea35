/*
 * Publishes the scene's tip object in a static field once Awake runs.
 */
using UnityEngine;

/// <summary>
/// 登记全局提示对象（放在常开的对象上，场景连上 tipgo）
/// </summary>
public class GlobalStatic : MonoBehaviour
{
	public static GameObject mytipgo;
	public GameObject tipgo;

	void Awake()
	{
		mytipgo = tipgo;
	}
}
