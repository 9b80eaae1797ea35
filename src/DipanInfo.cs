/*
 * Hides main when close is messaged in.
 */
using UnityEngine;

public class DipanInfo : MonoBehaviour
{
    public GameObject main;
	void Start () {
	
	}
    private void close()
    {
        main.SetActive(false);
    }
}
