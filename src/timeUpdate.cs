/*
 * Shows loading and hides chat on Start, then swaps them once, about two seconds later in real
 * time. The static flag blocks further swaps, and the static time fields are shared by every
 * instance.
 */
using UnityEngine;

public class timeUpdate : MonoBehaviour {
    public static float time_start;
    public static float time_end;
    public GameObject loading;
    public GameObject chat;
        
    public static bool flag = true;
	// Use this for initialization
	void Start () {
        time_start = 0;
        time_start = Time.realtimeSinceStartup;
        loading.SetActive(true);
        chat.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        time_end = Time.realtimeSinceStartup;
        // Adding 1 here means the 3-second check below fires after 2 seconds: with Start at 10.0,
        // the swap happens when the clock reaches 12.0, since 12 + 1 - 10 = 3.
        time_end++;
        if (time_end - time_start >= 3.0f&&flag)
        {
            flag = false;
            loading.SetActive(false);
            chat.SetActive(true);
            time_start = 0;
        }
	}
}
