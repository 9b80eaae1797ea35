// Stands in for the NGUI tweens: they play in no time, setting the end value at once and then notifying eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	protected abstract void Apply(bool atEnd);
	// 正向播放到 to，反向回到 from，播完即停并通知
	public void Play(bool forward = true)
	{
		// Sets the end value at once; NGUI's tweeners animate over duration instead.
		Apply(forward);
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this);
	}
	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }
	public void ResetToBeginning() { Apply(false); }
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tw = go.GetComponent<T>();
		if (tw == null) tw = go.AddComponent<T>();
		tw.duration = duration;
		return tw;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Apply(bool atEnd) { transform.localPosition = atEnd ? to : from; }
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tw = Begin<TweenPosition>(go, duration);
		tw.from = go.transform.localPosition; tw.to = pos;
		tw.Play(true);
		return tw;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Apply(bool atEnd) { transform.localScale = atEnd ? to : from; }
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tw = Begin<TweenScale>(go, duration);
		tw.from = go.transform.localScale; tw.to = scale;
		tw.Play(true);
		return tw;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Apply(bool atEnd) { transform.localRotation = Quaternion.Euler(atEnd ? to : from); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void Apply(bool atEnd) { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.alpha = atEnd ? to : from; }
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	protected override void Apply(bool atEnd) { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = atEnd ? to : from; }
}
