/*
 * Declares empty Start and Update handlers, so the component has no behaviour at run time.
 */
using UnityEngine;

public class PopupMes : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
