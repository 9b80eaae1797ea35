/*
 * Each time the panel is enabled, shows the price and gold count of the pack in
 * GoldContents.goldID. The payment choice goes to ALL as the message Mobile or ZhifuBao, and Close
 * hides MyGame.
 */
using UnityEngine;

public class ChongzhiShow : MonoBehaviour {
    public UILabel LabelNum;
	public UILabel LabelNum2;
    public GameObject ALL;
	public GameObject MyGame;
	void OnEnable()
	{
        LabelNum.text = "短信支付" + goldPrice.DicGold[GoldContents.goldID].priceCNY + "元购买" + goldPrice.DicGold[GoldContents.goldID].gold + "块金砖";
        LabelNum2.text = "您将确定选择使用[购买" + goldPrice.DicGold[GoldContents.goldID].gold + "块金砖包]业务 共需花费" + goldPrice.DicGold[GoldContents.goldID].priceCNY + "元";
		
	}
    private void Mobile()
    {       
        ALL.SendMessage("Mobile");
    }
    private void ZhifuBao()
    {
       
        ALL.SendMessage("ZhifuBao");
    }
    private void Close()
    {
        MyGame.SetActive(false);
    }
}
