/*
 * Runs the character-creation screen. Start shows the default portrait and registers this instance
 * as SocketReceiveRespond.role. Shangyiye and Xiayiye cycle the portrait through indexes 1 to 7.
 * Chuangjian checks the name and sends message 101, with create_user as the callback. On success,
 * message 102 is sent and JinRuYouXi sends ShowMenu to GameAct. Each network failure offers a
 * retry that names the previous step, and each text is picked by Localization.language.
 */
using UnityEngine;
public class CreateRole : MonoBehaviour
{
	public UITexture Renwu;
	public GameObject chuanJian;
	public GameObject fengQu;
	GameObject loadrocle;
	public UILabel nameText;
	/// <summary>
	/// Portrait index from 1 to 7, appended to "2010100" to form resource names
	/// "PlayerPic2/20101001" to "PlayerPic2/20101007". Only the displayed picture and the debug log
	/// use it.
	/// </summary>
	int i = 1;
    /// <summary>
    /// 初始化
    ///  
    /// </summary>

    // Use this for initialization
    void Start()
    {
		Renwu.mainTexture = Resources.Load("PlayerPic2/"+"20101001") as Texture2D;
		// Calling this after each texture swap lets Unity release the previous portrait once
		// nothing references it.
		Resources.UnloadUnusedAssets();
        SocketReceiveRespond.role = this;
    }
    void Chuangjian()
    {
        Debug.Log(nameText.text + 
            "             " + DengLuDaQu.accountId + " " + i);
        // Length counts UTF-16 characters, so a name of 2 to 16 characters passes; "a" and a
        // 17-character name are rejected. Only this rejection also activates GlobalStatic.mytipgo.
        if (nameText.text.Length < 2 || nameText.text.Length > 16)
        {
            GlobalStatic.mytipgo.SetActive(true);
            if (Localization.language == "中文")
            {
                PopupPanel.Ask(null, string.Empty, "账号长度必须在2到16之间");
            }
            else
            {
                PopupPanel.Ask(null, string.Empty, "Account length must be between 2 to 16");
            }
            return;
        }
        // Names for which TextHide.ContainText returns true are rejected before anything is sent.
        if (TextHide.ContainText(nameText.text))
        {
           
            if (Localization.language == "中文")
            {
                PopupPanel.Ask(null, string.Empty, "昵称包含敏感词。");
            }
            else
            {
                PopupPanel.Ask(null, string.Empty, "Nickname contains sensitive words。");
            }
            
            return;
        }

        // Sends the device identifier, the chosen name and the system name and version; the
        // portrait index i is not part of the message.
        SocketSend.SendMSG_101(SystemInfo.deviceUniqueIdentifier, nameText.text, iPhoneSettings.systemName, iPhoneSettings.systemVersion);
        StartCoroutine(ShuJuQingQiu.QingQiu(gameObject, "create_user"));
    }
    void GetQingQiuResult(string str)
    {
        switch (str)
        {
            default:
                break;
        }
        
    }
	void Shangyiye(){
		i++;
		// Wraps forward: from i = 7 the increment gives 8, which resets to 1.
		if(i>7){
			i=1;
		}
		Renwu.mainTexture = Resources.Load("PlayerPic2/" +"2010100"+i) as Texture2D;
		Resources.UnloadUnusedAssets();
	}
	void Xiayiye(){
		i--;
		// Wraps backward: from i = 1 the decrement gives 0, which becomes 7.
		if(i<1){
			i=7;
		}
		Renwu.mainTexture = Resources.Load("PlayerPic2/" +"2010100"+i) as Texture2D;
		Resources.UnloadUnusedAssets();
	}
    void ChongXinFengQu()
    {
        chuanJian.SetActive(false);
        fengQu.SetActive(true);
    }
	void btn_random_Click(){
        nameText.text = GameLogicCommon.GeneraterHeroName();
	}

    void create_user(bool T)
    {
        if (T)
        {
            // T reports whether the request completed; SocketReceive.issucceed then tells apart a
            // created user and a name that is already taken.
            if (SocketReceive.issucceed)
            {
                // Message 102 carries the same device identifier used for creation, and its reply
                // is handled by JinRuYouXi.
                SocketSend.SendMSG_102(SystemInfo.deviceUniqueIdentifier);
                StartCoroutine(ShuJuQingQiu.QingQiu(gameObject, "JinRuYouXi"));
            }
            else
            {
                DestroyObject(loadrocle);
                if (Localization.language == "中文")
                {
                    PopupPanel.Ask(null, string.Empty, "当前用户名已的经存在");
                }
                else
                {
                    PopupPanel.Ask(null, string.Empty, "The current user name already exist");
                }
            }
        }
        else
        {
            // If the request itself fails, the user is asked before Chuangjian re-validates the
            // name and resends.
            if (Localization.language == "中文")
            {
                PopupPanel.Ask(gameObject, "Chuangjian", "网络连接失败，是否重新连接？");
            }
            else
            {
                PopupPanel.Ask(gameObject, "Chuangjian", "Network connection failed. Retry now?");
            }
        }
    }
    void HadUserBo(bool T)
    {
        if (T)
        {
            // Sends the mall message 24 for UserBo.ub.userId, then enters the game through
            // JinRuYouXi, the same path ButtonTOMain takes.
            SocketSend.SendMSG_24_Mall(UserBo.ub.userId, 1);
            StartCoroutine(ShuJuQingQiu.QingQiu(gameObject, "JinRuYouXi"));
        }
        else
        {
            if (Localization.language == "中文")
            {
                PopupPanel.Ask(gameObject, "create_user", "网络连接失败，是否重新连接？");
            }
            else
            {
                PopupPanel.Ask(gameObject, "create_user", "Network connection failed. Retry now??");
            }
        }
    }
    public Transform GameAct;
    void JinRuYouXi(bool T)
    {
        if (T)
        {
            // Success ends the same way as ButtonTOMain.GetInScene: ShowMenu is sent to GameAct.
            GameAct.SendMessage("ShowMenu");
        }
        else
        {
            if (Localization.language == "中文")
            {
                PopupPanel.Ask(gameObject, "HadUserBo", "网络连接失败，是否重新连接？");
            }
            else
            {
                PopupPanel.Ask(gameObject, "HadUserBo", "Network connection failed. Retry now?");
            }
        }
    }
    void OnGUI()
    {
        // Draws an empty label at x = -100, left of the visible screen.
        GUI.Label(new Rect(-100, 10, 10, 10), string.Empty);
    }
}
