/*
 * Holds the selected zone id in the static FengquId, which starts at 1 and is set by ZoneClick. On
 * Start it sends the panel-switch message named by DiPanControl.FunName, with "Panel_fenqu", to
 * its parent.
 */
using UnityEngine;

public class ZoneListPanel : MonoBehaviour {

    public static int  FengquId = 1 ;
    public GameObject Znoelist;
    public Transform parentTrans;

    //初始化这个panel
    void Start()
    {
        transform.parent.SendMessage(DiPanControl.FunName, "Panel_fenqu");
    }
    
    #region 底部按钮的处理
    void clone_Click()
    {
        Debug.LogError("Panel_fenquPanel_fenquPanel_fenqu   " + FengquId);
    }
    #endregion

}
