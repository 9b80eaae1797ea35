/*
 * Shows the message selected by MessageContens.MessID whenever the panel is enabled, and blanks
 * the labels when it is disabled. Type 0 uses the rank sprite for MessageContens.usrlv; any other
 * type shows the sys sprite.
 */
using UnityEngine;

public class Liuyaninfo : MonoBehaviour {
    public UILabel say;
    public UILabel[] labels;
    private string sayStr;
    public UISprite juxian;
    void OnDisable()
    {
        say.text = string.Empty;
        labels[0].text = string.Empty;
        labels[1].text = string.Empty;
    }
    void OnEnable()
    {
        say.text = GetMessage.DicMess[MessageContens.MessID].message;
        labels[0].text = GetMessage.DicMess[MessageContens.MessID].fromUserName;
        labels[1].text = GetMessage.DicMess[MessageContens.MessID].date;
        if (MessageContens.type == 0)
        {
            juxian.spriteName = JunXian.junxian[MessageContens.usrlv].rankId.ToString();
        }
        else
        {
            juxian.spriteName = "sys";
        }
    }
    private void Close_Click()
    {
        gameObject.SetActive(false);
    }
}
