/*
 * Draws a map path as a row of dots plus optional branch markers and a highlight. ShowAnim starts
 * the Doing coroutine, which shows the marker and then turns the dots on one at a time, activating
 * the last dot at the end. The doing flag stays true until that last dot, so if the object is
 * deactivated mid-animation, OnEnable resets the dots and replays the animation. OnEnable also
 * sets three star sprites from the number of saved achievements for this stage. OnOff sets or
 * clears the path without animation.
 */
using System.Collections;
using UnityEngine;

public class LujingDian : MonoBehaviour
{
    public GameObject[] dians;

    public Transform part;

    public Transform camera;

    public Transform selectPart;

    private bool doing;

    public GameObject[] zhixians;

    public int start;

    public int end;

    public UISprite[] heads;

    public GameObject hadpart;

    private void ShowAnim()
    {
        // With no dots, nothing happens: no branches, no highlight and no animation.
        if (dians.Length <= 0)
        {
            return;
        }
        if (zhixians.Length > 0)
        {
            foreach (GameObject zhixian in zhixians)
            {
                zhixian.SetActive(true);
                // The int overload of Random.Range excludes the max, so branch ids run from 1 to
                // userDramaId - 1. When userDramaId is 1, every branch gets 1.
                zhixian.GetComponent<SendMessageTo>().inter = Random.Range(1, UserBo.ub.userDramaId);
            }
        }
        if (hadpart != null)
        {
            hadpart.SetActive(true);
        }
        StartCoroutine("Doing");
        // Coroutines stop when the object is deactivated. Leaving this flag true lets OnEnable
        // restart an interrupted animation.
        doing = true;
    }

    private void OnEnable()
    {
        if (heads.Length >= 3)
        {
            // The stage id comes from a SendMessageTo component on this object, and it must be a
            // key in GameInfo.DicGameInfo.
            int inter = base.transform.GetComponent<SendMessageTo>().inter;
            int queue = GameInfo.DicGameInfo[inter].queue;
            // Stars update only for stages the user has reached. Otherwise the sprites keep their
            // current names.
            if (UserBo.ub.userDramaId >= inter)
            {
                int starCount = 0;
                // Counts achievements whose locationId matches the stage's queue and that are
                // present in the saved Achievement dictionary. Two matches give star1, star1,
                // star0.
                for (int i = 0; i < AchievementList.AList.Count; i++)
                {
                    if (AchievementList.AList[i].locationId == queue && EsaySaveData.Instance.Achievement.ContainsKey(AchievementList.AList[i].id))
                    {
                        starCount++;
                    }
                }
                // A count above 3 matches no case, so the sprites are left unchanged.
                switch (starCount)
                {
                    case 0:
                        heads[0].spriteName = "star0";
                        heads[1].spriteName = "star0";
                        heads[2].spriteName = "star0";
                        break;
                    case 1:
                        heads[0].spriteName = "star1";
                        heads[1].spriteName = "star0";
                        heads[2].spriteName = "star0";
                        break;
                    case 2:
                        heads[0].spriteName = "star1";
                        heads[1].spriteName = "star1";
                        heads[2].spriteName = "star0";
                        break;
                    case 3:
                        heads[0].spriteName = "star1";
                        heads[1].spriteName = "star1";
                        heads[2].spriteName = "star1";
                        break;
                }
            }
        }
        if (doing)
        {
            // Resets every dot except the last before replaying. The last dot's active state is
            // left as it is.
            for (int j = 0; j < dians.Length - 1; j++)
            {
                dians[j].GetComponent<UISprite>().spriteName = "dot";
            }
            StartCoroutine("Doing");
        }
    }

    private void Start()
    {
    }

    private void OnClick()
    {
    }

    private IEnumerator Doing()
    {
        part.gameObject.SetActive(true);
        // With five dots, the first turns at 0.4 s and the last appears at 0.8 s, after four 0.1 s
        // waits.
        yield return new WaitForSeconds(0.4f);
        for (int i = 0; i < dians.Length; i++)
        {
            if (i == dians.Length - 1)
            {
                // The flag clears only here, so stopping before the last dot keeps the replay
                // armed.
                doing = false;
                dians[i].SetActive(true);
            }
            else
            {
                dians[i].GetComponent<UISprite>().spriteName = "dot1";
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    private void Update()
    {
    }

    /// <summary>
    /// Shows or clears the path instantly with no animation. True randomizes branch ids in [start,
    /// end). hadpart is optional.
    /// </summary>
    private void OnOff(bool t)
    {
        // The highlight is turned on before the empty check, so it shows even when there are no
        // dots.
        if (t && hadpart != null)
        {
            hadpart.SetActive(true);
        }
        if (dians.Length <= 0)
        {
            return;
        }
        if (t)
        {
            if (zhixians.Length > 0)
            {
                foreach (GameObject zhixian in zhixians)
                {
                    zhixian.SetActive(true);
                    zhixian.GetComponent<SendMessageTo>().inter = Random.Range(start, end);
                }
            }
            if (hadpart != null)
            {
                hadpart.SetActive(true);
            }
            for (int i = 0; i < dians.Length - 1; i++)
            {
                dians[i].GetComponent<UISprite>().spriteName = "dot1";
            }
            dians[dians.Length - 1].SetActive(true);
            part.gameObject.SetActive(true);
        }
        else
        {
            // Clearing only swaps sprites. The last dot, part, the branches and hadpart keep their
            // active state.
            for (int j = 0; j < dians.Length; j++)
            {
                dians[j].GetComponent<UISprite>().spriteName = "dot";
            }
        }
    }
}
