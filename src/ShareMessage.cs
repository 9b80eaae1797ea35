/*
 * Drives a share panel for four social platforms. Start fills a fixed platform array and hooks
 * each platform's callback to onShareCallBack. SendSinaWeibo picks a platform by index and either
 * opens the panel or starts authorization, and Share posts the current text to that platform. The
 * picked index in nownum is shared by Share, ChangeLog and SendSinaWeibo, so SendSinaWeibo must
 * run first. isSharing blocks repeated posts until the callback count reaches the number of posts
 * sent, and Update greys out the icon of each unbound platform.
 */
using UnityEngine;

public class ShareMessage : MonoBehaviour {
	public bool showDetailLog;
	public GameObject[] ShareObj;
	public UISprite[] sprites;
	public TweenPosition FenXiang;
	public UILabel[] labels;
	public UISprite weiboicon;
	public GameObject[] nowshare;
	/// <summary>
	/// 分享平台
	/// </summary>
	private OpenPlatformBase[] platforms;
	/// <summary>
	/// 分享内容
	/// </summary>
	private string shareText;
	private bool isInited = false;
	/// <summary>
	/// Return的计数，用来判断分享结果
	/// </summary>
	private int returnCount = 0;
	private int checkedCount = 0;
	
	/// <summary>
	/// 判断是否正在share,避免连续触发分享动作
	/// </summary>
	private bool isSharing;
	private bool success;

	// Use this for initialization
	void Start () {
		//初始化分享平台
		platforms = new OpenPlatformBase[4];
		platforms[0]=SinaWeibo.instance;
		platforms[1]=TencentWeibo.instance;
		platforms[2]=Facebook.instance;
		platforms[3]=Twitter.instance;
		for (int i=0;i<platforms.Length;i++)
		{
			// OnDestroy removes this same handler, so each subscription made here is paired with a
			// removal.
			platforms[i].OnCallBack+= new OpenPlatformBase.CallBack(onShareCallBack);
		}
		//分享内容，default
		shareText="这款游戏太好玩了，欢迎小伙伴们来挑战！！！";
		
		isInited = true;
	}
	
	private int nownum;
	void Share()
	{
		if (isSharing)
		{
			return;
		}
		//重置计数
		returnCount = 0;
		checkedCount = 0;
		// The current local time is appended, giving "<shareText> 创建于 <time>".
		string message = string.Format("{0} 创建于 {1}", shareText, System.DateTime.Now.ToString());
		// Only a bound platform is posted to. If it is unbound, checkedCount stays 0 and isSharing
		// stays false, so nothing blocks a later attempt.
		if (platforms[nownum].IsBinded)
		{
			nowshare[0].SetActive(true);
			nowshare[2].SetActive(true);
			labels[3].text="正在分享";
			platforms[nownum].Share(message);
			checkedCount++;
		}
		if (checkedCount > 0)
		{
			isSharing = true;
		}
		else
		{
		}
	}
	
	
	/// <summary>
	/// 分享回调函数
	/// </summary>
	/// <param name="res">Response result.回调结果</param>
	public void onShareCallBack(UniShare.ResponseResult res)
	{
		Debug.Log("had get recalled");
		string resultText = string.Empty;
		if (res.returnType == UniShare.ReturnType.REQUEST_COMPLETE)
		{
			resultText = string.Format("分享 {0} 成功!\n",res.platformType.ToString());
			labels[3].text="分享成功！！！";
			nowshare[1].SetActive(true);
			nowshare[2].SetActive(false);
			success = true;
		}
		else
		{
			// The description text is added only when showDetailLog is false.
			if (showDetailLog)
			{
				resultText = string.Format("分享 {0} 失败:{1}\n",res.platformType.ToString(),res.returnType.ToString());
			}
			else
			{
				resultText = string.Format("分享 {0} 失败:{1}|{2}\n",res.platformType.ToString(),res.returnType.ToString(), res.description.ToString());
			}
			labels[3].text="分享失败！！！";
			nowshare[2].SetActive(false);
			nowshare[1].SetActive(true);
			success = false;
		}
		
		//检查是否分享&& 获取res是否执行完毕
		returnCount++;
		// There is one callback per post. With one post checkedCount is 1, so the first callback
		// clears isSharing and allows the next Share.
		if (returnCount >= checkedCount)
		{
			isSharing = false;
		}
	}

	void ToHide()
	{
		// The panel tween is reversed only after a successful share. After a failure the panel
		// stays open and only the status objects are hidden.
		if(success){
		FenXiang.Play (false);}
		nowshare[0].SetActive(false);
		nowshare[1].SetActive(false);
	}

	
	void CloseShare(){
		FenXiang.Play (false);
	}
	
	void ChangeLog(){
		platforms[nownum].Logout();
		FenXiang.Play(false);
		platforms[nownum].Authorize();
	}
	
	/// <summary>
	/// 点击按钮获取分享平台
	/// </summary>
	/// <param name="num">Number</param>
	void SendSinaWeibo(int num)
	{
		// nownum is stored before the bound check, so a later Share or ChangeLog targets this
		// platform even when Authorize was called instead.
		nownum = num;
		if (platforms[num].IsBinded)
		{
			FenXiang.Play(true);
			switch(num){
			case 0:
				labels[0].text="新浪微博";
				// All four platforms read the same PlayerPrefs key for the shown user name.
				labels[1].text=PlayerPrefs.GetString("weiboname");
				labels[2].text=shareText;
				weiboicon.spriteName="sinaweibo";
				break;
			case 1:
				labels[0].text="腾讯微博";
				labels[1].text=PlayerPrefs.GetString("weiboname");
				labels[2].text=shareText;
				weiboicon.spriteName="tencentweibo";
				break;
			case 2:
				labels[0].text="FaceBook";
				labels[1].text=PlayerPrefs.GetString("weiboname");
				labels[2].text=shareText;
				weiboicon.spriteName="facebook";
				break;
			case 3:
				labels[0].text="Twitter";
				labels[1].text=PlayerPrefs.GetString("weiboname");
				labels[2].text=shareText;
				weiboicon.spriteName="twitter";
				break;
			}
		}
		else
		{
			platforms[num].Authorize();
		}
	}
	
	/// <summary>
	/// Runs every frame, so icon colors follow bind changes made by Authorize or Logout.
	/// </summary>
	void Update()
	{
		for (int i=0;i<platforms.Length;i++)
		{
			if (platforms[i].IsBinded)
			{
				sprites[i].color=Color.white;
			}
			else
			{
				sprites[i].color=Color.gray;
			}
		}
	}

	void OnDestroy(){
		for (int i=0;i<platforms.Length;i++)
		{
			platforms[i].OnCallBack-= new OpenPlatformBase.CallBack(onShareCallBack);
		}
	}
}
