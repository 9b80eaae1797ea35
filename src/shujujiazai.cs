/*
 * Shows a "data loading" overlay. On enable it plays backalpha forward, scales uiback to twice
 * ScreenWide.Screen_wh and starts Shuju, which cycles three dot lengths every 0.1 s while flag is
 * set. On disable it plays the tween back and clears flag, which ends the loop.
 */
using UnityEngine;
using System.Collections;

public class shujujiazai : MonoBehaviour {

 
	void OnEnable ()
    {
        backalpha.Play(true);
        uiback.transform.localScale = new Vector3(2 * ScreenWide.Screen_wh.x, 2 * ScreenWide.Screen_wh.y, 1.0f);
        flag = true;
        StartCoroutine(Shuju());
    }

    void OnDisable()
    {
        backalpha.Play(false);
        flag = false;
    }
    /// <summary>
    /// flag is static, so disabling any instance stops the text loop of every instance.
    /// </summary>
    private static  bool flag = false;
    public TweenAlpha backalpha;

    public UILabel text_;
    public GameObject uiback;

    private IEnumerator Shuju()
    {
        while (flag)
        {
            text_.text = "数据加载中...";
            yield return new WaitForSeconds(0.1f);
            text_.text = "数据加载中.....";
            yield return new WaitForSeconds(0.1f);
            text_.text = "数据加载中.......";
            yield return new WaitForSeconds(0.1f);
        }
    }
}
