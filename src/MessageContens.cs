/*
 * Fills one message row from an underscore-separated string and turns clicks on the row into
 * SendMessage calls on the object two levels up. MessShow splits the string, writes the parts into
 * the labels, and uses the type in fields[2] to pick the button caption, colour and sprite. Each
 * click handler first runs IDs, which parses the labels back into the static MessID, type, FromID
 * and usrlv. The receiving handler can then read from those statics which row was clicked.
 */
using System;
using UnityEngine;

public class MessageContens : MonoBehaviour
{
	public UILabel chat;

	public UILabel Name;

	public UILabel[] Labels;

	/// <summary>
	/// Parts of the last string given to MessShow; null until MessShow runs.
	/// </summary>
	private string[] fields;

	/// <summary>
	/// Shared by every row: whichever row was clicked last sets these statics, and the handler
	/// reached by the next SendMessage reads them.
	/// </summary>
	public static int MessID;

	public static int FromID;

	public static int type;

	public static int usrlv;

	public UISprite Juxian;

	public GameObject buttons;

	public UILabel buttonm;

	private void Delete()
	{
		this.IDs();
		base.transform.parent.parent.gameObject.SendMessage("Delete");
	}

	private void ButtonAction()
	{
		this.IDs();
		// Dispatch keys on the type text that MessShow copied from fields[2] into Labels[1]. Types
		// 1 and 5 share one handler, as do 3 and 4. Type -1, 2, 8 or any other value sends
		// nothing.
		switch (this.Labels[1].text)
		{
		case "-1":
			break;
		case "0":
			base.transform.parent.parent.gameObject.SendMessage("Chat_Click");
			break;
		case "1":
			base.transform.parent.parent.gameObject.SendMessage("Fanji_Team");
			break;
		case "3":
			base.transform.parent.parent.gameObject.SendMessage("AgreeTeam");
			break;
		case "4":
			base.transform.parent.parent.gameObject.SendMessage("AgreeTeam");
			break;
		case "5":
			base.transform.parent.parent.gameObject.SendMessage("Fanji_Team");
			break;
		case "6":
			base.transform.parent.parent.gameObject.SendMessage("Tianjia");
			break;
		default:
			break;
		}
	}

	private void OnClick()
	{
		this.IDs();
		base.transform.parent.parent.gameObject.SendMessage("MessInfo");
	}

	private void MessShow(string info)
	{
		// Needs at least five parts: message text, message id, type, sender name and sender id; a
		// shorter string throws here. For example "hi_12_0_name_7_3" gives id 12, type 0, sender 7
		// and rank index 3.
		this.fields = info.Split('_');
		this.chat.text = this.fields[0];
		this.Labels[0].text = this.fields[1];
		this.Labels[1].text = this.fields[2];
		this.Name.text = this.fields[3];
		this.Labels[2].text = this.fields[4];
		// A type with no case below, such as 2, leaves the buttons and sprite in whatever state
		// they already had.
		switch (this.fields[2])
		{
		case "-1":
			this.buttons.SetActive(false);
			this.Juxian.spriteName = "sys";
			break;
		case "0":
			this.buttons.SetActive(true);
			this.buttons.collider.enabled = true;
			this.buttonm.color = Color.white;
			this.buttonm.text = "回复";
			Debug.LogError("str2[5]              " + JunXian.junxian[int.Parse(this.fields[5])].rankId.ToString());
			// Only type "0" looks up the sender's rank sprite through fields[5]. A missing or
			// non-numeric field throws at this point.
			this.Juxian.spriteName = JunXian.junxian[int.Parse(this.fields[5])].rankId.ToString();
			break;
		case "1":
		case "5":
			this.buttons.SetActive(true);
			this.buttons.collider.enabled = true;
			this.buttonm.color = Color.white;
			this.buttonm.text = "反击";
			this.Juxian.spriteName = "sys";
			break;
		case "3":
		case "4":
			this.buttons.SetActive(true);
			this.buttons.collider.enabled = true;
			this.buttonm.color = Color.white;
			this.buttonm.text = "同意";
			this.Juxian.spriteName = "sys";
			break;
		case "6":
			this.buttons.SetActive(true);
			this.buttons.collider.enabled = true;
			this.buttonm.color = Color.white;
			this.buttonm.text = "添加";
			this.Juxian.spriteName = "sys";
			break;
		case "8":
			this.buttons.SetActive(true);
			// Type 8 still shows the button, but greyed and with its collider off, so it can no
			// longer be clicked.
			this.buttons.collider.enabled = false;
			this.buttonm.color = Color.grey;
			this.buttonm.text = "已同意";
			this.Juxian.spriteName = "sys";
			break;
		}
	}

	/// <summary>
	/// Every label must hold an integer, or int.Parse throws; a row without the sixth field
	/// (sender level) gives usrlv 0. MessShow therefore has to run before any click.
	/// </summary>
	private void IDs()
	{
		MessageContens.MessID = int.Parse(this.Labels[0].text);
		MessageContens.type = int.Parse(this.Labels[1].text);
		MessageContens.FromID = int.Parse(this.Labels[2].text);
		MessageContens.usrlv = this.fields.Length > 5 ? int.Parse(this.fields[5]) : 0;
	}
}
