/*
 * Plain data holder for a received flag, a float ping level and a result string, with no methods.
 */
using UnityEngine;
public class ShopPay : MonoBehaviour
{
	public bool RecivedData=false;
	public float pingLevel;

	public string ResultString=string.Empty;
}
