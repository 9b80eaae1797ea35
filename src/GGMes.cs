/*
 * Marks a map cell: GetMes takes {type, x, y} and stores the type and cell. Type 0 hides the
 * object, 1 and 2 tint it grey, 3 yellow and 4 green; any other type keeps the current tint.
 */
using UnityEngine;

public class GGMes : MonoBehaviour
{
//	0 隐藏
	public int _Type;
	public bool hadbuild;
	public UITexture pic;
	
	public Vector2 nowVec;
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	void GetMes (int[] type)
	{

				_Type = type [0];
				nowVec = new Vector2 (type [1], type [2]);
				switch (type [0]) {

				case 0:
						this.gameObject.SetActive (false);
						break;
				case 1:
						pic.color = new Color (0.5f, 0.5f, 0.5f, 0.8f);
						break;
				case 2:
				
						pic.color = new Color (0.5f, 0.5f, 0.5f, 0.8f);
						break;
				
				case 3:
						pic.color = new Color (1f, 1f, 0f, 0.6f);
						break;
			case 4:
				pic.color = new Color (0.2f, 0.8f, 0.5f, 0.6f);
				break;
				}
		}
}
