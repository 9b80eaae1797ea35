/*
 * Fills a gun card from ConfigOfGunBase and GunModleList and passes clicks to the GaiZaoPanel
 * through GetObj. GetMes shows an owned gun with its level and stars, or an unowned gun locked at
 * +0. GetMesLevelUp lights the stars and plays the effects on the newest star, the picture and its
 * sound.
 */
using UnityEngine;

public class DuanZaoItem : MonoBehaviour {
	public int GunId;
	public UILabel gunname;
	public UILabel guncount;
	public UITexture gunpic;

	public UISprite back;
	public GaiZaoPanel gzp;

	public GameObject locked;
	public UILabel level;
	public GameObject[] stars;
	public GameObject[] Star_flames;

	public void GetMes(int ID)
	{
		GunId=ID;
		gunname.text=ConfigOfGunBase.GunBase[ID].gunName;
		string gunicon=string.Empty;
		// A reused card first clears the stars of the gun it showed before.
		foreach(GameObject s in stars) s.SetActive(false);
		if(ConfigOfGunBase.UserGunType.ContainsKey(GunId))
		{
			locked.SetActive(false);
			// The icon key is the id followed by the star level: ID 12 at star 2 gives "122", and
			// an unowned gun uses star 0, "120". GList must contain that key.
			gunicon=ID+string.Empty+ConfigOfGunBase.UserGunType[ID].starLevel;
			level.text="+"+ConfigOfGunBase.UserGunType[ID].gunLevel;
			for(int i=0;i<ConfigOfGunBase.UserGunType[ID].starLevel;i++)
			{
				stars[i].SetActive(true);
			}
		}else{
			level.text="+0";
			gunicon=ID+"0";
			locked.SetActive(true);
		}
		gunpic.mainTexture=(Texture)Resources.Load("gunspic/"+GunModleList.GList[gunicon].picId)as Texture2D;
	}
	public void GetMesLevelUp(int ID)
	{
		GunId=ID;
		gunname.text=ConfigOfGunBase.GunBase[ID].gunName;
		string gunicon=string.Empty;
		if(ConfigOfGunBase.UserGunType.ContainsKey(ID))
		{
			gunicon=ID+string.Empty+ConfigOfGunBase.UserGunType[ID].starLevel;
			// Lights stars up to starLevel and adds the flame and animation to the last one only;
			// unlike GetMes, it does not clear stars first.
			for(int i=0;i<ConfigOfGunBase.UserGunType[ID].starLevel;i++)
			{
				stars[i].SetActive(true);
				if(i==ConfigOfGunBase.UserGunType[ID].starLevel-1)
				{
					Star_flames[i].gameObject.SetActive(true);
					stars[i].animation.Play();
				}
			}
		}else{
			gunicon=ID+"0";
		}
		gunpic.mainTexture=(Texture)Resources.Load("gunspic/"+GunModleList.GList[gunicon].picId)as Texture2D;
		gunpic.animation.Play();
			gunpic.audio.Play();
	}
	public void OnClick()
	{
	gzp.GetObj(this);
		}
	
}
