/*
 * Fills one cash-pack entry from an '='-separated string, then reports a click on it to an
 * ancestor. CashALL keeps the split fields in str2, copies the first three into the labels and
 * shows one image by the amount. Chongzhi_Click reads the fourth field from that same str2 into
 * the static goldID, so CashALL must have run first, and then messages the transform three parents
 * up.
 */
using UnityEngine;

public class CashContents : MonoBehaviour {
    public UILabel[] goldNum;
    public static int goldID;
    private string[] str2;

    public GameObject[] cash;
    private void CashALL(string str)
    {
        str2 = str.Split('=');//{ '金砖包', '充值数量', '花费人名币', '编号'}
        goldNum[0].text = str2[0];
        goldNum[1].text = str2[1];
        goldNum[2].text = str2[2];
        // Only the amounts 1000, 5000 and 10000 get their own image. Any other amount falls back
        // to the first image, and cash[3] is hidden in every case.
        switch (str2[1])
        {
            case "1000":
                cash[0].SetActive(true);
                cash[1].SetActive(false);
                cash[2].SetActive(false);
                cash[3].SetActive(false);
                break;
            case "5000":
                cash[0].SetActive(false);
                cash[1].SetActive(true);
                cash[2].SetActive(false);
                cash[3].SetActive(false);
                break;
            case "10000":
                cash[0].SetActive(false);
                cash[1].SetActive(false);
                cash[2].SetActive(true);
                cash[3].SetActive(false);
                break;
            default:
                cash[0].SetActive(true);
                cash[1].SetActive(false);
                cash[2].SetActive(false);
                cash[3].SetActive(false);
                break;
        }
    }
    private void Chongzhi_Click()
    {
        goldID = int.Parse(str2[3]);
        transform.parent.parent.parent.SendMessage("Chongzhi");
    }
}
