using UnityEngine;

public class MainMessage : MonoBehaviour
{
    public UILabel money;

    public UILabel gold;

    public UISprite junxian;

    public UILabel junxianname;

    public UISprite jingyan;

    public UILabel jingyanm;

    public UILabel username;

    public UISprite exp;

    public UILabel expnum;

    public UISprite tili;

    public UILabel tiligeshu;

    public UILabel level;

    public UILabel daojishi;

    private float next;

    private float daoji;

    private int oldlevel;

    private int old_time;

    private int levelcunt;

    public GameObject LevelUp;

    public GameObject TopMsg;

    public UILabel TopLabel1;

    public UILabel TopLabel2;

    public GameObject TopMax;

    public GameObject TopNoMax;

    public int 恢复体力间隔 = 2;

    public static int show = 0;

    private void Start()
    {
        // Regeneration interval in seconds comes from config and overrides the inspector value.
        恢复体力间隔 = UserHpList.powerRecoveryTime;
        if (PlayerPrefs.GetInt("oldTime") == 0)
        {
            old_time = (int)ConventTime.GetNowTimeSeconds();
        }
        else
        {
            old_time = PlayerPrefs.GetInt("oldTime");
        }
        int nowTimeSeconds = (int)ConventTime.GetNowTimeSeconds();
        // Elapsed time is divided by 1000, so GetNowTimeSeconds is treated as milliseconds here;
        // 125000 gives 125 s.
        int elapsed = (nowTimeSeconds - old_time) / 1000;
        Debug.Log("时间剪发：" + elapsed);
        if (nowTimeSeconds > old_time && UserBo.ub.userPower < UserBo.ub.userMPower)
        {
            // Offline regen: with a 300 s interval and 650 s away, 2 points are added and the
            // countdown resumes at 250. The result is capped at maximum stamina.
            if (elapsed > 恢复体力间隔)
            {
                UserBo.ub.userPower += elapsed / 恢复体力间隔;
                show = 恢复体力间隔 - elapsed % 恢复体力间隔;
                if (UserBo.ub.userPower >= UserBo.ub.userMPower)
                {
                    UserBo.ub.userPower = UserBo.ub.userMPower;
                    show = 0;
                }
                EsaySaveData.Instance.SaveUserInfo();
            }
            else
            {
                // Short absences continue the saved countdown minus the time away.
                show = PlayerPrefs.GetInt("timeshow") - elapsed;
            }
        }
    }

    /// <summary>
    /// Countdown ticks once per real second of game time; at zero it adds a point and stamps
    /// oldTime for the next offline calculation.
    /// </summary>
    private void Update()
    {
        if (UserBo.ub.userPower < UserBo.ub.userMPower)
        {
            if (show <= 0)
            {
                UserBo.ub.userPower++;
                EsaySaveData.Instance.SaveUserInfo();
                show = 恢复体力间隔;
                daoji = Time.time;
                PlayerPrefs.SetInt("oldTime", (int)ConventTime.GetNowTimeSeconds());
            }
            else if (Time.time > daoji)
            {
                daoji = Time.time + 1f;
                show--;
                daojishi.text = ConventTime.ConTime(show);
            }
        }
        else
        {
            show = 0;
            daojishi.text = string.Empty;
        }
    }

    private void ButtonAction(int ThisNum)
    {
        switch (ThisNum)
        {
            case 10:
                TopMsg.gameObject.SetActive(false);
                break;
            case 11:
                TopMsg.gameObject.SetActive(true);
                if (UserBo.ub.userLv >= 60)
                {
                    TopMax.gameObject.SetActive(true);
                    TopNoMax.gameObject.SetActive(false);
                }
                else
                {
                    TopMax.gameObject.SetActive(false);
                    TopNoMax.gameObject.SetActive(true);
                    TopLabel1.text = UserBo.ub.userExp.ToString();
                    TopLabel2.text = UserBo.ub.userMaxExp.ToString();
                }
                break;
        }
    }

    /// <summary>
    /// A change in the stored level triggers the level-up popup; the first run after install also
    /// counts as a change.
    /// </summary>
    private void FixedUpdate()
    {
        if (PlayerPrefs.GetInt("UserLevel") != UserBo.ub.userLv)
        {
            PlayerPrefs.SetInt("UserLevel", UserBo.ub.userLv);
            if (LevelUp != null)
            {
                LevelUp.SetActive(true);
            }
        }
#if UNITY_EDITOR
        if (Input.GetKeyDown(KeyCode.F1))
        {
            UserBo.ub.userVRmb += 1000;
        }
#endif
        // The rank badge is refreshed only when the level changes; JunXian must have an entry for
        // every level reached.
        if (junxian != null && oldlevel != UserBo.ub.userLv)
        {
            junxianname.text = JunXian.junxian[UserBo.ub.userLv].rankName;
            junxian.spriteName = JunXian.junxian[UserBo.ub.userLv].rankId.ToString();
            oldlevel = UserBo.ub.userLv;
        }
        if (jingyan != null)
        {
            jingyan.fillAmount = 0.5f;
        }
        if (jingyanm != null)
        {
            jingyanm.text = "50%";
        }
        if (tili != null)
        {
            tili.fillAmount = (float)UserBo.ub.userPower / UserBo.ub.userMPower;
        }
        if (tiligeshu != null)
        {
            tiligeshu.text = UserBo.ub.userPower + "/" + UserBo.ub.userMPower;
        }
        if (money != null)
        {
            money.text = UserBo.ub.userMoney.ToString();
        }
        if (gold != null)
        {
            gold.text = UserBo.ub.userVRmb.ToString();
        }
        if (username != null)
        {
            username.text = UserBo.ub.userName;
        }
        if (level != null)
        {
            level.text = UserBo.ub.userLv.ToString();
        }
        if (exp != null)
        {
            // The 0.01 prevents division by zero; the percentage text below has no such guard.
            exp.fillAmount = (float)UserBo.ub.userExp / (UserBo.ub.userMaxExp + 0.01f);
        }
        if (expnum != null)
        {
            expnum.text = UserBo.ub.userExp * 100 / UserBo.ub.userMaxExp + "%";
        }
    }

    private void OnApplicationQuit()
    {
        MySocket.DicConnect();
    }
}
