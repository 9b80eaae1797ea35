/*
 * Pans the camera so that a target stays inside the middle band of the screen, from 2/6 to 4/6 of
 * the width and of the height. LateUpdate projects the target into screen space and, for each axis
 * where it falls outside the band, restarts the rotatex or rotatey coroutine. Each coroutine keeps
 * translating the camera in proportion to how far the target lies past the nearer band edge, until
 * it is back inside or flag is cleared. The coroutines read screenPos, which LateUpdate rewrites
 * every frame, so they always work from the latest projection.
 */
using UnityEngine;
using System.Collections;

public class CameraLookMF : MonoBehaviour {
    public Transform target;
	public float x;
    public float y;
    public float z;
    public float speed = 0.5f;
    private Vector3 screenPos = Vector3.zero;
    private bool flag = true;
	// Use this for initialization
	void Start () {
       
	}
	
	// Update is called once per frame
	void LateUpdate () {
                if (target != null)
                {
                    flag = true;
                    // This uses the legacy camera shortcut, so a Camera must sit on the same
                    // GameObject.
                    screenPos = camera.WorldToScreenPoint(target.position);
                    // With a screen 1200 pixels wide, the band runs from 400 to 800.
                    if (screenPos.x < Screen.width * 2f / 6f || screenPos.x > Screen.width * 4f / 6f)
                    {
                        // The loop is restarted on every frame the target is outside the band, so
                        // only one runs, until the target is back inside.
                        StopCoroutine("rotatex");
                        StartCoroutine("rotatex");
                    }
                    if (screenPos.y < Screen.height * 2f / 6f || screenPos.y > Screen.height * 4f / 6f)
                    {
                        StopCoroutine("rotatey");
                        StartCoroutine("rotatey");
                    }
                }
                else
                {
                    // Losing the target clears the flag, which ends every running loop; a new
                    // target sets it again.
                    flag = false;
                }
                
            
        }
    IEnumerator rotatex()
    {
        Vector3 v3 = Vector3.zero;
            
            // The very short wait means the loop effectively resumes on the next frame.
            while (flag)
            {
                //暂停一下等待一段时间再去进行位置的计算
                yield return new WaitForSeconds(0.0001f);
                if (screenPos.x < Screen.width * 2f / 6f)
                {
                    // Example: screenPos.x of 300 on a 1200-pixel screen gives v3.x = 300 - 400 =
                    // -100, so the camera moves left until the target reaches the band.
                    v3 = new Vector3(screenPos.x - Screen.width * 2f / 6f, 0, 0);
                }
                else
                    if (screenPos.x > Screen.width * 4f / 6f)
                    {
                        v3 = new Vector3(screenPos.x - Screen.width * 4f / 6f, 0, 0);
                    }
                    else
                    {
                        break;
                    }
                // Translate moves the camera in its own local axes, and the step scales with speed
                // and the frame time.
                transform.Translate(v3*speed * Time.deltaTime);
                
            }

            yield return 0;
        }
    IEnumerator rotatey()
    {
         Vector3 v3 = Vector3.zero;
                while (flag)
                {
                    //暂停一下等待一段时间再去进行位置的计算
                    yield return new WaitForSeconds(0.0001f);
                    if (screenPos.y > Screen.height * 4f / 6f)
                    {
                        // Above the band, v3.y is positive and the camera moves up; below it, as
                        // in the next branch, v3.y is negative.
                        v3 = new Vector3(0, screenPos.y - Screen.height * 4f / 6f, 0);
                    }
                    else
                        if (screenPos.y < Screen.height * 2f / 6f)
                        {
                            v3 = new Vector3(0, screenPos.y - Screen.height * 2f / 6f, 0);
                        }
                        else
                        {
                            break;
                        }
                    transform.Translate(v3*speed  * Time.deltaTime);
                }
            yield return 0;
        }
}
