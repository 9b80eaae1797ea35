/*
 * Runs the level-up popup. On enable it pauses the scene audio, plays its own sound, shows the old
 * and new level and starts the icon tweens. Closing restores the scene audio.
 */
using UnityEngine;

public class LevelUped : MonoBehaviour
{
    public UISprite[] junxian;

    public UILabel[] junxianname;

    public TweenScale[] icons;

    public AudioSource Audio_;

    private AudioSource ALLAu;

    public GameObject XSZD_;

    public GameObject GunLock;

    public GameObject[] objs;

    private void OnEnable()
    {
        // Requires an active object named "Audio" with an AudioSource. CloseThis resumes the
        // reference found here, so an enable must come before any close.
        ALLAu = GameObject.Find("Audio").GetComponent<AudioSource>();
        ALLAu.Pause();
        Audio_.Play();
        objs[0].SetActive(false);
        objs[1].SetActive(true);
        // The previous level is taken as one below the current one: at level 7 the labels read
        // "Lv:6" and "Lv:7".
        junxianname[2].text = "Lv:" + (UserBo.ub.userLv - 1);
        junxianname[3].text = "Lv:" + UserBo.ub.userLv;
        icons[0].Play(true);
        icons[1].Play(true);
    }

    /// <summary>
    /// Closes itself whenever the guide object is showing, so the two never overlap.
    /// </summary>
    private void LateUpdate()
    {
        if (XSZD_.activeInHierarchy)
        {
            CloseThis();
        }
    }

    private void CloseThis()
    {
        Audio_.Pause();
        ALLAu.Play();
        base.gameObject.SetActive(false);
    }
}
