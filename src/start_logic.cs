/*
 * On Start, keeps this object's AudioSource in a static and writes FlagTrue for Sound and Music
 * only where no preference exists yet. It then initialises EsaySaveData and, after that, starts
 * the version check on updateVersion.
 */
using UnityEngine;

/// <summary>
/// 第一个场景的脚本，挂在 GameAct 上。
/// </summary>
public class start_logic : MonoBehaviour {
	public static AudioSource _audio2;
	public static int jindu;
	public static string text_ = string.Empty;
	public UpdateVersionPanel updateVersion;
	public GameObject Zhuce;//登录面板
	public GameObject main;//主菜单

	void Start(){
		_audio2 = audio;
		//第一次启动：声音和音乐默认打开，已有的设置不动
		foreach(string key in new string[]{"Sound", "Music"})
			if(!PlayerPrefs.HasKey(key))
				PlayerPrefs.SetString(key, "FlagTrue");
		EsaySaveData.Init();
		updateVersion.MyStart();
	}

	// 主菜单取代登录面板
	void ShowMenu(){
		Zhuce.SetActive(false);
		main.SetActive(true);
	}
}
