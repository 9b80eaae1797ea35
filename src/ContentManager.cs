/*
 * On Awake, sets the login background texture, frees unused assets and fills the static singleList
 * from the inspector array arr. SetSingelContent then activates every entry whose key equals the
 * given key and deactivates all others, switching each entry's relativego along with it.
 */
using UnityEngine;
using System.Collections.Generic;
public class ContentManager : MonoBehaviour {
    public UITexture bg;

    public SingleContent[] arr;

	// Use this for initialization
	void Awake () {
        string model = SystemInfo.operatingSystem+"SystemInfo.deviceType:" + SystemInfo.deviceType.ToString() + " SystemInfo.deviceUniqueIdentifier:" + SystemInfo.deviceUniqueIdentifier;
        if (bg != null)
        {
            bg.mainTexture = Resources.Load("BigPic/denglubeijing") as Texture2D;
        }
        Resources.UnloadUnusedAssets();
        // The list is static and replaced on each Awake, so only the most recently awakened
        // ContentManager's entries are switched.
        singleList = new List<SingleContent>();
        singleList.AddRange(arr);
	}
    private static List<SingleContent> singleList = new List<SingleContent>();

   public static  void SetSingelContent(string strkey)
   {
       foreach (var item in singleList)
       {
           // Several entries can share a key, and all of them are shown together.
           if (item.key!=strkey)
           {
               item.gameObject.SetActive(false);
               if (item.relativego != null)
               {
                   item.relativego.SetActive(false);
               }
           }
           else
           {
               item.gameObject.SetActive(true);
               if (item.relativego != null)
               {
                   item.relativego.SetActive(true);
               }
           }
       }
   }
}
