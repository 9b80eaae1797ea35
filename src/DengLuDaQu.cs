/// <summary>
/// 登录大区用的账号，注册或登录应答时写入。
/// </summary>
public class DengLuDaQu {
	public static int accountId;
}
