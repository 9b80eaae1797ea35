// Stands in for the NGUI user-interface plug-in: widgets, panel, grid, slider, input, drag and spring helpers, Localization.
using UnityEngine;

// 控件与面板的共同基类；parent 是上层最近的控件或面板
public abstract class UIRect : MonoBehaviour
{
	public UIRect parent
	{
		get
		{
			for (Transform t = transform.parent; t != null; t = t.parent) { UIRect r = t.GetComponent<UIRect>(); if (r != null) return r; }
			return null;
		}
	}
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int width = 100, height = 100;
	public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
	public void SetDimensions(int w, int h) { width = w; height = h; }
	// 贴图按原尺寸显示，位置取整
	public virtual void MakePixelPerfect()
	{
		UITexture ut = this as UITexture;
		if (ut != null && ut.mainTexture != null) SetDimensions(ut.mainTexture.width, ut.mainTexture.height);
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
	}
}

public class UILabel : UIWidget { public string text = ""; }

public class UISprite : UIWidget
{
	public string spriteName;
	public UIAtlas atlas;
	float fill = 1f;
	public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
}

public class UITexture : UIWidget { public Texture mainTexture; }

public class UIAtlas : MonoBehaviour { }

public class UIInput : MonoBehaviour { public string value = ""; }

public class UISlider : MonoBehaviour
{
	float val = 1f;
	public float sliderValue { get { return val; } set { val = Mathf.Clamp01(value); } }
}

public class UIPanel : UIRect
{
	public Vector4 clipRange;
	public void SetRect(float x, float y, float w, float h) { clipRange = new Vector4(x, y, w, h); }
}

public class UIScrollView : MonoBehaviour { }

public class UIDragObject : MonoBehaviour { public Transform target; }

// 启用后下一帧把面板放到 target 位置，然后自行停用
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	void Update() { transform.localPosition = target; enabled = false; }
}

// 把启用的子物体排成一列：第 i 个的 localPosition.y = -i*cellHeight
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f, cellHeight = 200f;
	/// <summary>
	/// cellWidth goes unused and children always form one column, where NGUI's grid lays them out
	/// along its arrangement setting, horizontal by default, using cellWidth as well.
	/// </summary>
	public void Reposition()
	{
		int i = 0;
		foreach (Transform t in transform)
		{
			if (t == null || !t.gameObject.activeSelf) continue;
			Vector3 p = t.localPosition;
			t.localPosition = new Vector3(0f, -i * cellHeight, p.z);
			i++;
		}
	}
}

public static class Localization { public static string language = "中文"; }
