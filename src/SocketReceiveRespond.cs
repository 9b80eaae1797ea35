/// <summary>
/// 等待应答的界面：版本面板与创建角色面板。
/// </summary>
public class SocketReceiveRespond {
	public static UpdateVersionPanel uvp;
	public static CreateRole role;
}
