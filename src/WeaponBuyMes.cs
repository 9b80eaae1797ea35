/*
 * Attaches an empty Start handler, so the component does nothing at run time.
 */
using UnityEngine;

public class WeaponBuyMes : MonoBehaviour
{
	private void Start()
	{
	}
}
