/*
 * Shows the arena ranking list, a countdown, and the entry point into an arena match. Enabling the
 * object builds one row per entry in Arena.arenaList under the grid; disabling it destroys them,
 * and NowPM runs both to rebuild. StartPlay checks the equipped weapons and stamina, sends the
 * start message and names GoPlayMap as the callback for ShuJuQingQiu.QingQiu. GoPlayMap copies the
 * loadout into the static PlayerControl arrays and switches to the Loading scene, which reads
 * Loading.SceneName.
 */
using System;
using System.Collections;
using Boomlagoon.JSON;
using UnityEngine;

public class Jingjipaiming : MonoBehaviour
{
    public GameObject All;

    public GameObject item;

    public UIGrid grid;

    public UILabel lastTimeLable;

    public static int lastTime;

    private GameObject Clone;

    private void Awake()
    {
        // The clip height scales with screen height against a 640-pixel base. On a 1280-pixel-tall
        // screen it is 325.8 * 1280 / 640 = 651.6.
        grid.transform.parent.GetComponent<UIPanel>().SetRect(-80f, -14f, 2048f, 325.8f * Screen.height / 640f);
    }

    private IEnumerator Start()
    {
        while (true)
        {
            lastTimeLable.text = ConventTime.ConDayTime(lastTime);
            // The label is written before the decrement, so it shows the value from before this
            // tick. lastTime is static, so anything that sets it changes this countdown.
            lastTime--;
            yield return new WaitForSeconds(1f);
        }
    }

    private void OnEnable()
    {
        Debug.Log("排名数：" + Arena.arenaList.Count);
        for (int i = 0; i < Arena.arenaList.Count; i++)
        {
            Clone = Instantiate(item) as GameObject;
            Clone.transform.parent = grid.transform;
            Clone.transform.localScale = new Vector3(1f, 1f, 1f);
            Clone.transform.localPosition = new Vector3(0f, 0f, 0f);
            // Appends the index to the instantiated name, so rows get distinct names such as
            // "...(Clone)0" and "...(Clone)1".
            Clone.name += i;
            // Gives the row its index into Arena.arenaList. SendMessage logs an error if no
            // component on the row has Getmg.
            Clone.SendMessage("Getmg", i);
        }
        // Runs once after every row is parented, so the grid lays them all out together.
        grid.Reposition();
    }

    private void StartPlay()
    {
        // Both slot ids at zero means nothing is equipped. A weapon in either slot is enough to
        // continue.
        if (UserGuns.zhushouID == 0 && UserGuns.fushouID == 0)
        {
            if (Localization.language == "中文")
            {
                PopupPanel.Ask(null, string.Empty, "你还未装备武器，请装备武器后再进入挑战");
            }
            else
            {
                PopupPanel.Ask(null, string.Empty, "You has not been equipped with weapons and equipment weapons before entering the challenge");
            }
            return;
        }
        if (UserBo.ub.userPower < UserHpList.gameCostPower)
        {
            if (Localization.language == "中文")
            {
                PopupPanel.Ask(null, string.Empty, "当前体力值不够。");
            }
            else
            {
                PopupPanel.Ask(null, string.Empty, "Need more power。");
            }
            return;
        }
        // Slot 1 carries the user id and slot 2 carries 8, the same value GoPlayMap puts in
        // MessionControl.attackType. Loading.NextGK later increments slot 0 of this shared array.
        ReadyInGame.gameID = new int[] { 0, UserBo.ub.userId, 8, 0, 0, 0, 0, 0 };
        SocketSend.SendMSG_10_InGame(ReadyInGame.gameID[0], ReadyInGame.gameID[1], ReadyInGame.gameID[2], ReadyInGame.gameID[3], ReadyInGame.gameID[4], ReadyInGame.gameID[5], ReadyInGame.gameID[6], ReadyInGame.gameID[7]);
        // GoPlayMap is passed by name, so renaming that method breaks this callback.
        StartCoroutine(ShuJuQingQiu.QingQiu(base.gameObject, "GoPlayMap"));
    }

    private void GoPlayMap()
    {
        // Loading reads this static name after the Loading scene is loaded below.
        Loading.SceneName = "10801001";
        MessionControl.attackType = 8;
        MessionControl.StartType = 20800001;
        if (UserGuns.fushouID != 0)
        {
            PlayerControl.HERT[1] = ConfigOfGunBase.UserGunType[UserGuns.fushouID].fire;
            // The model key is the gun id and star level joined as text: id 12 at star 3 gives
            // "123". Slot 1 holds the secondary gun and slot 0 the main gun. A slot whose id is 0
            // keeps whatever values it already had.
            PlayerControl.MOLDLEID[1] = GunModleList.GList[UserGuns.fushouID + string.Empty + ConfigOfGunBase.UserGunType[UserGuns.fushouID].starLevel].modeId;
            PlayerControl.BULLET[1] = ConfigOfGunBase.UserGunType[UserGuns.fushouID].clips;
            PlayerControl.GUNID[1] = UserGuns.fushouID;
            PlayerControl.GUNTYPE[1] = ConfigOfGunBase.GunBase[UserGuns.fushouID].gunType;
        }
        if (UserGuns.zhushouID != 0)
        {
            PlayerControl.HERT[0] = ConfigOfGunBase.UserGunType[UserGuns.zhushouID].fire;
            PlayerControl.MOLDLEID[0] = GunModleList.GList[UserGuns.zhushouID + string.Empty + ConfigOfGunBase.UserGunType[UserGuns.zhushouID].starLevel].modeId;
            PlayerControl.BULLET[0] = ConfigOfGunBase.UserGunType[UserGuns.zhushouID].clips;
            PlayerControl.GUNID[0] = UserGuns.zhushouID;
            PlayerControl.GUNTYPE[0] = ConfigOfGunBase.GunBase[UserGuns.zhushouID].gunType;
        }
        Application.LoadLevel("Loading");
    }

    private void OnDisable()
    {
        // Enumerating a Transform walks its children. Destroy is deferred to the end of the frame,
        // so removing rows inside this loop does not disturb it.
        foreach (Transform item in grid.transform)
        {
            Destroy(item.gameObject);
        }
    }

    private void GetPaiMing()
    {
        // The reply to this request is handled through NowPM, which is named as the callback
        // below.
        SocketSend.SendMSG_103(UserBo.ub.userId, 1);
        StartCoroutine(ShuJuQingQiu.QingQiu(base.gameObject, "NowPM"));
    }

    private void NowPM()
    {
        OnDisable();
        // Destroy waits for the frame's end; detached, the old rows are not laid out with the new.
        grid.transform.DetachChildren();
        // Rebuilds the rows from the current Arena.arenaList.
        OnEnable();
    }
}
