/*
 * A modal message popup. Shw and ShowMessage store the text and raise a flag that the next Update
 * copies into meslabel. Ask sets the text directly and stores a target and method name that the
 * next Sure call sends once. Sure acts on typeindex: it closes, confirms, or sends a buy or sell
 * of ChangeMenu.gunId and waits for HadBuy or SellSeccess. Showing hides carmae3d and may disable
 * scal; closing restores both. Results leave through the static flags SureFlag and CloseFlag and
 * through fields on ChangeMenu.
 */
using UnityEngine;
public class popMes : MonoBehaviour
{
    public static bool SureFlag = false;

    public UILabel meslabel;
    public int buytype;
    bool show;
    bool ShowFlag;
    public GameObject carmae3d; 
    string strshowmes;
    int typeindex;
    public GameObject ButtonOne;
    public GameObject ButtonTwo;
    public static bool CloseFlag;
    public Transform point;
    public UIScrollView scal;
    public XSZD xszd;
    public GameObject part;
    void Update()
    {
        // Both flags lead to the same assignment, made on the first Update after Shw or
        // ShowMessage while the popup is active.
        if (show)
        {
            meslabel.text = strshowmes;
            show = false;
        }
        if (ShowFlag)
        {
            meslabel.text = strshowmes;
            ShowFlag = false;
        }
    }
    //供外部调用(展示窗口)()
    public void Shw(string showmes, int index)
    {
        // Index 0 leaves the scroll view enabled; any other index disables it until the popup
        // closes.
        if (index != 0 && scal != null)
        {
            scal.enabled = false;
        }
        carmae3d.SetActive(false);
        gameObject.SetActive(true);
        strshowmes = showmes;
        typeindex = index;
        show = true;
    }
    //关闭窗口
    void Close()
    {
        CloseFlag = true;
        carmae3d.SetActive(true);
        gameObject.SetActive(false);
        if (scal != null)
        {
            scal.enabled = true;
        }
    }
    //确认按钮(传递回掉)
    void Sure()
    {
        // A callback set through Ask is sent once, first, and hides the popup, but the typeindex
        // branch below still runs.
        if (obj != null)
        {
            obj.SendMessage(functionname);
            obj = null;
            gameObject.SetActive(false);
        }
      
        // -1 only swaps which button is visible and keeps the popup open.
        if (typeindex == -1)
        {
            ButtonOne.SetActive(true);
            ButtonTwo.SetActive(false);
        }
        else {
            ButtonOne.SetActive(false);
            ButtonTwo.SetActive(true);
            // 0 closes the popup; 1 also closes it and raises SureFlag.
            if (typeindex == 0)
            {
                carmae3d.SetActive(true);
                gameObject.SetActive(false);
            }
            else if (typeindex == 1)
            {
                carmae3d.SetActive(true);
                SureFlag = true;
                gameObject.SetActive(false);
            }
            else if (typeindex == 4)
            {
                SocketSend.SendMSG_23_gunBuy(ChangeMenu.gunId, UserBo.ub.userId);
                // The "AudioCash" object is looked up by name on each purchase or sale.
                GameObject.Find("AudioCash").transform.audio.Play();
                StartCoroutine(ShuJuQingQiu.QingQiu(gameObject, "HadBuy"));
            }
            else if (typeindex == 3)
            {
                SocketSend.SendMSG_32_gunSell(ChangeMenu.gunId, UserBo.ub.userId);
                GameObject.Find("AudioCash").transform.audio.Play();
                StartCoroutine(ShuJuQingQiu.QingQiu(gameObject, "SellSeccess"));
            }
        }
        // The scroll view is re-enabled for every typeindex, even when the popup stays open.
        if (scal != null)
        {
            scal.enabled = true;
        }
    }
    /// <summary>
    /// Forwards the result to xszd when it is active. On success, it spawns part under point at the
    /// local origin with scale zero, sets ChangeMenu.hadup and closes.
    /// </summary>
    void HadUp(bool T)
    {
        if (xszd.gameObject.activeInHierarchy)
        {
            xszd.GetDo(T);
        }
        if (T)
        {
            if (part != null)
            {
                GameObject effect = Instantiate(part) as GameObject;
             effect.transform.parent = point;
             effect.transform.localPosition = new Vector3(0, 0, 0);
             effect.transform.localScale = new Vector3(0, 0, 0);
            }
            carmae3d.SetActive(true);
            ChangeMenu.hadup = true;
            gameObject.SetActive(false);
        }
    }
    void HadBuy(bool T)
    {
        if (xszd.gameObject.activeInHierarchy)
        {
            xszd.GetDo(T);
        }
        // With T true the popup closes even when SocketReceive.issucceed is false; only a
        // successful reply records the gun and raises the flags. With T false the popup stays
        // open.
        if (T)
        {
            carmae3d.SetActive(true);
            if (SocketReceive.issucceed)
            {
                ConfigOfGunBase.BuyGun(ChangeMenu.gunId);
                ChangeMenu.buyFlag = true;
                SureFlag = true;
            }
            gameObject.SetActive(false);
        }
    }
    void SellSeccess(bool T)
    {
        if (xszd.gameObject.activeInHierarchy)
        {
            xszd.GetDo(T);
        }
        if (T)
        {
            // A sold gun that is equipped is cleared from its slot, both in memory and in
            // PlayerPrefs, before ConfigOfGunBase.SallGun runs. Because of the else, an id
            // matching both slots clears only zhushouID.
            if (ChangeMenu.gunId == UserGuns.zhushouID)
            {
                UserGuns.zhushouID = 0;
                PlayerPrefs.SetInt("zhushouId", 0);
            }
            else if (ChangeMenu.gunId == UserGuns.fushouID)
            {
                UserGuns.fushouID = 0;
                PlayerPrefs.SetInt("fushouId", 0);
            }
            ConfigOfGunBase.SallGun(ChangeMenu.gunId);
            carmae3d.SetActive(true);
            ChangeMenu.SellSeccess = true;
            if (scal != null)
            {
                scal.enabled = true;
            }
            gameObject.SetActive(false);
        }
    }
    //用于单纯显示无回调的信息框showMessage(messge)
    public void ShowMessage(string LabelStr)
    {
        // typeindex is not changed here, so a later Sure acts on whatever index the last Shw set.
        ButtonOne.SetActive(false);
        carmae3d.SetActive(false);
        this.gameObject.SetActive(true);
        strshowmes = LabelStr;
        ShowFlag = true;
    }
    GameObject obj;
    string functionname;
    //用于单纯显示有回调的信息Ask("message","gameobject","functionname回调的名字")
    public void Ask(string showmessage, GameObject obj, string functionname)
    {
        meslabel.text = showmessage;
        this.functionname = functionname;
        this.obj = obj;
    }
}
