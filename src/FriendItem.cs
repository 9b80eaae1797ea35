/*
 * A friend row: GetMes shows the friend's name, level and rank sprite, and shows state[0] if the
 * id is not yet in T3rd.playerId and state[1] if it is. JoinTo puts the friend's id and name into
 * T3rd's current slot and returns through ChangeMenu.
 */
using UnityEngine;

public class FriendItem : MonoBehaviour {
	public int ID;
	public UILabel _name,_lv;
	public UISprite _junxian;
	public Team3rd T3rd;
	public ChangeMenu All;
	public GameObject[] state;

	// Use this for initialization
	void Start () {
	
	}

	void  JoinTo(){
		T3rd.playerId[T3rd.nowPoint]=ID;
		T3rd.playerName[T3rd.nowPoint]=_name.text;
		All.Return_Click();
	}

	void GetMes(int key){
		ID=key;
		_name.text=UserBo.FriendsList[key].userName;
		_lv.text=UserBo.FriendsList[key].userLv+"";
		_junxian.spriteName=JunXian .junxian [UserBo.FriendsList[key].userLv].rankId+"";
		bool flag=true;
		foreach(int I in T3rd .playerId ){
			if(I==key){
				flag=false;
				break;
			}
		}
		if(flag){
			state[0].SetActive(true);
			state[1].SetActive(false);
		}else{
			state[0].SetActive(false);
			state[1].SetActive(true);
		}
	}
}
