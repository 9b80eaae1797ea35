/// <summary>
/// 释放某张图片所在的资源包（AssetBundleManager 持有）
/// </summary>
public static class HttpHelp
{
	public static void Unload(string texname)
	{
		// Nothing happens when no bundle holds the picture; otherwise it is unloaded by url and
		// version.
		AssetBundleRef_bravadex ab = AssetBundleManager.GetABbyPicName(texname);
		if (ab != null)
		{
			AssetBundleManager.Unload(ab.url, ab.version, true);
		}
	}
}
