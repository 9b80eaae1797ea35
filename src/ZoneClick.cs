/*
 * When this zone entry is clicked, reads its Id, Qu and QuName child labels. It stores the id in
 * ZoneListPanel.FengquId and PlayerPrefs, saves "[Qu]QuName" under zoneUI and adds the pair to
 * ButtonTOMain.dic. It then asks the grandparent to switch to "Panel_fenqu".
 */
using UnityEngine;

/// <summary>
/// 区域被点击
/// </summary>
public class ZoneClick : MonoBehaviour {

    static string qu;
    static string quname;
        
    void OnClick()
    {
        //根据名字设置接口参数
        UILabel[] arr = GetComponentsInChildren<UILabel>();
        // int.Parse throws unless the Id label holds a plain integer, which stops the handler
        // before anything is saved.
        ZoneListPanel.FengquId = int.Parse(transform.FindChild("Id").GetComponent<UILabel>().text);
        PlayerPrefs.SetInt("quID", ZoneListPanel.FengquId);
        //跳转到区域界面

        qu = "[" + transform.FindChild("Qu").GetComponent<UILabel>().text + "]";
        quname = transform.FindChild("QuName").GetComponent<UILabel>().text;
        PlayerPrefs.SetString("zoneUI",qu+quname);

        ButtonTOMain.dic.Add(PlayerPrefs.GetInt("quID"), qu + quname);
        Debug.LogError("QuName       ::" + qu + quname);
        Debug.LogError("Panel_fenquPanel_fenquPanel_fenqu   " + PlayerPrefs.GetString("zoneUI"));
        transform.parent.parent.SendMessage(DiPanControl.FunName, "Panel_fenqu");
		
	}
}
