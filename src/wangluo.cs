/*
 * Handles a two-button dialog: both buttons hide my, and sure also sends CON to ALL.
 */
using UnityEngine;

public class wangluo : MonoBehaviour
{
	public GameObject my;

	public GameObject ALL;

	private void Cancel()
	{
		this.my.SetActive(false);
	}

	private void sure()
	{
		this.my.SetActive(false);
		this.ALL.SendMessage("CON");
	}
}
