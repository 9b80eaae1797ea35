/*
 * Shows one friend row from a hyphen-separated string and passes row actions to an ancestor by
 * message. The second field indexes JunXian.junxian for the rank name and sprite. SendMess and
 * Delete copy the third field and the level into statics before messaging. OnClick sends the third
 * field through SocketSend and has ShuJuQingQiu report back to JinRuTiaoZhan.
 */
using UnityEngine;

public class FriendInfo : MonoBehaviour {
	public UISprite junxian;
	public UILabel[] Labels;
	private string[] fields;
    public static int friid;

    public static int level;
    //= {好友id + "-" + usrlv + "-" + userId}
	void showFriend (string info) {
		fields = info.Split('-');
		Labels[0].text = fields[0];
        Labels[1].text = JunXian.junxian[int.Parse(fields[1])].rankName;
		Labels[2].text = fields[2];
        junxian.spriteName = JunXian.junxian[int.Parse(fields[1])].rankId.ToString();

    }
    private void SendMess()
    {
        friid = int.Parse(fields[2]);
        level = int.Parse(fields[1]);
        transform.parent.parent.parent.gameObject.SendMessage("Chat_click");
    }
    private void Delete()
    {
        friid = int.Parse(fields[2]);
        level = int.Parse(fields[1]);
        transform.parent.parent.parent.gameObject.SendMessage("Delete");
    }
    private void Tiaozhan() 
    {
        transform.parent.parent.parent.gameObject.SendMessage("Tiaozhan");
    }

    private void OnClick()
    {
        SocketSend.SendMSG_8_RMB(int.Parse(fields[2]));
        StartCoroutine(ShuJuQingQiu.QingQiu(gameObject, "JinRuTiaoZhan"));
    }
    private void JinRuTiaoZhan(bool T)
    {

        if (T)
        {
            // On success the panel switches four levels up and Haoyou is recorded as the current
            // page. On failure the popup offers a retry that runs OnClick again.
            transform.parent.parent.parent.parent.gameObject.SendMessage("PanelOption", "FriendInfo");
            ChangeMenu.nowPageTag = "Haoyou";
        }
        else
        {
            PopupPanel.Ask(this.gameObject, "OnClick", "网络连接失败，是否重新连接？");
        }
    }
}
