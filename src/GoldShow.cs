/*
 * Builds the gold-pack entries each time the panel is enabled and destroys them on disable. The
 * pack strings are chosen once, by SMSType, and reused after that. Each string goes to a fresh
 * CashObj_ instance through CashALL. Chongzhi, received here, forwards ChongGold to ALL.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoldShow : MonoBehaviour {
    public GameObject ALL;
    public GameObject CashObj_;
    public UIPanel CashPanel;
    public Transform Cash;
    List<GameObject> CashObj = new List<GameObject>();
	
	List<string> chongzhiList=new List<string>();
	

    void OnEnable()
    {
        // The list is filled only while it is empty, so later enables reuse it. An SMSType outside
        // 1 to 4 leaves it empty, and then no entries are built.
        if (chongzhiList.Count<1) {
			if (ConfigGameMnager.SMSType==1) {
				// The fields are name, gold amount, price, a fourth field, and then the product
				// code that GoldContents passes on as goldID.
				chongzhiList.Add("小金砖=60=6=1=30000901360201");
                chongzhiList.Add("中金砖=150=10=1=30000901360202");
                chongzhiList.Add("大金砖=500=30=1=30000901360203");
			}
            if (ConfigGameMnager.SMSType == 2)
			{
				chongzhiList.Add("小金砖=60=6=1=9017219440020150520175008485000001");
                chongzhiList.Add("中金砖=150=10=1=9017219440020150520175008485000002");
                chongzhiList.Add("大金砖=500=30=1=9017219440020150520175008485000003");
			}
			if (ConfigGameMnager.SMSType==3) {
				chongzhiList.Add("小金砖=60=6=1=TOOL1");
                chongzhiList.Add("中金砖=150=10=1=TOOL2");
                chongzhiList.Add("大金砖=500=30=1=TOOL3");
			}
			if (ConfigGameMnager.SMSType==4) {
				chongzhiList.Add("小金砖=60=6=1=001");
                chongzhiList.Add("中金砖=150=10=1=002");
                chongzhiList.Add("大金砖=500=30=1=003");
			
			}
		}
		Debug.Log("充值链表：" + goldPrice.goldlPriceist.Count);
        for (int i = 0; i < chongzhiList.Count; i++)
        {
            GameObject g = Instantiate(CashObj_) as GameObject;
            CashObj.Add(g);
            g.transform.parent = Cash;
            // Scales and spaces entries against a 960×640 reference. At 1920 pixels wide, entry 1
            // sits at (134 + 256) × 2 = 780.
            g.transform.localScale = new Vector3(Screen.width / 960f, Screen.height / 640f, 1);
            g.transform.localPosition = new Vector3((134+i*256) * (Screen.width / 960f), 0, 0);
            g.SendMessage("CashALL", chongzhiList[i]);
        }
    }
    void OnDisable()
    {
        for (int i = 0; i < CashObj.Count; i++)
        {
            Destroy(CashObj[i]);
        }
        // Clearing after destroying lets the next OnEnable start from an empty list.
        CashObj.Clear();
    }
    private void Chongzhi() 
    {
        ALL.SendMessage("ChongGold");
    }
}
