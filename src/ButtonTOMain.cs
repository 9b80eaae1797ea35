/*
 * Drives the step after account login. OnEnable sets the zone label and calls JingRuYouXi, which
 * disables the button, sends message 14 with DengLuDaQu.accountId and names GamePanDuan as the
 * callback of the QingQiu request coroutine. If that request succeeds, IntTo reads
 * SocketReceive.userMoonId and either switches to the role-creation panel or sends message 24 and
 * waits for GetInScene, which sends ShowMenu to GameAct. It switches panels by sending
 * DiPanControl.FunName to the parent with a panel name.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;

/// <summary>
/// 登录面板
/// </summary>
public class ButtonTOMain : MonoBehaviour
{
    public UILabel zoneUI;
    public static int serverid;
    public static List<GameServerBo> list;
    public GameObject button_;
    string str = string.Empty;
    public Transform GameAct;
    public static Dictionary<int, string> dic = new Dictionary<int, string>();
    public static bool mainFlag = false;
    private static Dictionary<string, int> ha;

    void Start()
    {
        list = GameServerBo.gslist;
    }

    void OnEnable()
    {

        button_.collider.enabled = true;
        // The zone label has three sources, tried in this order: dic looked up by the saved quID
        // when dic has any entries, then a fixed text when quID is 2, then the saved "zoneUI"
        // string.
        if (dic.Count != 0)
        {
            zoneUI.text = dic[PlayerPrefs.GetInt("quID")];
        }
        else if (PlayerPrefs.GetInt("quID") == 2)
        {
            zoneUI.text = "[2区]大显神通";
        }
        else { zoneUI.text = PlayerPrefs.GetString("zoneUI"); }
        PlayerPrefs.SetInt("quID", 1);

        if (PlayerPrefs.GetInt("quID") == 0)
        {
            transform.parent.SendMessage(DiPanControl.FunName, "zoneListPanel");
        }

        JingRuYouXi();
    }
    void JingRuYouXi()
    {
        // The button stays disabled while the request is in flight. GetQingQiuResult, zone_click
        // and Denglu enable it again.
        button_.collider.enabled = false;
        SocketSend.SendMSG_14_main(1, DengLuDaQu.accountId);
        StartCoroutine(ShuJuQingQiu.QingQiu(gameObject, "GamePanDuan"));
    }

    void zone_click()
    {
        button_.collider.enabled = true;
        transform.parent.SendMessage(DiPanControl.FunName, "Panel_DengLu");
    }
    void Denglu()
    {
        // Only this path sets the static mainFlag; zone_click opens the same login panel without
        // setting it.
        mainFlag = true;
        button_.collider.enabled = true;
        transform.parent.SendMessage(DiPanControl.FunName, "Panel_DengLu");
    }

    void GamePanDuan(bool T)
    {

        if (T)
        {
            StartCoroutine(IntTo());
        }
        else
        {
            // On failure, the popup names JingRuYouXi as its callback, so a retry sends message 14
            // again and starts a new request.
            PopupPanel.Ask(gameObject, "JingRuYouXi", "网络连接失败，是否重新连接？");
        }
    }
    private IEnumerator IntTo()
    {

        yield return new WaitForSeconds(0.5f);
        int _renWuJueSe = SocketReceive.userMoonId;

        // Only the values 2002 and 2003 lead anywhere; any other value leaves the panel as it is.
        if (_renWuJueSe == 2002)
        {
            transform.parent.SendMessage(DiPanControl.FunName, "Panel_chuangjianjuese");
        }
        else if (_renWuJueSe == 2003)
        {

            SocketSend.SendMSG_24_Mall(UserBo.ub.userId, 1);
            StartCoroutine(ShuJuQingQiu.QingQiu(gameObject, "GetInScene"));
        }
    }
    void GetQingQiuResult(string str)
    {
        // The argument is the name of a request, not its result; only "GamePanDuan" and
        // "Get_24_mall" re-enable the button.
        switch (str)
        {
            case "GamePanDuan":
                button_.collider.enabled = true;
                break;
            case "Get_24_mall":
                button_.collider.enabled = true;
                break;
            default:
                break;
        }
    }
    void GetInScene()
    {
        // str is only drawn by OnGUI.
        str = "14号 信息解析完成" + "\n" + "24号 信息解析完成" + "\n" + "正在进入新场景……";
        Resources.UnloadUnusedAssets();
        GameAct.SendMessage("ShowMenu");
    }
    void OnGUI()
    {
        // The rect spans x from -300 to 0, which places the label left of the screen's visible
        // area.
        GUI.Label(new Rect(-300, 10, 300, 400), str);
    }
}
