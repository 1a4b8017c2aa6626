/*
 * Holds an event parsed from six underscore-separated fields and reports whether the current time
 * falls inside its window.
 */
using System;

public class Huodonginfo
{
    public string name;
    public string hdtype;
    public string para;
    public string desc;
    public DateTime starttime;
    public DateTime endtime;

    public Huodonginfo()
    {

    }

    public Huodonginfo(string info)
    {
        // The text order is name, desc, start, end, para, hdtype, which differs from the
        // declaration order.
        string[] strs = info.Split('_');
        name = strs[0];
        hdtype = strs[5];
        para = strs[4];
        desc = strs[1];
        starttime = SGManager.GetDateTime(strs[2]);
        endtime = SGManager.GetDateTime(strs[3]);
    }

    public bool IsInTime()
    {
        DateTime now = SGManager.GetNowTime();
        // Both ends of the window count as inside.
        if (now >= starttime && now <= endtime)
            return true;

        return false;
    }
}
