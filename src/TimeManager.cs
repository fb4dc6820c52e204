// The game's TimeManager: the server clock, written from its callers.
using System;

/// <summary>
/// 服务器时间。Times are Unix seconds. The clock follows the local one shifted by the last server
/// time given to SetSystemTime (each ping reply), so it reads the local clock until the first sync.
/// </summary>
public class TimeManager
{
	private static readonly DateTime EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	private static TimeManager _instance = new TimeManager();

	public static TimeManager instance
	{
		get { return _instance; }
	}

	/// <summary>服务端时区: the server's offset from UTC in hours, sent at login.</summary>
	public int CurTimeZone { get; set; }

	// Server time minus local time, in seconds.
	private long _offset;

	public void SetSystemTime(int unixtime)
	{
		_offset = unixtime - _LocalUnixTime();
	}

	/// <summary>Seconds from server time t until now; t = 0 gives the server time now.</summary>
	public long GetTimeInterval(long t)
	{
		return _LocalUnixTime() + _offset - t;
	}

	/// <summary>The server's clock now, in the server's time zone.</summary>
	public DateTime GetNowTime()
	{
		return EPOCH.AddSeconds(GetTimeInterval(0)).AddHours(CurTimeZone);
	}

	/// <summary>Seconds as "hh:mm:ss"; hours are not capped, so 100 h shows as 100:00:00.</summary>
	public string ChangeTime(long seconds)
	{
		return ChangeTimeToString((int)(seconds / 3600), (int)(seconds % 3600 / 60), (int)(seconds % 60));
	}

	public string ChangeTimeToString(int h, int m, int s)
	{
		return string.Format("{0}:{1}:{2}", h.ToString().PadLeft(2, '0'), m.ToString().PadLeft(2, '0'), s.ToString().PadLeft(2, '0'));
	}

	/// <summary>Seconds split into days, hours, minutes and seconds: 90061 gives 1, 1, 1, 1.</summary>
	public int[] CalculateCountDown(int seconds)
	{
		return new int[] { seconds / 86400, seconds % 86400 / 3600, seconds % 3600 / 60, seconds % 60 };
	}

	private static long _LocalUnixTime()
	{
		return (long)(DateTime.UtcNow - EPOCH).TotalSeconds;
	}
}
