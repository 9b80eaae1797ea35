/*
 * Fills one gold-pack entry from an '='-separated string, starts its purchase on click and credits
 * gold when a result string comes back. Chongzhi_Click fills the statics goldID, price and
 * goodsName that ChongZhi and ChongzhiShow read, registers this object as
 * ChongzhiResult.ChongzhiObj and shows ShuJuQingQiu.quan_. ZhifuResult hides quan_ again.
 */
using UnityEngine;

public class GoldContents : MonoBehaviour {
    public UILabel[] goldNum;
    public static string goldID;
    public static string price;
    public static string goodsName;
    private string[] str2;
    public GameObject[] ZHifu;
    private void CashALL(string str)
    {
        str2 = str.Split('=');//{ '金砖包', '充值数量', '花费人名币', '编号'}
        goldNum[0].text = str2[0];
        goldNum[1].text = str2[1];
		if (Localization.language == "中文")
		{
			// The price gets 元 only when Localization.language is 中文; every other language gets $.
			goldNum[2].text = str2[2] + "元";
		}
		else
		{
			goldNum[2].text = str2[2] + "$";
		}
        switch (str2[1])
        {
            case "60":
                ZHifu[0].SetActive(true);
                ZHifu[1].SetActive(false);
                ZHifu[2].SetActive(false);
                break;
            case "150":
                ZHifu[1].SetActive(true);
                ZHifu[0].SetActive(false);
                ZHifu[2].SetActive(false);
                break;
            case "500":
                ZHifu[2].SetActive(true);
                ZHifu[1].SetActive(false);
                ZHifu[0].SetActive(false);
                break;
            default:
                ZHifu[0].SetActive(true);
                ZHifu[1].SetActive(false);
                ZHifu[2].SetActive(false);
                break;
        }
    }
    private void Chongzhi_Click()
    {
        // goldID is the fifth field, the product code in the GoldShow strings, for example 001 for
        // the first pack under SMSType 4. price and goodsName both take the third field, such as
        // 6.
        goldID = str2[4];
        price = str2[2].TrimEnd('元');
        goodsName = str2[2].TrimEnd('元');
        ChongzhiResult.ChongzhiObj = gameObject;
        transform.parent.parent.parent.SendMessage("Chongzhi");
        ShuJuQingQiu.quan_.SetActive(true);
    }
    private void ZhifuResult(string str)
    {
        ShuJuQingQiu.quan_.SetActive(false);
        if (str == "1")
        {
            // Only the result string 1 credits gold, using the amount shown in the second label,
            // for example 60.
            UserBo.ub.userVRmb += int.Parse(goldNum[1].text);
            EsaySaveData.Instance.SaveUserInfo();
        }
        else
        {
        }
    }
}
