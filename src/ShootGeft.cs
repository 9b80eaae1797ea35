/*
 * A static ShowNow call stores a sprite name and sets a flag. The first instance whose Update then
 * runs sets that sprite, plays both tweens and the audio, and clears the flag.
 */
using UnityEngine;

public class ShootGeft : MonoBehaviour {
	public TweenAlpha alpha;
	public TweenPosition point;
	private static bool isshow =false;
	static Vector2 nowpoint;
	static string spname;

	public static void ShowNow (string sname) {
		isshow = true;
		spname = sname;
	}
	
	// Update is called once per frame
	void Update () {
		if(isshow){
				point.GetComponent<UISprite>().spriteName = spname;
				alpha.Play(true);
				point.Play(true);
				audio.Play();
				isshow = false;
			}
	}
}
