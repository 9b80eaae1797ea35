/*
 * Start keeps ZYC across scene loads only once per run, using the static zycnum, and always keeps
 * the two sound objects. It then loads the "Main" scene after half a second. While cando is true,
 * Clicked_ advances three tweens, one per tap, and NowDo re-arms cando.
 */
using UnityEngine;
using System.Collections;

public class StartPic : MonoBehaviour {
	public TweenRotation one;
	public TweenRotation two;
	public TweenPosition three;
	public TweenColor four;
	public bool cando;
	private int cunt;
	public static int zycnum = 0;
	public GameObject ZYC;
	public GameObject sound;
	public GameObject sound2;

	// Use this for initialization
	void Start () {
		if (zycnum == 0) {
			zycnum = 1;
			DontDestroyOnLoad(ZYC);
		}
		DontDestroyOnLoad (sound);
		DontDestroyOnLoad (sound2);

		StartCoroutine("LoadeLevel");
	}
	
	public void Clicked_(){
		if (cando) {
			cunt++;
			// Taps 1, 2 and 3 play one, two and three, and a fourth tap loads the scene. cando is
			// cleared after every tap, so NowDo must be called before the next tap counts.
			if(cunt == 1){
				one.Play(true);
			}else if(cunt == 2){
				two.Play(true);
			}else if(cunt == 3){
				three.Play(true);
			}else{
				StartCoroutine(LoadeLevel());
			}

			cando = false;
		}
	}

	public void SkipTo_(){
		cando = false;
		StartCoroutine(LoadeLevel ());
	}

	IEnumerator LoadeLevel(){
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel ("Main");
	}

	public void NowDo(){
		cando = true;
	}

}
