/// <summary>
/// 剧情面板持有的NPC服务，数据都在 NPC.npcList
/// </summary>
public class NPCService {
}
