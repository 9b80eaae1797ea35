/*
 * While enabled, it hides the first back button's parent and the second back button and stops
 * camera drag; disabling restores all three. ShowPanel(3) closes this object, and ShowPanel with 0
 * to 2 shows that one of the first three objs and hides the other two.
 */
using UnityEngine;

public class DuanZaoControl : MonoBehaviour
{
	public GameObject[] objs;
	public GameObject[] backbutton;
	void OnEnable()
	{
		backbutton[0].transform.parent.gameObject.SetActive (false);
		backbutton[1].SetActive(false);
		CameraRect.UserDrag=false;
	}
	void OnDisable()
	{
		backbutton[0].transform.parent.gameObject.SetActive (true);
		backbutton[1].SetActive(true);
		CameraRect.UserDrag=true;
	}
	void ShowPanel(int local)
	{
		if(local==3)
		{
		this.gameObject.SetActive(false);
		}else{
			for(int i=0;i<3;i++)
			{
			if(i==local)
				{
				objs[i].SetActive(true);
				}else{
				objs[i].SetActive(false);
				}
			}
		}
	}
	
}
