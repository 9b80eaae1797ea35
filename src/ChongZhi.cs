/*
 * Runs the purchase side of the top-up screen. Mobile starts a payment through Android calls or
 * CmBillingAndroid, and both payment paths record the order details in Mes. ZhifuResult2 credits
 * the bought pack, and ChongCash with sureChong exchanges userVRmb for userMoney. Purchase data
 * comes from statics that GoldContents and CashContents set before the messages arrive. ZhifuBao
 * raises flag, and Update then counts frames until it hides Loading after 600 of them, unless a
 * successful result clears the flag first.
 */
using ES2Types;
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ChongZhi : MonoBehaviour
{

    #region 安卓通信
    public MainMenu Main_;
    private AndroidJavaObject jos;
    public GameObject Loading;
    /// <summary>
    /// Static, so the waiting state is shared by every instance. It is raised only by ZhifuBao and
    /// cleared by the Update timeout or by a successful result.
    /// </summary>
    private static bool flag;
    #endregion

    #region 支付宝、支付
    public GameObject Zhifu;
    //支付宝通信地址
    public static string ZFBurl = "http://payment.example:20002/shebao_server?";
    public static bool zhifuflag;

    public GameObject zhifuLoad;
    #endregion

    #region 需要发送的参数
    private bool gold = true;

    /// <summary>
    /// Collects trace text appended by ZhifuResult and ZhifuResult2.
    /// </summary>
    private string str = "测试结果:";
    private bool focus;
    private int oldGold;
    private int numcunt;

    private static int timenum;
    private Dictionary<string, object> Mes = new Dictionary<string, object>();

    #endregion


    public static string error = string.Empty;


    void Awake()
    {
        // CmBillingAndroid is initialized only when SMSType is 4 at Awake. A later change through
        // GetSMSTypeCall does not run this again.
        if (ConfigGameMnager.SMSType == 4)
        {
            CmBillingAndroid.Instance.InitializeApp();
        }
    }
    void OnEnable()
    {
        Loading.SetActive(false);
        // Emptying Mes lets the next payment attempt add its order keys fresh.
        Mes.Clear();
        
    }

    private void ZhifuBao()
    {
        Zhifu.SetActive(false);
        flag = true;
        if (Application.platform == RuntimePlatform.Android)
        {
            string callbackurl = UnityEngine.Random.Range(1001, 1999) + string.Empty + (int)Time.time;         
        }
        try
        {

            // Dictionary.Add throws on a key that is already present, for example after an attempt
            // that did not clear Mes. The empty catch then leaves the earlier entries in place.
            Mes.Add("方式", "支付宝");
            Mes.Add("数量", goldPrice.DicGold[GoldContents.goldID].priceCNY.ToString());
            Mes.Add("描述", goldPrice.DicGold[GoldContents.goldID].summry);
        }
        catch { }
    }

    private void Mobile()
    {
        Zhifu.SetActive(false);
        Debug.Log("GoldContents.goldID::" + GoldContents.goldID);
        Debug.Log(" GoldContents.price::" + GoldContents.price);
        Debug.Log(" GoldContents.goodsName::" + GoldContents.goodsName);

        // Maps the price strings 6, 10 and 30, which GoldContents stores as goodsName, to the
        // names passed to the order call. Any other value passes through unchanged.
        GoldContents.goodsName = GoldContents.goodsName == "6" ? "金砖36363" : GoldContents.goodsName;
        GoldContents.goodsName = GoldContents.goodsName == "10" ? "金砖363636" : GoldContents.goodsName;
        GoldContents.goodsName = GoldContents.goodsName == "30" ? "金砖3636363" : GoldContents.goodsName;
        Debug.Log(" GoldContents.goodsName::" + GoldContents.goodsName);
        // The payment call is made only on Android. Other platforms only record the order details
        // below.
        if (Application.platform == RuntimePlatform.Android)
        {
            GetError("开始调用支付界面");
            bool b = false;
            if (b)
            {
                GoldContents.price += "00";

                try
                {
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

                    jo.Call("order", jo, GoldContents.goodsName, GoldContents.price, "Language", "ZhifuResult");
                }
                catch (System.Exception e)
                {
                    GetError("支付报错了：" + e.Message);
                    GetError("支付报错了：" + GoldContents.price);
                }
            }
            else if (ConfigGameMnager.SMSType == 4)
            {

                // With SMSType 4 the charge goes through CmBillingAndroid, and goldID is passed as
                // the billing point.
                GetError("进入和游戏支付");
                GetError("计费点: " + GoldContents.goldID);
                CmBillingAndroid.Instance.DoBilling(true, true, GoldContents.goldID, "2013101610121270", "Language", "HeYouxResult");
            }
            else
            {
                try
                {
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    // The current activity's order method receives the activity, goldID and
                    // goodsName, plus the strings Language and ZhifuResult. A Java-side exception
                    // is caught and only appended to error.
                    jo.Call("order", jo, GoldContents.goldID, GoldContents.goodsName, "Language", "ZhifuResult");
                }
                catch (System.Exception e)
                {
                    GetError("支付报错了：" + e.Message);
                    GetError("支付报错了：" + GoldContents.price);
                }
            }
        }

        try
        {

            Mes.Add("方式", "中国移动");
            Mes.Add("数量", goldPrice.DicGold[GoldContents.goldID].priceCNY.ToString());
            Mes.Add("描述", goldPrice.DicGold[GoldContents.goldID].summry);
        }
        catch { }
    }
    /// <summary>
    /// Opens the Android system settings screen by starting an Intent built from the settings
    /// action string on the current activity.
    /// </summary>
    private void CON()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject a = new AndroidJavaObject("java.lang.String", "android.settings.SETTINGS");
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", a);
        jo.Call("startActivity", intent);
    }

    private void ChongGold()
    {
        gold = true;
        Mobile();
    }
    private void ChongCash()
    {
        gold = false;
        // Compares userVRmb with the cost of the pack chosen through CashContents.goldID. If it is
        // short, the popup names GoGold on this object; otherwise it names sureChong to confirm
        // the exchange.
        if (UserBo.ub.userVRmb < cashPrice.DicCash[CashContents.goldID].gold)
        {
            PopupPanel.Ask(this.gameObject, "GoGold", "你的金砖数量不足,是否需要前去购买金砖");
        }
        else
        {
            PopupPanel.Ask(this.gameObject, "sureChong", "是否要用金砖换取钞票");
        }
    }
    private void sureChong()
    {
        // The balance was checked in ChongCash before this confirmation was offered. Both amounts
        // come from the same DicCash entry.
        UserBo.ub.userMoney += cashPrice.DicCash[CashContents.goldID].cash;
        UserBo.ub.userVRmb -= cashPrice.DicCash[CashContents.goldID].gold;
        GameObject.Find("AudioCash").audio.Play();
    }
    private void GoGold()
    {
        Main_.GoGold();
    }
    /// <summary>
    /// A callback without a parameter, treated as a successful payment.
    /// </summary>
    public void ZhifuResult()
    {
        str += "\n返回ZhifuResult()";
        ZhifuResult2(true);
    }
    public void ZhifuResult2(bool T)
    {
        str += "\n返回ZhifuResult(string str)   str=";
        if (T)
        {
            // Credits the gold of the pack in GoldContents.goldID, so that static must still hold
            // the bought pack's id when the result arrives.
            UserBo.ub.userVRmb += goldPrice.DicGold[GoldContents.goldID].gold;
            Loading.SetActive(false);
            flag = false;
            numcunt = 0;
            Mes.Clear();
            zhifuflag = true;
            zhifuLoad.SetActive(true);
        }

    }
    void Update()
    {
        if (flag)
        {
            // Counts frames, not seconds, so 600 frames is about ten seconds at 60 frames per
            // second.
            numcunt++;
            if (numcunt >= 600)
            {
                Loading.SetActive(false);
                flag = false;
                numcunt = 0;
            }
        }
        // Back or Menu hides Loading but leaves flag set, so the frame count keeps running.
        if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Menu))
        {
            Loading.SetActive(false);
        }
    }

    public void GetError(string info)
    {
        // error only grows, with each entry on a new line.
        error = error + "\r\n" + info;

    }
    public void OnGUI()
    {
    }
    public void GetSMSTypeCall(string s)
    {
        error = error + "SMS" + s;
        // Lets the Java side set the billing type. A non-numeric string makes int.Parse throw
        // before SMSType changes.
        ConfigGameMnager.SMSType = int.Parse(s);
    }
    

    /// <summary>
    /// Opens a more-games screen through the activity's moreGame method when SMSType is 3, or
    /// through CmBillingAndroid when it is 4. Other types do nothing.
    /// </summary>
    public static void MoreGame()
    {
        if (ConfigGameMnager.SMSType == 3)
        {
            //显示安购乐
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("moreGame");
        }
        if (ConfigGameMnager.SMSType == 4)
        { 
            //显示和游
			CmBillingAndroid.Instance.ShowMoreGames();
        }
    }
}
