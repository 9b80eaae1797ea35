/*
 * Runs the loading screen, which persists across the scene load and shows a random tip. When
 * back_type is 0 it loads SceneName, with the second background for the map. Otherwise NextGK
 * moves to the next stage, or to the map when stamina is short. After the async load, CloseThis
 * starts the switch animation and dust and sets OnClose. Update then turns off the background
 * cameras once _ShutNude is inactive, and destroys the screen when the animation ends.
 */
using System.Collections;
using UnityEngine;

public class Loading : MonoBehaviour
{
    public GameObject bg1;

    public GameObject bg2;

    public Transform _Switch;

    public Transform _ShutNude;

    public ParticleSystem[] _Dust;

    public Transform[] BG_Cam;

    public static string SceneName;

    public static bool hadclose;

    public GameObject[] load;

    public bool canClose;

    public UILabel messhow;

    public UITexture texture_;

    public float YieldTime = 0.5f;

    private bool OnClose;

    private bool OnShut;

    private string[] strs;

    private void Start()
    {
        if (Localization.language == "中文")
        {
            strs = new string[]
            {
                "暴走模式可以让你在无敌状态下使用重机枪畅快杀敌！",
                "射击敌人的头部能够造成2倍伤害！",
                "身处险境？使用手雷和医疗包吧！",
                "狙击枪的杀伤力极大，但不适合对付大量的敌人！",
                "屏幕上方的怒气槽集满时，就能点击怒气槽进入无敌的暴走模式！",
                "只有通关关卡才能获得关卡奖励！",
                "只要通关关卡都可以获得枪械升级所需的模块！",
                "每4个相同星级模块可以合成1个更高星级的模块！",
                "[军械库]建筑的等级越高，枪械升级的等级越高！",
                "提升大本营的等级，可以解锁其他建筑的最高等级！",
                "扫荡关卡也会消耗体力！",
                "合理使用技能可以让你在关卡中更容易胜利！",
                "如果关卡太难，可以尝试提升枪械的等级和星级！",
                "钞票不够用？使用金砖可以兑换更多的钞票！",
                "攻击丧尸的脚部可以让丧尸的移动速度降低！"
            };
        }
        else
        {
            strs = new string[]
            {
                "You become invincible and can use heavy machine guns to kill enemies in rage mode.",
                "Deal double damage by shooting the enemies' head!",
                "Feeling in danger? Use the grenades and medical kits!",
                "Sniper rifle could make great damage, but not suitable for dealing with large number of the enemies!",
                "When the rage is full,click it to enter the rage mode.",
                "Rewards will be given after getting through the checkpoints.",
                "Modules for upgrading the firearms will be given after getting through the checkpoints",
                "Use 4 modules of the same star level to combine a new one with higher star level.",
                "Get more mopping-ups by upgrading the [Garage]!",
                "The level limit of firearms could be unlocked by upgrading the [Arsenal].",
                "Enhancing the level of the camp could unlock the level limit of other buildings.",
                "Mopping-ups will also consume the SP.",
                "Using skills reasonably can make it easier for you to win the battle!",
                "If the checkpoints are too hard, you may try to improve the grade level and star level of firearms!",
                "Not enough money? Make use of the gold brick to exchange more!",
                "It could slow down the movement of zombies by attacking their feet!"
            };
        }
        // LifeMes can leave timeScale at 0, and WaitForSeconds in StartLoad runs on scaled time,
        // so it would never finish.
        Time.timeScale = 1f;
        // Static, so other code can poll it. It stays false until Update destroys this screen.
        hadclose = false;
        // The int overload of Random.Range excludes the max, so any index from 0 to Length - 1 can
        // come up. The two tip lists have 15 and 16 entries.
        messhow.text = strs[Random.Range(0, strs.Length)];
        // Keeps this object through LoadLevelAsync, so the closing animation can play over the new
        // scene.
        Object.DontDestroyOnLoad(base.gameObject);
        if (MessionControl.back_type == 0)
        {
            if (SceneName == "map")
            {
                bg1.gameObject.SetActive(false);
                bg2.gameObject.SetActive(true);
                GoinMap(true);
            }
            else
            {
                StartCoroutine("StartLoad");
            }
        }
        else
        {
            NextGK();
        }
    }

    private void GoinMap(bool T)
    {
        if (T)
        {
            StartCoroutine("StartLoad");
        }
        else
        {
            // A false argument runs Start again, which picks a new tip and branches on back_type
            // and SceneName once more.
            Start();
        }
    }

    private IEnumerator StartLoad()
    {
        yield return new WaitForSeconds(0.5f);
        AsyncOperation async = Application.LoadLevelAsync(SceneName);
        // Yielding the operation resumes only after the load completes.
        yield return async;
        if (async.isDone)
        {
            load[0].SetActive(true);
            load[1].SetActive(false);
            if (SceneName == "map")
            {
                _Switch.animation.Play();
                load[0].SetActive(false);
                for (int i = 0; i < _Dust.Length; i++)
                {
                    _Dust[i].Play();
                }
                OnClose = true;
            }
            Debug.Log("打开场景   " + SceneName + "    完成");
            CloseThis();
        }
    }

    /// <summary>
    /// Advances both the stage id and the game id slot together. If stamina is short, the map is
    /// loaded instead.
    /// </summary>
    private void NextGK()
    {
        LevelSelect.nowID++;
        ReadyInGame.gameID[0]++;
        // If nowID was -1, it is now 0 and no load starts.
        if (LevelSelect.nowID != 0)
        {
            if (UserBo.ub.userPower < UserHpList.gameCostPower)
            {
                SceneName = "map";
                GoinMap(true);
            }
            else
            {
                // Returns to the map instead when stamina is below the cost of one game.
                GoPlayMap(true);
            }
        }
    }

    private void GoPlayMap(bool T)
    {
        if (T)
        {
            // The new nowID must exist in GameInfo.DicGameInfo, and its gameId is used as the
            // scene name.
            SceneName = GameInfo.DicGameInfo[LevelSelect.nowID].gameId.ToString();
            MessionControl.StartType = LevelSelect.nowID;
            // Experience and cash rewards are looked up by the stage's rewardId.
            LevelSelect.exp = Reward.rewardExp[GameInfo.DicGameInfo[LevelSelect.nowID].rewardId].rewardNum;
            LevelSelect.money = Reward.rewardCash[GameInfo.DicGameInfo[LevelSelect.nowID].rewardId].rewardNum;
            // Normal stages use attack type 1, while the arena path in Jingjipaiming uses 8.
            MessionControl.attackType = 1;
            if (UserGuns.fushouID != 0)
            {
                PlayerControl.HERT[1] = ConfigOfGunBase.UserGunType[UserGuns.fushouID].fire;
                // The model id is read straight from UserGunType here, unlike the arena path,
                // which builds a GunModleList key from id and star level.
                PlayerControl.MOLDLEID[1] = ConfigOfGunBase.UserGunType[UserGuns.fushouID].modeId;
                PlayerControl.BULLET[1] = ConfigOfGunBase.UserGunType[UserGuns.fushouID].clips;
                PlayerControl.GUNID[1] = UserGuns.fushouID;
                PlayerControl.GUNTYPE[1] = ConfigOfGunBase.GunBase[UserGuns.fushouID].gunType;
            }
            if (UserGuns.zhushouID != 0)
            {
                PlayerControl.HERT[0] = ConfigOfGunBase.UserGunType[UserGuns.zhushouID].fire;
                PlayerControl.MOLDLEID[0] = ConfigOfGunBase.UserGunType[UserGuns.zhushouID].modeId;
                PlayerControl.BULLET[0] = ConfigOfGunBase.UserGunType[UserGuns.zhushouID].clips;
                PlayerControl.GUNID[0] = UserGuns.zhushouID;
                PlayerControl.GUNTYPE[0] = ConfigOfGunBase.GunBase[UserGuns.zhushouID].gunType;
            }
            Debug.Log("直接下一关");
            StartCoroutine("StartLoad");
        }
        else
        {
            NextGK();
        }
    }

    private void CloseThis()
    {
        _Switch.animation.Play();
        load[0].SetActive(false);
        for (int i = 0; i < _Dust.Length; i++)
        {
            _Dust[i].Play();
        }
        // Update watches this flag to finish the shutdown.
        OnClose = true;
    }

    private void Update()
    {
        // OnShut limits the camera shutdown to one run. It waits until _ShutNude has been
        // deactivated.
        if (OnClose && !_ShutNude.gameObject.activeSelf && !OnShut)
        {
            for (int i = 0; i < BG_Cam.Length; i++)
            {
                BG_Cam[i].gameObject.SetActive(false);
            }
            OnShut = true;
        }
        if (OnClose && !_Switch.animation.isPlaying)
        {
            hadclose = true;
            // hadclose is set before the destroy so pollers see it. GC.Collect forces a collection
            // after the scene switch.
            Object.Destroy(base.gameObject);
            System.GC.Collect();
        }
    }
}
