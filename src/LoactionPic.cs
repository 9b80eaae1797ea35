/*
 * Picks localized art at startup: index 0 of pics and spAtla for Chinese, index 1 for any other
 * language. A UITexture or UISprite on this same object replaces the inspector reference, and a
 * null one is skipped.
 */
using UnityEngine;

public class LoactionPic : MonoBehaviour
{
    public UITexture pic;

    public UISprite sp;

    public Texture2D[] pics;

    public UIAtlas[] spAtla;

    private void Start()
    {
        if (base.gameObject.GetComponent<UITexture>())
        {
            pic = base.gameObject.GetComponent<UITexture>();
        }
        if (base.gameObject.GetComponent<UISprite>())
        {
            sp = base.gameObject.GetComponent<UISprite>();
        }
        // Each array needs two entries whenever its matching reference is set.
        if (Localization.language == "中文")
        {
            if (pic != null)
            {
                pic.mainTexture = pics[0];
            }
            if (sp != null)
            {
                sp.atlas = spAtla[0];
            }
        }
        else
        {
            if (pic != null)
            {
                pic.mainTexture = pics[1];
            }
            if (sp != null)
            {
                sp.atlas = spAtla[1];
            }
        }
    }
}
