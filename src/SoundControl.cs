/*
 * Each time the object is enabled, picks background music for the current scene and applies the
 * saved sound and music switches. It plays a win or fail clip once battelFlag is set. The sound
 * switch uses AudioListener.pause, which pauses all audio, while the music switch only mutes the
 * AudioSource on the object named Audio.
 */
using System.Collections;
using UnityEngine;

public class SoundControl : MonoBehaviour
{
	public UISprite Sound;

	private AudioSource audio_;

	public AudioClip[] Audioclip_;

	public static bool battelFlag;

	private AudioListener Listener;

	public GameObject option;

	private void OnEnable()
	{
		this.audio_ = GameObject.Find("Audio").GetComponent<AudioSource>();
		this.StartCoroutine(this.Wait());
	}

	private void MySound()
	{
		if (this.option != null)
		{
			this.option.SetActive(true);
		}
	}

	private IEnumerator Wait()
	{
		Debug.Log("声音   " + start_main.scenename);
		// The battle scene uses clip 2 and every other scene clip 0.
		if (start_main.scenename == "Battel")
		{
			this.audio_.clip = this.Audioclip_[2];
			this.audio_.Play();
		}
		else
		{
			this.audio_.clip = this.Audioclip_[0];
			this.audio_.Play();
		}
		// Any stored value other than FlagTrue, including none at all, counts as off.
		if (PlayerPrefs.GetString("Sound") == "FlagTrue")
		{
			AudioListener.pause = false;
		}
		else
		{
			AudioListener.pause = true;
		}
		if (PlayerPrefs.GetString("Music") == "FlagTrue")
		{
			this.audio_.mute = false;
		}
		else
		{
			this.audio_.mute = true;
		}
		yield return new WaitForSeconds(0.1f);
	}

	private void Update()
	{
		if (SoundControl.battelFlag)
		{
			// The flag is cleared first so the clip plays once per setting. If messionType matches
			// neither string, the current clip simply restarts.
			SoundControl.battelFlag = false;
			if (MessionControl.messionType == "dead")
			{
				this.audio_.clip = (Resources.Load("Music/failed") as AudioClip);
			}
			if (MessionControl.messionType == "sucess")
			{
				this.audio_.clip = (Resources.Load("Music/succes") as AudioClip);
			}
			this.audio_.Play();
		}
	}
}
