/*
 * Kept alive across scene loads. On quit it stores the current time in seconds as "oldTime" and,
 * when MainMessage.show is positive, that value as "timeshow" in PlayerPrefs. OnApplicationFocus
 * flips isFocus on every call and logs the change.
 */
using UnityEngine;

public class Talking_Data : MonoBehaviour {

	public string AppKey="YOUR_TALKINGDATA_APP_KEY";
	public string	channelId="示例渠道";
	private bool isFocus;

	 void OnApplicationFocus(){
		if (isFocus) {
			isFocus=false;
			Debug.Log("失去焦点");
		}else{
			isFocus=true;
			Debug.Log("获得焦点");
		}
	}
	void Awake () {
		DontDestroyOnLoad(this.gameObject);
	}

	void OnApplicationQuit(){
		PlayerPrefs.SetInt("oldTime",(int)ConventTime.GetNowTimeSeconds());
		if(MainMessage.show>0){
			PlayerPrefs.SetInt("timeshow",MainMessage.show);
		}
	}
}
