/*
 * On enable, shows the world map texture on te, scaled to ScreenWide.Screen_wh; on disable, asks
 * Unity to unload assets that are no longer used.
 */
using UnityEngine;

public class Berfochat : MonoBehaviour {
    public UITexture te;
	void OnEnable () {
        te.mainTexture = Resources.Load("WorldMap/world") as Texture2D;
        te.transform.localScale = new Vector3(ScreenWide.Screen_wh.x, ScreenWide.Screen_wh.y, 1);
	}
    void OnDisable() {
        Resources.UnloadUnusedAssets();
    }
}
