/*
 * Shows a friend entry from a hyphen-separated string in three labels. On invite it asks the
 * object three levels up to add a friend and stores the row's ID label in the static friid.
 */
using System;
using UnityEngine;

public class MessageInfo : MonoBehaviour
{
	public UILabel say;

	public UILabel[] labels;

	private string[] fields;

	public static int friid;

	private void Invite_click()
	{
		base.transform.parent.parent.parent.gameObject.SendMessage("TianjiaHaoyou");
		MessageInfo.friid = int.Parse(base.transform.FindChild("ID").GetComponent<UILabel>().text.ToString());
	}

	private void showFriend(string info)
	{
		Debug.LogError("             " + this.fields);
		this.fields = info.Split('-');
		this.labels[0].text = this.fields[0];
		this.labels[1].text = this.fields[1];
		this.labels[2].text = this.fields[2];
	}
}
