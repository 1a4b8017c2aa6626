using System;

/// <summary>
/// A limited recruiting pool: its name is the pool code sent with usejiangyin, tip is the line
/// shown on the pool's screen, and the pool is open from starttime to endtime.
/// </summary>
public class KachiInfo
{
    public string name;
    public string tip;
    public DateTime starttime;
    public DateTime endtime;

    /// <summary>
    /// Record is name_tip_starttime_endtime, the times in server seconds as Huodonginfo's.
    /// </summary>
    public KachiInfo(string info)
    {
        string[] strs = info.Split('_');
        name = strs[0];
        tip = strs[1];
        starttime = SGManager.GetDateTime(strs[2]);
        endtime = SGManager.GetDateTime(strs[3]);
    }

    /// <summary>
    /// Both bounds are inclusive and use server time from SGManager.
    /// </summary>
    public bool IsInTime()
    {
        DateTime now = SGManager.GetNowTime();
        return now >= starttime && now <= endtime;
    }
}
