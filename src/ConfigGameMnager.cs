/*
 * Holds the billing choice as statics. SMSType starts at 4, and CheckSMS replaces it with whatever
 * the current Android activity's GetSMSType returns.
 */
using System;
using UnityEngine;

public enum SDKType
{
    SMS,//短信
    Mobile,//手机
    Telecom,//电信
    Liqu,//和游
    Jingyi,//经易多
    Anboyou,//安卓乐
    Xilian//喜链
}
public class ConfigGameMnager
{

    public static SDKType type;

    public static int SMSType = 4;

    public static void CheckSMS()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            SMSType = jo.Call<int>("GetSMSType");

        }
        catch (Exception e)
        {
            // Off Android, or when the call fails, the exception is only logged and SMSType keeps
            // its previous value.
            Debug.Log(e.Message);
        }
    }

}
