/*
 * Keeps an exchange form in step with its input box and applies the exchange to the user's
 * balances. AddCC steps the count and calls ShowMes, which clamps the count and recomputes both
 * labels. DuiHuan then moves the label amounts from userVRmb into userMoney and saves.
 */
using UnityEngine;

public class CashShow : MonoBehaviour {
    public UILabel Cgold;
    public UILabel Ccash;
    public UILabel nowCount;
    public UIInput inputNum;
    public static int exchangeGoldTime;

    void OnEnable()
    {
        Cgold.text = Ccash.text = "0";
        inputNum.value = "0";
      
    }
    public void ShowMes()
    {
        if (inputNum.value == string.Empty)
        {
            inputNum.value = "0";
        }
        // Clamps the count so its cost (count × 10) never exceeds userVRmb. For example, with 35
        // in userVRmb an input of 5 becomes 35 / 10 = 3.
        if (int.Parse(inputNum.value) * 10 > UserBo.ub.userVRmb)
        {
            inputNum.value = (UserBo.ub.userVRmb / 10).ToString();
        }
        else if (int.Parse(inputNum.value) < 0)
        {
            inputNum.value = "0";
        }
        Cgold.text = (int.Parse(inputNum.value) * 10).ToString();
        // Each unit costs 10 in Cgold and yields 10 times that in Ccash, so an input of 3 gives 30
        // and 300.
        Ccash.text = (int.Parse(Cgold.text) * 10).ToString();
    }
    public void AddCC(int lc)
    {
        if (inputNum.value == string.Empty)
        {
            inputNum.value = "0";
        }
        if (lc == 0)
        {
            inputNum.value = (int.Parse(inputNum.value) - 1).ToString();
        }
        else
        {
            inputNum.value = (int.Parse(inputNum.value) + 1).ToString();
        }
        ShowMes();
    }
    private void DuiHuan()
    {
        if (int.Parse(inputNum.value) > 0)
        {
            HadDuiHuan(true);
        }
    }

    private void HadDuiHuan(bool T)
    {
        if (T)
        {
            // The amounts come from the label texts, so they are whatever ShowMes last computed.
            UserBo.ub.userVRmb -= int.Parse(Cgold.text);
            UserBo.ub.userMoney += int.Parse(Ccash.text);
            EsaySaveData.Instance.SaveUserInfo();
            Cgold.text = Ccash.text = "0";
            inputNum.value = "0";

        }
    }
}
