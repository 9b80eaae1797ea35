/*
 * Drives menu navigation: starting play, going back to the account panel, and moving among the
 * top-up views and _tili. now_tag records which view is showing, and Tuichuchongzhi reads it to
 * decide where back leads. Each entry method therefore sets the tag after any call that sets its
 * own. While these views are open, ca's GameObject is off; Jinruchongzhi also turns
 * CameraRect.UserDrag off, and Tuichuchongzhi turns it back on.
 */
using System.Collections;
using LitJson;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public GameObject _chongzhi;
    public GameObject _chongzhiItem;
    public GameObject _chongzhijin;
    public UIPanel _chongzhiItem2;
    public UIPanel _chongzhijin2;
    public GameObject _chongzhiR;
    public GameObject _tili;
    public GameObject _zhujiemian;
    public GameObject main;
    public GameObject Zhuce;
    public GameObject Anchor;
    public Camera ca;
    public TweenPosition backui;
    private string now_tag = string.Empty;

    /// <summary>
    /// Static. StartPlay changes it from 0 to 1 and leaves any other value alone.
    /// </summary>
    public static int Destrytype = 0;

    private void toPlay()
    {
        StartCoroutine("StartPlay");
    }

    IEnumerator StartPlay()
    {
        if (Destrytype == 0) Destrytype = 1;
		     
        start_main.scenename = "Battel";

        Debug.Log("当前剧情" + UserBo.ub.userDramaId);
        // When JuQingList.xszd[0] is 0, the first level launches directly with a fixed gameID
        // array that holds the user id. Otherwise the map scene loads.
        if (JuQingList.xszd[0] == 0)
        {
            ReadyInGame.gameID = new int[]
								{
									1,UserBo.ub.userId,1,0,0,0,0,0
								};
            PlayG(true);
        }
        else
        {
            DaBenY();
        }
       
        yield return new WaitForSeconds(0.1f);
    }

    private void PlayG(bool T)
    {
        if (T)
        {
            // Sets a fixed loadout for the first level: gun 1001 with its model and type from
            // ConfigOfGunBase, 96 in HERT[0] and 20 in both BULLET slots.
            int gunid = 1001;
            MessionControl.StartType = 1;
            PlayerPrefs.SetInt("PlayNum", 1);
            MessionControl.attackType = 1;
            LevelSelect.nowID = 1;
            PlayerControl.HERT[0] = 96;
            PlayerControl.MOLDLEID[0] = ConfigOfGunBase.GunBase[gunid].modeId;
            PlayerControl.BULLET[0] = PlayerControl.BULLET[1] = 20;
            PlayerControl.GUNID[0] = gunid;
            PlayerControl.GUNTYPE[0] = ConfigOfGunBase.GunBase[gunid].gunType;

            // Copies the ids of achievements with locationId 1 into ResultShow.Tags in order, so
            // Tags needs a slot for each match.
            int tags = 0;
            for (int i = 0; i < AchievementList.AList.Count; i++)
            {
                if (AchievementList.AList[i].locationId == 1)
                {
                    ResultShow.Tags[tags] = AchievementList.AList[i].id;
                    tags++;
                }
            }
            // The experience and money rewards come from game 1's rewardId.
            LevelSelect.exp = Reward.rewardExp[GameInfo.DicGameInfo[1].rewardId].rewardNum;
            LevelSelect.money = Reward.rewardCash[GameInfo.DicGameInfo[1].rewardId].rewardNum;

            // Both play paths load the Loading scene after setting Loading.SceneName.
            Loading.SceneName = "10801001";
            Application.LoadLevel("Loading");
        }
    }

    private void DaBenY()
    {
        Loading.SceneName = "map";
        Application.LoadLevel("Loading");
    }

    private void GoinDaBenY(bool T)
    {
        if (T)
        {
            Loading.SceneName = "map";
            Application.LoadLevel("Loading");
        }
        else
        {
            // Failure offers a retry through DaBenY, which loads the map without any check.
            PopupPanel.Ask(this.gameObject, "DaBenY", "网络连接失败，是否重新连接？");
        }
    }

    private void ReAccount()
    {
        main.SetActive(false);
        Zhuce.SetActive(true);
        // Uses DiPanControl.FunName, so Anchor receives PanelOption with Panel_DengLu.
        Anchor.SendMessage(DiPanControl.FunName, "Panel_DengLu");
    }


    private void Jinruchongzhi()
    {
        // Does nothing if _chongzhi is already active, so repeated clicks do not reset the view.
        if (_chongzhi.activeInHierarchy == false)
        {
            CameraRect.UserDrag = false;
            HadCC(true);
        }
    }


    private void JinruchongzhiItem()
    {
        if (ca != null) ca.gameObject.SetActive(false);
        _chongzhiR.SetActive(false);
        _chongzhiItem.SetActive(true);
        now_tag = "chongzhiItem";
    }

    private void HadCC(bool T)
    {
        if (T)
        {
            // Opens _chongzhi on _chongzhiR with both the item view and _chongzhijin closed, and
            // tags the state chongzhi.
            if (ca != null) ca.gameObject.SetActive(false);
            if (_zhujiemian != null) _zhujiemian.SetActive(false);
            _chongzhi.SetActive(true);
            _chongzhiR.SetActive(true);
            _chongzhiItem.SetActive(false);
            _chongzhijin.SetActive(false);
            if (_tili != null) _tili.SetActive(false);
            now_tag = "chongzhi";
        }
    }

    private void JinruchongzhiItem2()
    {
        if (ca != null) ca.gameObject.SetActive(false);

        // Resets the scroll panel's position and clip before showing it. The clip x is half the
        // screen width, for example 640 on a 1280-pixel screen, and its height is 1536.
        _chongzhijin2.transform.localPosition = new Vector3(0, 0, -20);
        _chongzhiR.SetActive(false);
        _chongzhijin.SetActive(true);
        _chongzhijin2.clipRange = new Vector4(Screen.width * 0.5f, 0, Screen.width, 1536);
        now_tag = "chongzhiJin";
    }

    private void Tuichuchongzhi()
    {
        if (ca != null) ca.gameObject.SetActive(true);
        // Back steps by tag. chongzhi closes the root. chongzhiItem and chongzhiJin return to
        // _chongzhiR with tag chongzhi. chongzhi_ closes the root and then opens _tili. GoGold_
        // switches to the item view with tag GoldObj. CashObj and GoldObj close the root and show
        // _zhujiemian.
        if (now_tag == "chongzhi")
        {
            _chongzhi.SetActive(false);
            if (_zhujiemian != null) _zhujiemian.SetActive(true);
            now_tag = string.Empty;
        }
        else if (now_tag == "chongzhiItem")
        {
            // The camera is hidden again because the first line of this method showed it.
            if (ca != null) ca.gameObject.SetActive(false);
            _chongzhiR.SetActive(true);
            _chongzhiItem.SetActive(false);
            _chongzhiItem2.transform.localPosition = new Vector3(0, 0, -20);
            now_tag = "chongzhi";
        }
        else if (now_tag == "chongzhiJin")
        {
            if (ca != null) ca.gameObject.SetActive(false);
            _chongzhiR.SetActive(true);
            _chongzhijin.SetActive(false);
            _chongzhijin2.transform.localPosition = new Vector3(0, 0, -20);
            now_tag = "chongzhi";
        }
        else if (now_tag == "chongzhi_")
        {
            _chongzhi.SetActive(false);
            if (_zhujiemian != null) _zhujiemian.SetActive(true);
            now_tag = string.Empty;

            Jinrutili();
        }
        else if (now_tag == "GoGold_")
        {

            _chongzhijin.SetActive(false);
            // JinruchongzhiItem sets now_tag to chongzhiItem, so it is overwritten with GoldObj
            // afterwards. The next back then closes the root.
            JinruchongzhiItem();
            now_tag = "GoldObj";
        }
        else if (now_tag == "CashObj")
        {
            _chongzhijin.SetActive(false);
            _chongzhi.SetActive(false);
            if (_zhujiemian != null) _zhujiemian.SetActive(true);
            now_tag = string.Empty;
        }
        else if (now_tag == "GoldObj")
        {
            // GoldObj also restores Time.timeScale to 1.
            Time.timeScale = 1;
            _chongzhijin.SetActive(false);

            _chongzhi.SetActive(false);
            if (_zhujiemian != null) _zhujiemian.SetActive(true);
            now_tag = string.Empty;
        }
        // Dragging is turned back on for every tag, including an empty or unknown one.
        CameraRect.UserDrag = true;
    }
    /// <summary>
    /// Called from ChongZhi.GoGold when the balance is short. The tag GoGold_ makes back lead to
    /// the item view.
    /// </summary>
    public void GoGold()
    {
        JinruchongzhiItem2();
        _chongzhiItem.SetActive(false);
        now_tag = "GoGold_";
    }

    public void Jinti(bool T)
    {
        if (T)
        {
            if (ca != null) ca.gameObject.SetActive(false);
            _chongzhiItem.SetActive(false);

            // _tili opens only if it is not already active; otherwise only the camera and the item
            // view change.
            if (_tili.activeInHierarchy == false)
            {
                if (_zhujiemian != null) _zhujiemian.SetActive(false);
                _chongzhi.SetActive(false);
                _tili.SetActive(true);
            }


        }

    }

    /// <summary>
    /// Opens _chongzhijin inside the root with tag chongzhi_, so back closes the root and then
    /// opens _tili.
    /// </summary>
    public void JinItem2()
    {
        _chongzhi.SetActive(true);
        JinruchongzhiItem2();
        now_tag = "chongzhi_";
    }
    /// <summary>
    /// Opens _chongzhijin with tag GoldObj, so back closes the whole root.
    /// </summary>
    public void GoldObj()
    {
        _chongzhi.SetActive(true);
        _chongzhiItem.SetActive(false);
        JinruchongzhiItem2();
        now_tag = "GoldObj";
    }

    /// <summary>
    /// Opens the item view with tag CashObj, which replaces the tag JinruchongzhiItem set.
    /// </summary>
    public void CashObj()
    {
        _chongzhi.SetActive(true);
        _chongzhijin.SetActive(false);

        JinruchongzhiItem();
        now_tag = "CashObj";
    }

    public void Jinrutili()
    {
        Jinti(true);
    }

    /// <summary>
    /// Leaves _tili by restoring the camera and _zhujiemian. now_tag is not touched.
    /// </summary>
    private void Tuichutili()
    {
        if (ca != null) ca.gameObject.SetActive(true);
        _tili.SetActive(false);
        if (_zhujiemian != null) _zhujiemian.SetActive(true);
    }
    /// <summary>
    /// 金砖交换钞票
    /// </summary>
    private void GoldToCash()
    {
        
    }
   
}
