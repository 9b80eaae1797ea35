/*
 * At Start, tints every non-null material on each renderer in ALL and Road with one of two fixed
 * colors chosen by selectDay. Both arrays receive identical colors, so Road only groups renderers
 * separately.
 */
using UnityEngine;

public class MainColor : MonoBehaviour {
    public MeshRenderer[] ALL;
    public MeshRenderer[] Road;
    public Days selectDay;
    public enum Days { day, night };

    void Start() {
        for (int i = 0; i < ALL.Length; i++) {
            // Renderer.materials gives each renderer its own material instances, so the tint does
            // not change the shared material assets. Every access also builds a new array.
            for (int j = 0; j < ALL[i].renderer.materials.Length; j++) {
                if (ALL[i].renderer.materials[j] != null) {
                    // Only the day and night values exist, so every non-null material gets one of
                    // the two colors.
                    if (selectDay == Days.night) {
                        ALL[i].renderer.materials[j].color = new Color( 0.11718f,0.15625f,0.19531f,1 );
                    }
                    else if (selectDay == Days.day) {
                        ALL[i].renderer.materials[j].color = new Color(0.273f, 0.3125f, 0.3515f, 1);
                    }
                }
            }
        }

        // The same two colors as above, applied to the Road renderers.
        for (int i = 0; i < Road.Length; i++) {
            for (int j = 0; j < Road[i].renderer.materials.Length; j++) {
                if (Road[i].renderer.materials[j] != null) {
                    if (selectDay == Days.night) {
                        Road[i].renderer.materials[j].color = new Color(0.11718f, 0.15625f, 0.19531f, 1);
                    } else if (selectDay == Days.day) {
                        Road[i].renderer.materials[j].color = new Color(0.273f, 0.3125f, 0.3515f, 1);
                    }
                }
            }
        }
    }
}
