/*
 * Flies a bullet's trail forward and shows the trail and explosion effects picked by
 * Skills.SuperBullet, which is used as an index into both Trails and Exps. Update casts a 5-unit
 * ray ahead of BulletTrail and stops the trail particles when it hits something. While the
 * particles still play, the trail moves _Speed units per second. DestroyThis stops the trail after
 * 0.2 s in any case and destroys the object 3.1 s after that.
 */
using UnityEngine;
using System.Collections;

public class Bullet : MonoBehaviour {
    public GameObject[] Trails;
    public GameObject[] Exps;
    public GameObject BulletTrail;
    public float _Speed = 160.0F;//设定子弹的速度
    RaycastHit hit;
    
	// Use this for initialization
	void Start () {
        StartCoroutine("DestroyThis");
        Trails[Skills.SuperBullet].gameObject.SetActive(true);
        Exps[Skills.SuperBullet].gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {

        if (Physics.Raycast(BulletTrail.transform.position, BulletTrail.transform.forward, 5.0F)) //发出一条射线，测试是否有碰撞物体
        {
            Trails[Skills.SuperBullet].particleSystem.Stop();
        }
        if (Trails[Skills.SuperBullet].particleSystem.isPlaying)
        {
            // The trail moves along its local z axis; at 160 units per second and 60 fps that is
            // about 2.67 units per frame.
            BulletTrail.transform.localPosition = new Vector3(BulletTrail.transform.localPosition.x, BulletTrail.transform.localPosition.y, BulletTrail.transform.localPosition.z + _Speed * Time.deltaTime); //子弹飞行
        }
	}


    IEnumerator DestroyThis()
    {
        yield return new WaitForSeconds(0.2f);
        Trails[Skills.SuperBullet].particleSystem.Stop();
        yield return new WaitForSeconds(3.1f);

        
        Destroy(this.gameObject);

    }
}
