/*
 * Runs a survival stage. It copies the ZembinList wave table into an index-keyed dictionary and
 * moves the player to the start point. After the battle starts, it spawns zombies wave by wave,
 * one every Creat_speed seconds, with stats from ZombiesMES. The stage is lost through GameOver
 * when overDesNum reaches monster_cunt. It is won through GameFinish once all waves are spawned
 * and no spawned zombie remains.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessionJiShi : MonoBehaviour {
	public GameObject[] Enmy;
	public Transform[] points;
	public Transform tager;
	public MessionControl mession;
	public Transform player;
	public Transform playerpoint;
	public int monster_cunt = 30;
	public float Creat_speed = 5f;
	private int now_monster = 0;

	private float nextdo;
	private int life_;
	private float mspeed_;
	private int hert_;
	
	public bool 是男人就坚持;

	public int 波数 = 100;
	Dictionary<int,ZembinList> zembineNames = new Dictionary<int, ZembinList>();
	
	public static int overDesNum = 0;
	
	List<GameObject> spawned = new List<GameObject>();

	void Start () {
		zembineNames.Clear();
		int j = 0;
		// Keys run from 0 to Count − 1, so a wave index maps directly to a table row.
		for (int i=0; i<ZembinList.Zoms.Count; i++) {
			zembineNames.Add(j,ZembinList.Zoms[i]);
			j++;
		}
		
		Debug.Log("zembine cunt: "+zembineNames.Count);
		
		overDesNum = 0;
		player = GameObject.FindWithTag("Player").transform;
		mession = GameObject.FindWithTag("UIControl").GetComponent<MessionControl>();
		mession.InTembine.gameObject.SetActive(true);
		player.position = playerpoint.position;
		player.rotation = playerpoint.rotation;
	}
	
	bool firstDo = true;
	void Update(){
		
		// Runs once after the countdown, playing dialogue on stages 9 and 20 only.
		if(MessionControl.hadstart && firstDo){
			switch(MessionControl.StartType){
				case 9:				
					StartCoroutine(mession.ShowTalk("S9_1H=S9_1M"));
					break;
				case 20:				
					StartCoroutine(mession.ShowTalk("S20_1W=S20_1H"));
					break;
			}
			firstDo = false;
		}
		
		if(Localization.language == "中文"){
			mession.InTembine.text = "已进入僵尸"+overDesNum+"/"+monster_cunt;
		}else{
			mession.InTembine.text = "Zombies entered"+overDesNum+"/"+monster_cunt;
		}
		// The loss check comes first, so it wins when both conditions hold in the same frame.
		if(overDesNum>=monster_cunt){	
			StartCoroutine(mession.GameOver());
			this.enabled = false;
		}else if(wave>=zembineNames.Count){
			if(spawned.Count<1){
				StartCoroutine(mession.GameFinish());
				this.enabled = false;
			}
		}else if(Time.time > nextdo && MessionControl.hadstart) {
			nextdo = Time.time + Creat_speed ;
			// wave is the current wave index. Each wave spawns its count of zombies, one every
			// Creat_speed seconds. Spawn points are used in turn.
			GameObject newzembine = Instantiate(Resources.Load("zembines/"+ZombiesMES.Zoms[zembineNames[wave].zombiesId].modeId), points[pointcount].position, transform.rotation) as GameObject;
			
			spawned.Add(newzembine);
			
			EnemyControl  babyenmy = newzembine.GetComponent<EnemyControl> ();	
			
			babyenmy.player = tager;
			babyenmy.overDestroy = true;
			babyenmy.Life = ZombiesMES.Zoms[zembineNames[wave].zombiesId].hp;
			babyenmy.attack_hert = ZombiesMES.Zoms[zembineNames[wave].zombiesId].dps;
			// Table speed is scaled down, so a speed of 5 becomes 4.
			babyenmy.move_speed = ZombiesMES.Zoms[zembineNames[wave].zombiesId].speed*0.8f;
			babyenmy.enabled = true;
			now_monster++;
			
			if(now_monster >= zembineNames[wave].count){
				wave++;
				now_monster = 0;
			}
			pointcount++;
			if(pointcount>=points.Length)pointcount = 0;
		}
		
		for (int i=0; i<spawned.Count; i++) {
			// Destroyed objects compare equal to null, so dead zombies drop out, and an empty list
			// allows the win.
			if(spawned[i]==null){
				spawned.RemoveAt(i);
			}	
		}
	}
	
	int wave = 0;
	int pointcount = 0;
}
