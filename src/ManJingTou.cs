/*
 * Flies a child object toward a target point at 0.8 units per frame, facing the target. On arrival
 * it sends "Blood" to messg once and hides the child's mesh. After 0.1 s it sets timeScale to 1,
 * hides close_ and destroys this object.
 */
using System.Collections;
using UnityEngine;

public class ManJingTou : MonoBehaviour
{
    public Vector3 tager;

    public GameObject close_;

    public GameObject messg;

    private Transform my;

    public Transform child_;

    private bool show;

    private void Start()
    {
        my = base.transform;
    }

    private void Update()
    {
        child_.LookAt(tager);
        child_.position = Vector3.MoveTowards(child_.position, tager, 0.8f);
        // MoveTowards returns the target exactly once it is within the step, so the equality check
        // succeeds. The show flag makes the arrival steps run only once.
        if (child_.position == tager && !show)
        {
            show = true;
            messg.SendMessage("Blood");
            child_.GetComponent<MeshRenderer>().enabled = false;
            StartCoroutine(waitTo());
        }
    }

    private IEnumerator waitTo()
    {
        // WaitForSeconds uses scaled time, so timeScale must be nonzero for this wait to end.
        yield return new WaitForSeconds(0.1f);
        Time.timeScale = 1f;
        close_.SetActive(false);
        Object.Destroy(my.gameObject);
    }
}
