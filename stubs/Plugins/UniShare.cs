// Stands in for the UniShare share SDK: each platform signs in (binds) on Authorize, and answers only Share through OnCallBack on the next frame.
public static class UniShare
{
	public enum ReturnType { REQUEST_COMPLETE, REQUEST_FAILED, NOT_AUTHORIZED }
	public enum PlatformType { SinaWeibo, TencentWeibo, Facebook, Twitter }
	public class ResponseResult
	{
		public PlatformType platformType;
		public ReturnType returnType;
		public string description = "";
	}
}

public abstract class OpenPlatformBase
{
	public delegate void CallBack(UniShare.ResponseResult res);
	public event CallBack OnCallBack;
	public bool IsBinded { get; private set; }
	protected abstract UniShare.PlatformType Platform { get; }

	public void Authorize() { IsBinded = true; }
	public void Logout() { IsBinded = false; }
	// 已登录且内容非空才分享成功
	public void Share(string text)
	{
		if (!IsBinded) Answer(UniShare.ReturnType.NOT_AUTHORIZED, "not signed in");
		else if (string.IsNullOrEmpty(text)) Answer(UniShare.ReturnType.REQUEST_FAILED, "empty text");
		else Answer(UniShare.ReturnType.REQUEST_COMPLETE, "shared");
	}

	void Answer(UniShare.ReturnType type, string desc)
	{
		UniShare.ResponseResult res = new UniShare.ResponseResult { platformType = Platform, returnType = type, description = desc };
		PluginAnswer.Later(() => { CallBack cb = OnCallBack; if (cb != null) cb(res); });
	}
}

public class SinaWeibo : OpenPlatformBase { public static readonly SinaWeibo instance = new SinaWeibo(); protected override UniShare.PlatformType Platform => UniShare.PlatformType.SinaWeibo; }
public class TencentWeibo : OpenPlatformBase { public static readonly TencentWeibo instance = new TencentWeibo(); protected override UniShare.PlatformType Platform => UniShare.PlatformType.TencentWeibo; }
public class Facebook : OpenPlatformBase { public static readonly Facebook instance = new Facebook(); protected override UniShare.PlatformType Platform => UniShare.PlatformType.Facebook; }
public class Twitter : OpenPlatformBase { public static readonly Twitter instance = new Twitter(); protected override UniShare.PlatformType Platform => UniShare.PlatformType.Twitter; }
