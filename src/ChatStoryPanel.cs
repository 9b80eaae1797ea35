/*
 * Plays the story dialog for the player's current drama and hands off to battle stages. _myStart
 * takes roleDramaID from UserBo.ub.userDramaId, capped at 10101007, copies the matching Dialog
 * rows into nowDialogList, sets the portraits and calls DramaClick. Each DramaClick shows line i
 * and its speaker and may advance i. A line whose gameId is not -1 loads the "attack" scene
 * through waitTo. Going past the last line deactivates the panel through goToWorld. i, chapID,
 * returnChatFlag and isComplete are static, so they survive the scene load, and returnChatFlag
 * lets the next _myStart resume at the saved i instead of 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Boomlagoon.JSON;
using System;
//一、剧情
public class ChatStoryPanel : MonoBehaviour
{
    public GameObject[] ChatObjet;
    public GameObject ChatBox;
    public GameObject Left_Role;
    public GameObject Right_Role;
    public UILabel playername;
    public UILabel playertosay;
    public UITexture Pic_Left;
    public UITexture Pic_Right;
    /// <summary>
    /// Index of the current line in nowDialogList, shared by DramaClick, getGameID, _showNpcInfo
    /// and Skip_Click.
    /// </summary>
    public static int i;
    public UnityEngine.GameObject playerObject;    //用来放置3d模型的Gameobject对象
    public GameObject Chatback;
    public UILabel desLabel;
    public static bool chatflag;
    public static int NpcID;
    List<NPC> npcList;
    List<Dialog> allDialogList;
    List<Dialog> nowDialogList = new List<Dialog>();
    UserBo usebo;
    static int startGameId;
    public static int chapID;
    public GameObject CardIS;

    public static int gameID;
    public UITexture mainBackGround;

    NPCService npcService = new NPCService();
    public static int roleDramaID;
    static bool chatClickFlag;

    public static bool returnChatFlag;
    public static bool isComplete;

    public GameObject Loading;
    public static string NpcName = string.Empty;

    public AudioSource audioSound;
    public AudioClip[] audio_;
    static string say;
    string say2;
    void Awake()
    {
        Loading.SetActive(false);
    }

    void OnEnable()
    {
        // The shared source start_logic._audio2 is switched to audio_[1] while this panel is
        // active and back to audio_[0] in OnDisable, so audio_ needs at least two clips. It plays
        // only when the "Sound" pref equals "FlagTrue".
        audioSound = start_logic._audio2;
        audioSound.clip = audio_[1];
        if (PlayerPrefs.GetString("Sound") == "FlagTrue")
        {
            audioSound.Play();
        }
    }

    void OnDisable()
    {

        audioSound = start_logic._audio2;
        audioSound.clip = audio_[0];
        if (PlayerPrefs.GetString("Sound") == "FlagTrue")
        {
            audioSound.Play();
        }
    }

    public void _myStart()
    {
        npcList = NPC.npcList;
        Pic_Right.gameObject.SetActive(false);
        Right_Role.SetActive(false);
        roleDramaID = UserBo.ub.userDramaId;
        if (roleDramaID > 10101007)
        {
            roleDramaID = 10101007;
        }
        isComplete = false;
        mainBackGround.collider.enabled = true;
        usebo = new UserBo();
        usebo = UserBo.ub;
        allDialogList = Dialog.dlist;

        nowDialogList.Clear();
        nowDialogList = getNowDialog();
        // chapID holds the number of lines until a stage line replaces it with that line's gameId.
        chapID = nowDialogList.Count;
        Pic_Left.mainTexture = Resources.Load("PlayerPic/" + 20101001) as Texture2D;
        Pic_Left.MakePixelPerfect();
        Pic_Left.transform.localScale = new Vector3(Pic_Left.transform.localScale.x * 0.9f, Pic_Left.transform.localScale.y * 0.9f, 1);
        Pic_Left.pivot = UIWidget.Pivot.Bottom;
        Pic_Left.transform.localPosition = new Vector3(-175, -140, -1f);

        ShowNPCPic();
        // When returning from a stage with returnChatFlag set, i keeps its saved value and the
        // story resumes there.
        if (!returnChatFlag)
        {
            i = 0;
        }
        DramaClick();
    }
    void DramaClick()
    {

        if (i < nowDialogList.Count)
        {
            _ShowDialogContent();
            _showNpcInfo();
            if ((i == nowDialogList.Count - 1) && nowDialogList[i].gameId != -1)
            {
                mainBackGround.collider.enabled = false;
                chapID = nowDialogList[i].gameId;
                isComplete = true;
                returnChatFlag = false;
                StartCoroutine(waitTo());
                return;
            }
        }
        else
        {
            mainBackGround.collider.enabled = false;
            returnChatFlag = false;
            StartCoroutine(goToWorld());
            Resources.UnloadUnusedAssets();
            i = 0;
            return;
        }

        getGameID();
        if (chatClickFlag)
        {
            i++;
        }
        chatflag = true;
    }
    public void _ShowDialogContent()
    {
        say2 = UserBo.ub.name;
        say = nowDialogList[i].dialogContent;
        // The token [主角] in the text is replaced with the player's name from UserBo.ub.name.
        say = say.Replace("[主角]", say2);
        playertosay.text = say;
    }
    /// <summary>
    /// Returns a new NPC that copies the id, name and picture id of the last matching entry in the
    /// list. If no entry matches, it returns an NPC that was constructed but never filled.
    /// </summary>
    NPC getNPCById(int id, List<NPC> npcList)
    {

        NPC nowNpc = new NPC();

        foreach (NPC npc in npcList)
        {
            if (npc.getNpcId() == id)
            {
                nowNpc.setNpcId(npc.getNpcId());
                nowNpc.setNpcName(npc.getNpcName());
                nowNpc.setNpcPicId(npc.getNpcPicId());
            }
        }

        return nowNpc;
    }

    /// <summary>
    /// Keeps the order of Dialog.dlist; the queue field is copied but not used for sorting. Each
    /// match becomes a new Dialog, so the copies do not share instances with the source list.
    /// </summary>
    public List<Dialog> getNowDialog()
    {
        int userDramaId = UserBo.ub.userDramaId;
        List<Dialog> nowDialogList = new List<Dialog>();
        foreach (Dialog dialog in allDialogList)
        {
            int drama_Id = dialog.dramaId;
            if (drama_Id == roleDramaID)
            {
                Dialog d = new Dialog();
                d.dialogContent = dialog.dialogContent;
                d.npcId = dialog.npcId;
                d.dramaId = dialog.dramaId;
                d.dialogType = dialog.dialogType;
                d.queue = dialog.queue;
                d.gameId = dialog.gameId;
                d.isComplete = dialog.isComplete;
                d.isExistGame = dialog.isExistGame;
                d.nextDramaId = dialog.nextDramaId;
                nowDialogList.Add(d);

            }
        }
        return nowDialogList;
    }
    public void _showNpcInfo()
    {
        NPC npc = new NPC();
        int npcid = nowDialogList[i].npcId;
        // A positive npcId means an NPC is speaking: the player portrait is greyed, and the right
        // portrait loads "NPC/" plus the NPC's picture id, or is hidden when that id is -1.
        if (npcid != 0 && npcid != -1)
        {
            npc = getNPCById(npcid, npcList);
            Left_Role.SetActive(true);
            Pic_Left.color = Color.gray;
            if (npc.getNpcPicId() != -1)
            {
                Pic_Right.gameObject.SetActive(true);
                Pic_Right.mainTexture = Resources.Load("NPC/" + npc.getNpcPicId().ToString()) as Texture2D;
                Pic_Right.color = Color.white;
            }
            else
            {
                Pic_Right.gameObject.SetActive(false);
            }
            Pic_Right.pivot = UIWidget.Pivot.Bottom;
            Pic_Right.transform.localPosition = new Vector3(149, -140, -1f);
            playername.text = npc.getNpcName();
            NpcName = npc.getNpcName().ToString();
        }
        // npcId 0 means the player is speaking: the left portrait is lit with the fixed picture
        // 20101001 and the right one is greyed.
        if (npcid == 0)
        {
            Left_Role.SetActive(true);
            playername.text = UserBo.ub.name;
            Pic_Right.color = Color.gray;
            Pic_Left.color = Color.white;
            Pic_Left.mainTexture = Resources.Load("PlayerPic/" + 20101001) as Texture2D;
            Pic_Left.pivot = UIWidget.Pivot.Bottom;
            Pic_Left.transform.localPosition = new Vector3(-175, -140, -1f);
            Chatback.SetActive(true);
        }
        // npcId -1 means no speaker: the name is blanked and both portraits are hidden.
        if (npcid == -1)
        {
            playername.text = " ";

            Left_Role.SetActive(false);
            Pic_Right.gameObject.SetActive(false);

        }
    }
    void getGameID()
    {
        // A -1 gameId marks a plain line. Any other value is a stage id: chapID takes it,
        // returnChatFlag is set for the resume, and waitTo loads the stage.
        int i_gameID = nowDialogList[i].gameId;
        if (i_gameID == -1)
        {
            chatClickFlag = true;
        }
        else
        {
            _ShowDialogContent();
            if (i < nowDialogList.Count)
            {
                chapID = i_gameID;
                returnChatFlag = true;
                if ((i == nowDialogList.Count - 1) && nowDialogList[i].gameId != -1)
                {
                    mainBackGround.collider.enabled = false;
                    chapID = nowDialogList[i].gameId;
                    isComplete = true;
                    returnChatFlag = false;
                    StartCoroutine(waitTo());
                    return;
                }
            }
            StartCoroutine(waitTo());
        }
    }
    /// <summary>
    /// Switches panel visibility by dialogType, only for lines with npcId -1. It indexes
    /// allDialogList, not nowDialogList, with the same i.
    /// </summary>
    public IEnumerator _NpcID(int _npcId)
    {
        if (allDialogList[i].npcId == -1)
        {
            switch (allDialogList[i].dialogType)
            {

                case 0:
                    Chatback.SetActive(true);
                    Left_Role.SetActive(true);
                    break;
                case 1:
                    Chatback.SetActive(false);
                    Left_Role.SetActive(false);
                    Right_Role.SetActive(false);
                    yield return new WaitForSeconds(0.01f);
                    break;
                case 2:
                    Chatback.SetActive(false);
                    break;
                case 3:
                    Chatback.SetActive(false);
                    break;
                case 4:
                    Chatback.SetActive(false);
                    break;
            }
        }
    }

    /// <summary>
    /// Puts CardIS at scale zero at (-128, 193), then tweens it over 1 s toward (-188, -110), tilts
    /// it by 10 degrees, and after 0.1 s hides the panel through goToWorld.
    /// </summary>
    private IEnumerator CarAdminos()
    {
        CardIS.transform.localScale = new Vector3(0, 0, 0);
        CardIS.transform.localPosition = new Vector3(-128, 193, 0);
        yield return new WaitForSeconds(0.1f);
        TweenPosition.Begin(CardIS, 1f, new Vector3(-188, -110, 0));
        TweenScale.Begin(CardIS, 1f, Vector3.zero);
        CardIS.transform.Rotate(Vector3.back, 10);
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(goToWorld());
    }

    void Skip_Click()
    {
        // The scan starts at i - 1 because DramaClick has usually already moved i past the line on
        // screen. For example, with gameIds [-1, -1, 7, -1] and i = 1, j runs 0, 1, 2; then i
        // becomes 3, chapID becomes 7 and stage 7 loads.
        for (int j = i - 1; j < nowDialogList.Count; j++)
        {
            // Skip jumps to the next line that starts a stage and loads it; if none is found, it
            // goes to the world at the last line.
            if (nowDialogList[j].gameId != -1)
            {
                i = j + 1;
                chapID = nowDialogList[j].gameId;
                returnChatFlag = true;
                if ((j == nowDialogList.Count - 1) && nowDialogList[j].gameId != -1)
                {
                    mainBackGround.collider.enabled = false;
                    chapID = nowDialogList[j].gameId;
                    isComplete = true;
                    returnChatFlag = false;
                    StartCoroutine(waitTo());
                    return;
                }
                StartCoroutine(waitTo());
                break;
            }
            if ((j == nowDialogList.Count - 1) && nowDialogList[j].gameId == -1)
            {
                returnChatFlag = false;
                StartCoroutine(goToWorld());
                Resources.UnloadUnusedAssets();
            }
        }
    }

    private IEnumerator waitTo()
    {
        // The short wait yields at least one frame after BlackShow before the synchronous
        // LoadLevel call.
        PopupPanel.BlackShow();
        yield return new WaitForSeconds(0.01f);
        // The stage is picked through SelectMap.SceneID, which holds the line's gameId (chapID).
        SelectMap.SceneID = chapID;
        // MessionControl.StartType receives the same stage id.
        MessionControl.StartType = SelectMap.SceneID;
        Application.LoadLevel("attack");
    }
    /// <summary>
    /// Shows the right portrait for the first speaker, in line order, whose picture id is neither 0
    /// nor -1. Lines before it hide the portrait again. The loop variable i shadows the static
    /// index, which stays untouched.
    /// </summary>
    void ShowNPCPic()
    {
        NPC npc = new NPC();
        for (int i = 0; i < nowDialogList.Count; i++)
        {
            npc = getNPCById(nowDialogList[i].npcId, npcList);
            Pic_Right.gameObject.SetActive(true);
            Pic_Right.mainTexture = Resources.Load("NPC/" + npc.getNpcPicId().ToString()) as Texture2D;
            Right_Role.SetActive(true);
            Left_Role.SetActive(true);
            Pic_Right.pivot = UIWidget.Pivot.Bottom;
            Pic_Right.transform.localPosition = new Vector3(149, -140, -1f);
            if (npc.getNpcPicId() != 0 && npc.getNpcPicId() != -1)
            {
                break;
            }
            else
            {
                Pic_Right.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Deactivating the panel runs OnDisable, which restores the audio_[0] clip.
    /// </summary>
    private IEnumerator goToWorld()
    {
        yield return new WaitForSeconds(0.01f);
        gameObject.SetActive(false);

    }
}
