/*
 * Shows a fake loading bar. Two seconds of real time after Start, each Update broadcasts
 * Panel_DengLu into manager's hierarchy. On even frames it also adds 0.01 to the slider and raises
 * the percentage label, which counts up from index 9. Once the slider reads 1.0, flag goes false
 * and both stop.
 */
using UnityEngine;
public class sliderfill : MonoBehaviour {

     public UISlider slider;
     public UILabel label;
     public GameObject[] games;
    public static int index;
    //开启异步读取Index
    private AsyncOperation async = null;
    
    /// <summary>
    /// flag is static and Start does not reset it, so after one bar has finished, a later instance
    /// never broadcasts or moves.
    /// </summary>
    public static bool flag = true;
	// Use this for initialization
	void Start () {
        // The bar starts at 0.1 and index at 9, so the first step shows 10% and each step adds one
        // percent.
        slider.sliderValue = 0.1f;
        index = 9;
        time_begin = Time.realtimeSinceStartup;
	}
    public float time_begin;
    public float time_end;

	// Update is called once per frame
	void Update () {
        time_end = Time.realtimeSinceStartup;
        if (time_end - time_begin > 2.0f && flag)
        {
            // The broadcast repeats on every frame while flag is set, not just once.
            manager.BroadcastMessage("Panel_DengLu");
            
                if (slider.sliderValue < 1.0f && Time.frameCount % 2 == 0)
                {
                    slider.sliderValue += 0.01f;
                    index++;
                    label.text = (index.ToString() + "%");
                    
                }
        }
     
        if (slider.sliderValue == 1.0f&&flag)
        {
            flag = false;
        }
	}
    public ContentManager manager;
}
