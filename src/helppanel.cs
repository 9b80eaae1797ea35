/*
 * Fills a help panel each time it is enabled, chosen by the static Helptype that callers set
 * before enabling it. showHelp maps types 1 to 6 to a title and content from helpList.helpDic and
 * a background from Resources. Any other value, including the default 0, leaves the labels and
 * background as they were. close_click only hides the panel.
 */
using UnityEngine;

public class helppanel : MonoBehaviour {
 //类型确定panel中的内容
 //宝箱页面1        //建造页面  2      //升级页面    3     //建造队列4        //商城  5    //世界地图  6
    public static int Helptype = 0 ;
    public UILabel helpText;
    public UILabel helptitle;
    public UITexture backgroud;
	/// <summary>
	/// Helptype is read again on every enable, so reopening the panel shows the most recently set
	/// type.
	/// </summary>
	void OnEnable ()
    {
        showHelp(Helptype);
    }

    /// <summary>
    /// 根据传递进来的类型的不同显示不同页面
    /// </summary>
    /// <param name="HelpName"></param>
    private void showHelp(int HelpName)
    {
        switch (HelpName)
        {
            case 1:
                helptitle.text = helpList.helpDic[1].title.ToString();
                helpText.text = helpList.helpDic[1].content.ToString();
                // Resources.Load returns null for a missing path, and the cast also gives null for
                // a non-texture asset, so the background would be cleared.
                backgroud.mainTexture = Resources.Load("BigPic/car") as Texture2D;
                break;
            case 2:
                helptitle.text = helpList.helpDic[2].title.ToString();
                helpText.text = helpList.helpDic[2].content.ToString();
                // Types 2 and 3 share one background, and types 1 and 4 share another.
                backgroud.mainTexture = Resources.Load("BigPic/hecheng") as Texture2D;
                break;
            case 3:
                helptitle.text = helpList.helpDic[3].title.ToString();
                helpText.text = helpList.helpDic[3].content.ToString();
                backgroud.mainTexture = Resources.Load("BigPic/hecheng") as Texture2D;
                break;
            case 4:
                helptitle.text = helpList.helpDic[4].title.ToString();
                helpText.text = helpList.helpDic[4].content.ToString();
                backgroud.mainTexture = Resources.Load("BigPic/car") as Texture2D;
                break;
            case 5:
                helptitle.text = helpList.helpDic[5].title.ToString();
                helpText.text = helpList.helpDic[5].content.ToString();
                backgroud.mainTexture = Resources.Load("BigPic/mall") as Texture2D;
                break;
            case 6:
                helptitle.text = helpList.helpDic[6].title.ToString();
                helpText.text = helpList.helpDic[6].content.ToString();
                backgroud.mainTexture = Resources.Load("WorldMap/world") as Texture2D;
                break;
            default:
                break;
        }
    }

    void close_click()
    {
        this.gameObject.SetActive(false);
    }
}
