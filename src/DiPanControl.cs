/*
 * Shows one panel of a fixed set, chosen by GameObject name, and hides the rest. FunName holds the
 * method name other scripts pass to SendMessage to reach PanelOption, and _Start opens Page1.
 */
using UnityEngine;


public class DiPanControl : MonoBehaviour {
	public static string FunName = "PanelOption";
	public GameObject[] panels;
	private void PanelOption(string name_)
	{
        // The name Null hides every panel, and so does a name that matches no panel. Null slots in
        // the array are skipped in both branches.
        if (name_ == "Null")
        {
            foreach (GameObject item in panels)
            {
                if (item != null)
                {
                    item.SetActive(false);
                }
            }
        }
        else
        {
            foreach (GameObject item in panels)
            {
                if (item != null)
                {
                    if (name_ == item.name)
                    {
                        item.SetActive(true);
                    }
                    else
                    {
                        item.SetActive(false);
                    }
                }
            }
        }
	}

    public void _Start() 
    {
        PanelOption("Page1");
	}

}
