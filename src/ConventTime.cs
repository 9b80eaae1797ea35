using System;

/// <summary>
/// 时间换算
/// </summary>
public static class ConventTime
{
	/// <summary>
	/// 秒数转成 hh:mm:ss，负数按0
	/// </summary>
	public static string ConTime(int seconds)
	{
		if (seconds < 0)
		{
			seconds = 0;
		}
		return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds / 60 % 60, seconds % 60);
	}

	/// <summary>
	/// 秒数转成 N天hh:mm:ss，不足一天时同 ConTime
	/// </summary>
	public static string ConDayTime(int seconds)
	{
		if (seconds < 86400)
		{
			return ConTime(seconds);
		}
		return seconds / 86400 + "天" + ConTime(seconds % 86400);
	}

	/// <summary>
	/// 当前时间，1970年起的毫秒数
	/// </summary>
	public static long GetNowTimeSeconds()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}
}
