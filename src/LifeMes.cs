/*
 * Runs the revive dialog. Enabling it freezes game time. Confirming spends 12 gold to refill the
 * player's life, or offers a recharge when gold is short. Declining clears player.canbuylife. Both
 * the revive and the decline set timeScale back to 1 and hide the dialog.
 */
using UnityEngine;

public class LifeMes : MonoBehaviour
{
    public PlayerControl player;

    public GameObject chongzhi;

    private void OnEnable()
    {
        // A timeScale of 0 stops everything on scaled time until a revive or decline resets it.
        Time.timeScale = 0f;
    }

    private void SuerHF()
    {
        // This threshold must match the 12 deducted in HadHuiFu. Below it, confirming routes to
        // the recharge target instead.
        if (UserBo.ub.userVRmb < 12)
        {
            if (Localization.language == "中文")
            {
                PopupPanel.Ask(chongzhi, "Jinruchongzhi", "金砖不足以恢复生命,是否前往充值？");
            }
            else
            {
                PopupPanel.Ask(chongzhi, "Jinruchongzhi", "Need more gold,Recharge now?");
            }
        }
        else
        {
            HadHuiFu(true);
        }
    }

    private void HadHuiFu(bool T)
    {
        if (T)
        {
            UserBo.ub.userVRmb -= 12;
            EsaySaveData.Instance.SaveUserInfo();
            player.LIFE = player.OldLife;
            // The cast to float avoids integer division. Since LIFE was just set to OldLife, the
            // bar fills to 1.
            player.xuetiao.fillAmount = (float)player.LIFE / player.OldLife;
            Time.timeScale = 1f;
            base.gameObject.SetActive(false);
        }
        else if (Localization.language == "中文")
        {
            // A false argument offers a retry that calls SuerHF, which checks the gold again.
            PopupPanel.Ask(base.gameObject, "SuerHF", "网络连接失败，是否重试？");
        }
        else
        {
            PopupPanel.Ask(base.gameObject, "SuerHF", "Network connection failed, try again?");
        }
    }

    private void CloseThis()
    {
        player.canbuylife = false;
        Time.timeScale = 1f;
        base.gameObject.SetActive(false);
    }
}
