/*
 * Keeps a server-synchronised clock in whole seconds. The server value is set through time, and
 * Update advances it by one second whenever accumulated frame time passes a second. Static helpers
 * split durations into day, hour, minute and second parts and find the next 05:00 boundary.
 */
using System;

public class TimerTicker
{
    private UInt32 _time;
    private Single timeDelta = 0f;

    // 1970-0-0 00:00:00格林威治时间在北京时间的时点（+8hour）
    private DateTime Date1970 = new DateTime(1970,1,1,8,0,0);

    public TimerTicker()
    {} 
    /// <summary>
    /// 时间实例
    /// </summary>
    public static TimerTicker instance
    {
        get
        {
            return NSingleton.GetScriptSingleton<TimerTicker>(true);
        }
    }

	/// <summary>
	/// 服务器同步时间
	/// </summary>
    public UInt32 time
    {
        get 
        {
			return _time; 
        }
        set 
        { 
            _time = value; 
        }
    }
	public DateTime Now
    {
		get
		{
            return Date1970.AddSeconds(_time); 
		}
	}

    /// <summary>
    /// 整秒跳动
    /// </summary>
    public void Update()
    {
        timeDelta += RealTime.deltaTime;

        // At most one tick happens per call. A 2.5 s frame adds one second and leaves 1.5 to tick
        // on the following frames.
        if (timeDelta > 1)
        {
			timeDelta--;
			
			// 同步秒差
			_time++;
		}
	}
    public static UInt32[] ConverTimeString(UInt32 time)
    {
        UInt32[] tmp = new UInt32[4];
        // For example, 90061 seconds gives 1 day, 1 hour, 1 minute and 1 second.
        UInt32 day = time / 86400;
        UInt32 hour = (time - day * 86400) / 3600;
        UInt32 minutes = (time - day * 86400 - hour * 3600) / 60;
        UInt32 ss = time - day * 86400 - hour * 3600 - minutes * 60;
        tmp[0] = day;
        tmp[1] = hour;
        tmp[2] = minutes;
        tmp[3] = ss;
        return tmp;
    }

    /// <summary>
	/// 返回date1 - date2天、时、分、秒
	/// </summary>
	/// <param name="date1"></param>
	/// <param name="date2"></param>
	/// <returns></returns>
	public static int[] DateTimeDiff(DateTime date1, DateTime date2)
	{
		int[] ret = new int[4];
		TimeSpan ts1 = new TimeSpan(date1.Ticks);
		TimeSpan ts2 = new TimeSpan(date2.Ticks);
		// Duration makes the result absolute, so the argument order does not matter.
		TimeSpan diff = ts1.Subtract(ts2).Duration();
		ret[0] = diff.Days;
		ret[1] = diff.Hours;
		ret[2] = diff.Minutes;
		ret[3] = diff.Seconds;
		return ret;
	}

    /// <summary>
    /// 下一次5点更新的时间的DateTime
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static DateTime TomorrowUpdatedTime(long time)
    {
        DateTime dt = instance.Now;
        DateTime tum;
        // Before 05:00 the target is 05:00 today, otherwise 05:00 tomorrow, both measured from the
        // synced Now.
        if (dt.Hour >= 0 && dt.Hour < 5)
        {
            tum = DateTime.Parse(dt.ToString("yyyy-MM-dd") + " 05:00:00");
        }
        else
        {
            tum = DateTime.Parse(dt.AddDays(1).ToString("yyyy-MM-dd") + " 05:00:00");
        }
        return tum;
    }
}
