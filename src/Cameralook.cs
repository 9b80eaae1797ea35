using UnityEngine;

public class Cameralook : MonoBehaviour {
    public Transform Taget;
    public float back, haight;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        if (Taget != null)
        {
            transform.forward = Taget.forward;
            // The camera sits back units along the target's forward and haight units above it,
            // then looks at the target. A negative back places it behind.
            transform.position = Taget.transform.position + transform.forward * back + new Vector3(0, haight, 0);
            transform.LookAt(Taget);
        }
    }
}
