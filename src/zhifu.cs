/*
 * Each enable shows res[1] if ChongZhi.zhifuflag is set, else res[0], hiding the other; Close
 * hides My.
 */
using UnityEngine;

public class zhifu : MonoBehaviour
{
		/// <summary>
		/// Needs at least two entries, or OnEnable throws.
		/// </summary>
		public GameObject[] res;

		public GameObject My;

		void OnEnable ()
		{
				if (ChongZhi.zhifuflag) {

						res [0].SetActive (false);
						res [1].SetActive (true);

				} else {
		
						res [1].SetActive(false);
						res [0].SetActive(true);
								
				}
		}

		void Close()
		{

			My.SetActive(false);

		}

}
