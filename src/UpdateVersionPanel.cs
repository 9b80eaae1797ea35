/*
 * Drives the startup screen that checks versions and loads configuration data. GetVersion copies a
 * version JSON object into static fields. MyStart sets the bar to full and goes straight to
 * DoYield(61), which parses the bundled setup asset and then passes "Denglu" to
 * ShuJuQingQiu.QingQiu. MyInit sends request 5 and passes "GetVersion5" the same way. GetVersion5
 * then either requests interface 6 through DoYield(6) or falls back to branch 61. Get_6_version
 * writes strs to setup.txt and saves the versions before calling Denglu. On failure, loadings is
 * hidden and buttons shown, whose handlers ReStartThis and TuiChu retry or quit.
 */
using UnityEngine;
using System.Collections;
using System;
using Boomlagoon.JSON;
using System.IO;
public class UpdateVersionPanel : MonoBehaviour
{
    public UILabel lblSlider;
    public UISlider spSlider;
    public UILabel mess;
    public GameObject loadings;
    public GameObject buttons;
    public static int _system;//系统
    public static int _dataVersion;//数据版本
    public static int _gameVersion;//游戏版本
    public static int _modeVersion;//模式版本
    public static int _dataIsLast;//数据是否最新
    public static int _gameIsLast;//游戏是否最新
    public static int _modeIsLast;//模式是否最新


    public static string dataURL=string.Empty;
    public static string gameURL = string.Empty;
    public static string modeURL = string.Empty;
    public static string strs = string.Empty;//存储字符串
    public float jindu;
    public static string str = string.Empty;//测试

    public UILabel tex;
    public TextAsset setup;
    public TextAsset suerGun;
    public Transform  gameact;
  
    
    //解析版本Json
    public static void GetVersion(JSONObject obj)
    {
        // GetNumber gives a double, and Convert.ToInt32 rounds it to the nearest integer. These
        // number keys are read unconditionally, unlike the URLs below.
        _system =Convert.ToInt32(obj.GetNumber("system"));
        _dataVersion = Convert.ToInt32(obj.GetNumber("dataVersion"));
        _gameVersion = Convert.ToInt32(obj.GetNumber("gameVersion"));
        _modeVersion = Convert.ToInt32(obj.GetNumber("modeVerions"));
        // A URL is overwritten only when its key is present, so otherwise the previous value
        // stays.
        if (obj.ContainsKey("dataURL"))
        {
            dataURL = obj.GetString("dataURL");
        }
        if (obj.ContainsKey("gameURL"))
        {
            gameURL = obj.GetString("gameURL");
        }
        if (obj.ContainsKey("modeURL"))
        {
            modeURL = obj.GetString("modeURL");
        }
        _dataIsLast = Convert.ToInt32(obj.GetNumber("dataIsLast"));
        _gameIsLast = Convert.ToInt32(obj.GetNumber("gameIsLast"));
        _modeIsLast = Convert.ToInt32(obj.GetNumber("modeIsLast"));
    }
    // Use this for initialization
    void Start()
    {
    }
    [ContextMenu("MyStart")]
    public void MyStart()
    {
        // This entry point skips the network check and uses the bundled data branch 61.
        lblSlider.text = "100%";
        spSlider.sliderValue = 1;
        StartCoroutine(DoYield(61));
    }
    //0.开始入口
    IEnumerator MyInit()
    {
        yield return new WaitForSeconds(1.0f);
        //发送数据请求 5号接口
        SocketReceiveRespond.uvp = this;
        start_logic.jindu = 1;
        // Only the exact language value "中文" gets Chinese text; any other language falls back to
        // English.
        if (Localization.language == "中文")
        {
            tex.text = "正在检查更新……";
        }
        else
        {
            tex.text = "Updating Data……";
        }
        start_logic.text_ += "\nqing qiu 5 hao zi yuan.";
        // The request reports the versions stored by Get_6_version. PlayerPrefs.GetInt returns 0
        // for keys never saved, so a first run sends zeros.
        SocketSend.SendMSG5(PlayerPrefs.GetInt("_dataVersion"), PlayerPrefs.GetInt("_system"), PlayerPrefs.GetInt("_gameVersion"), PlayerPrefs.GetInt("_modeVersion"));
        StartCoroutine(ShuJuQingQiu.QingQiu(gameObject, "GetVersion5"));
    }
    void GetVersion5(bool T)
    {
        if (T)
        {
            str += "\n 5号接'口'解析完成";
            // Single quotes are swapped for double quotes only in the log output; str keeps the
            // single quotes.
            Debug.Log(str.Replace("'","\""));
            Debug.Log(_dataIsLast + "                        是否需要更新（1-不需要      0-需要）");
            str += "\n  标记：" + _dataIsLast + "     是否需要更新（1-不需要      0-需要）";
            
            // Only 1 means the data is current, so any other value, including 0, starts the
            // interface 6 download.
            if (_dataIsLast != 1)
            {
                StartCoroutine(DoYield(6));
            }
            else
            {
                // Current data skips the download, resets SocketReceive.result and parses the
                // bundled setup instead.
                SocketReceive.result = false;
                StartCoroutine(DoYield(61));
            }
        }
        else
        {
            if (Localization.language == "中文")
            {
                mess.text = "亲，您当前网络状况不好，是否重试连接？";
            }
            else
            {
                mess.text = "Network connection failed. Retry now?";
            }
            buttons.SetActive(true);
            loadings.SetActive(false);
        }
    }
    void Denglu()
    {
        transform.parent.SendMessage("PanelOption", "Panel_DengLu");
    }
        /// <summary>
    /// 数据请求6号接口 
    /// </summary>
    /// <returns></returns>
    IEnumerator DoYield(int type_)
    {
        // Every step waits half a second before starting.
        yield return new WaitForSeconds(0.5f);
        switch (type_)
        {
            case 6:
                start_logic.jindu = 2;
                if (Localization.language == "中文")
                {
                    tex.text = "正在下载配置数据……";
                }
                else
                {
                    tex.text = "Download Data……";
                }
                SocketSend.SendMSG_6_version();//获取6号接口
                StartCoroutine(ShuJuQingQiu.QingQiu(gameObject, "Get_6_version"));
                break;
            case 61:
                start_logic.jindu = 2;
                if (Localization.language == "中文")
                {
                    tex.text = "正在解析配置数据……";
                }
                else
                {
                    tex.text = "Processing Data...";
                }
                // The text of the bundled setup asset is parsed directly, without any download.
                SocketReceive.DealMSG6(setup.ToString());
                StartCoroutine(ShuJuQingQiu.QingQiu(gameObject, "Denglu"));
                break;
        }
    }
    void Get_6_version(bool T)
    {
        if (T)
        {
            str += "\n 写入文本";
            StreamWriter sw=null;
            // Android and iPhone players write under persistentDataPath; every other platform
            // writes under dataPath.
            if (Application.platform == RuntimePlatform.Android || Application.platform ==RuntimePlatform.IPhonePlayer)
            {
                sw = new StreamWriter(Application.persistentDataPath + "/setup.txt");
            }
            else
            {
             sw = new StreamWriter(Application.dataPath + "/setup.txt");
            }
            // strs must already hold the downloaded configuration, and the StreamWriter replaces
            // any existing file.
            sw.WriteLine(strs);
            sw.Flush();
            sw.Close();
            // The versions are saved only after the file is written, so the next request 5 reports
            // versions that match the stored data.
            PlayerPrefs.SetInt("_system", _system);
            PlayerPrefs.SetInt("_dataVersion", _dataVersion);
            PlayerPrefs.SetInt("_gameVersion", _gameVersion);
            PlayerPrefs.SetInt("_modeVersion", _modeVersion);
            Debug.Log("setup配置写入完成    ");
            //8.登录流程
            Denglu();
        }
        else
        {
            if (Localization.language == "中文")
            {
                mess.text = "亲，您当前网络状况不好，是否重试连接？";
            }
            else
            {
                mess.text = "Network connection failed. Retry now?";
            }
            buttons.SetActive(true);
            loadings.SetActive(false);
        }
    }
    void GetQingQiuResult(string str)
    {
        // Only the "GetVersion5" name brings up the retry buttons; every other name is ignored.
        switch (str )
        {
            case "GetVersion5":
            if (Localization.language == "中文")
            {
                mess.text = "亲，您当前网络状况不好，是否重试连接？";
            }
            else
            {
                mess.text = "Network connection failed. Retry now?";
            }
            buttons.SetActive(true);
            loadings.SetActive(false);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Retrying goes through MyStart, which means the bundled data branch rather than the network
    /// check.
    /// </summary>
    void ReStartThis()
    {
        buttons.SetActive(false);
        loadings.SetActive(true);
        MyStart();
    }
    void TuiChu()
    {
        Application.Quit();
    }
}
