/*
 * Fills one friend row from an underscore-separated string and handles its two actions. YaoQing
 * stores the row's ID and Name child labels in statics and asks the object three levels up to run
 * Invite_click. OnClick sends a request built from fields[2] and then, through
 * ShuJuQingQiu.QingQiu, gets a JinRuTiaoZhan callback with the result.
 */
using System;
using UnityEngine;

public class YaoQingHaoYouContents : MonoBehaviour
{
	public UILabel[] Labels;

	private string[] fields;

	public UISprite junxian;

	public static int FriId;

	public static string FriendName;

	public GameObject Button1;

	public GameObject Button2;

	private void showFriend(string str)
	{
		this.fields = str.Split('_');
		this.Labels[0].text = this.fields[0];
		// fields[1] is a rank index into JunXian.junxian and gives both the rank name and the
		// sprite id. A fields[3] of -1 shows Button2 instead of Button1.
		this.Labels[1].text = JunXian.junxian[int.Parse(this.fields[1])].rankName;
		this.Labels[2].text = this.fields[2];
		this.junxian.spriteName = JunXian.junxian[int.Parse(this.fields[1])].rankId.ToString();
		if (this.fields[3] == "-1")
		{
			this.Button1.SetActive(false);
			this.Button2.SetActive(true);
		}
		else
		{
			this.Button2.SetActive(false);
			this.Button1.SetActive(true);
		}
	}

	private void YaoQing()
	{
		YaoQingHaoYouContents.FriId = int.Parse(base.transform.FindChild("ID").GetComponent<UILabel>().text.ToString());
		YaoQingHaoYouContents.FriendName = base.transform.FindChild("Name").GetComponent<UILabel>().text.ToString();
		base.transform.parent.parent.parent.gameObject.SendMessage("Invite_click");
	}

	private void OnClick()
	{
		// fields is set only by showFriend, so a click before that fails. fields[2] must be numeric.
		SocketSend.SendMSG_8_RMB(int.Parse(this.fields[2]));
		this.StartCoroutine(ShuJuQingQiu.QingQiu(base.gameObject, "JinRuTiaoZhan"));
	}

	private void JinRuTiaoZhan(bool T)
	{
		if (T)
		{
			// On success the object four levels up switches to the FriendInfo panel, and the page
			// tag records the new page.
			base.transform.parent.parent.parent.parent.SendMessage("PanelOption", "FriendInfo");
			ChangeMenu.nowPageTag = "YaoqingInfo";
		}
		else
		{
			// The retry dialog calls OnClick again, so the request is sent again.
			PopupPanel.Ask(base.gameObject, "OnClick", "网络连接失败，是否重新连接？");
		}
	}
}
