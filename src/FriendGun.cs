/*
 * Shows one gun in a friend's gun list: GetMeesage sets the id, name and picture from
 * ConfigOfGunBase.GunBase, and a click passes the id and this object to the DragMove and fills
 * fire and clips from FriendGunDic.
 */
using UnityEngine;

public class FriendGun : MonoBehaviour {
	public int gunId;
	public DragMove MSE;
	public UILabel name;
	public UITexture texture;
	public UILabel[] message;

	private void GetMeesage(int id){
		gunId=id;
		name.text=ConfigOfGunBase .GunBase [id].gunName;
		texture.mainTexture=Resources.Load("gunspic/"+ConfigOfGunBase .GunBase [id].picId)as Texture2D;
	}
	private void OnClick(){
		MSE.GetAction(gunId,this.gameObject);
		message[0].text=ConfigOfGunBase .FriendGunDic [gunId].fire +string.Empty;
		message[3].text=ConfigOfGunBase .FriendGunDic [gunId].clips +string.Empty;
	}

}
