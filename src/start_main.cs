/// <summary>
/// 当前场景名与战斗返回标记。
/// </summary>
public class start_main {
	public static string scenename = string.Empty;
	public static bool playflag;
}
