/*
 * Fires a rapid-fire gun at a fixed rate. Each shot casts a ray from the camera through the
 * reticle with a little random spread, and damages any object tagged Enemy through BeHert. A hit
 * sets fireChache, which keeps the barrel animation, sound, muzzle effect, camera shake and shell
 * ejection running over later misses until it runs out. A LineRenderer tracer slides from the
 * muzzle toward the last hit point every fixed step.
 */
using UnityEngine;

public class LuQiFire : MonoBehaviour
{
    private Transform zhunxing;

    public GameObject fire_boom;

    public GameObject blood;

    public int attack_hert = 10;

    public float attack_rate = 0.2f;

    public float lineSpeed = 0.2f;

    private Vector2 add_move;

    public PlayerControl player;

    private float nextdo;

    public Camera Mycamera;

    public Transform jiatelin;

    public GameObject part;

    private LineRenderer line;

    private Vector3 nowpoint;

    private Vector3 endpoint;

    public Rigidbody ke;

    public Transform kepoint;

    private RaycastHit hit;

    private float fireChache;

    private void Start()
    {
        // Damage grows with level using integer division: level 5 gives (2 + 10) * 2 = 24, and
        // level 20 gives (10 + 10) * 2 = 40.
        attack_hert = (UserBo.ub.userLv / 2 + 10) * 2;
        zhunxing = base.transform;
        // The LineRenderer must be on this same object.
        line = zhunxing.GetComponent<LineRenderer>();
    }

    private void FixedUpdate()
    {
        if (Time.time > nextdo)
        {
            // Gating on Time.time sets the fire rate apart from the physics step, but allows at
            // most one shot per fixed step.
            nextdo = Time.time + attack_rate;
            // The reticle's local position is divided by the screen size, then 0.48 to 0.52 is
            // added. A reticle at (0,0) therefore aims near the viewport centre with about ±0.02
            // jitter, and x = 192 on a 960-wide screen aims near 0.7.
            Ray ray = Mycamera.ViewportPointToRay(new Vector3(zhunxing.localPosition.x / Screen.width + Random.Range(0.48f, 0.52f), zhunxing.localPosition.y / Screen.height + Random.Range(0.48f, 0.52f), 0f));
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.tag == "Enemy")
                {
                    nowpoint = part.transform.position;
                    endpoint = hit.point;
                    // Every object tagged Enemy needs a BeHert receiver, or SendMessage logs an
                    // error.
                    hit.transform.SendMessage("BeHert", attack_hert);
                    // These three named objects take damage but get no blood effect.
                    if (hit.transform.name != "YouTong(Clone)" && hit.transform.name != "Trigger" && hit.transform.name != "AddGold")
                    {
                        Object.Instantiate(blood, hit.point, Quaternion.identity);
                    }
                    // fireChache keeps the firing effects alive for up to one second of misses
                    // after a hit; each missed shot takes off the time between shots.
                    fireChache = 1f;
                }
                else
                {
                    // On a miss while fireChache is still positive, the branch below turns the
                    // attack animation and effect back on in the same step.
                    jiatelin.animation.CrossFade("over");
                    part.SetActive(false);
                    if (fireChache > 0f)
                    {
                        fireChache -= attack_rate;
                    }
                }
                // Zero counts as stopped.
                if (!(fireChache > 0f))
                {
                    jiatelin.animation.CrossFade("over", 0.4f);
                    part.SetActive(false);
                }
                else
                {
                    // The shake starts only when it is not already playing, so continuous fire
                    // does not restart it every shot.
                    if (!Mycamera.animation.IsPlaying("doudong2"))
                    {
                        Mycamera.animation.Play("doudong2");
                    }
                    jiatelin.animation.Play("attack");
                    base.audio.Play();
                    part.SetActive(true);
                    if (ke != null && kepoint != null)
                    {
                        Rigidbody obj = Object.Instantiate(ke, kepoint.position, kepoint.rotation) as Rigidbody;
                        // The int overload of Random.Range excludes the max, so the shell speed is
                        // 3 or 4 along the eject point's forward direction.
                        obj.velocity = kepoint.TransformDirection(Vector3.forward * Random.Range(3, 5));
                    }
                }
            }
        }
        // This runs every fixed step, firing or not. At 50 steps per second and a lineSpeed of
        // 0.2, the tracer start moves 10 units per second toward the hit.
        nowpoint = Vector3.MoveTowards(nowpoint, endpoint, lineSpeed);
        line.SetPosition(0, nowpoint);
        line.SetPosition(1, endpoint);
    }
}
