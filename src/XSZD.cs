/*
 * Drives the newbie guide. OnEnable picks the step and shows only the child named after it. Update
 * moves on whenever GetDo or a click raises the static cando flag. The last move of a step marks
 * it done through JuQingList.SetJinDu, sets UserBo.ub.guide to the next step, saves and hides the
 * guide.
 */
using UnityEngine;

/// <summary>
/// 新手指导：显示时取 JuQingList.xszd 中第一个未完成的步骤，子物体按步骤号命名（"1"…"5"）为该步的提示。
/// 第二步按 step2 依次指向要点的物体（[1] 是刚建的军械库），玩家每做完一下 cando 为真，走下一小步；
/// 其余步骤做成一次（或点提示）即完成。完成的步骤记入 xszd 并存档。
/// </summary>
public class XSZD : MonoBehaviour
{
	public static bool cando;
	public GameObject[] step2;
	int step;
	int small;

	void OnEnable ()
	{
		cando = false;
		small = 0;
		step = -1;
		// If no step is 0, step stays -1 and the guide hides itself.
		foreach (int k in JuQingList.xszd.Keys) {
			if (JuQingList.xszd [k] == 0) {
				step = k;
				break;
			}
		}
		foreach (Transform t in transform)
			t.gameObject.SetActive (t.name == step.ToString ());
		if (step < 1)
			gameObject.SetActive (false);
	}

	void Update ()
	{
		if (cando) {
			cando = false;
			small++;
			if (step != 2 || small >= step2.Length) {
				JuQingList.SetJinDu (step);
				UserBo.ub.guide = step + 1;
				EsaySaveData.Instance.SaveUserInfo ();
				gameObject.SetActive (false);
				return;
			}
		}
		//提示跟着要点的物体走
		if (step == 2 && step2 [small] != null && transform.FindChild ("2") != null)
			transform.FindChild ("2").position = step2 [small].transform.position;
	}

	//弹窗回调的结果
	public void GetDo (bool T)
	{
		if (T)
			cando = true;
	}

	void OnClick ()
	{
		if (step != 2)
			cando = true;
	}
}
