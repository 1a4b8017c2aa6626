/*
 * Holds a friend's id, name, level, friendship points and connection times. A friend is built from
 * a comma-separated line, from an id, name and level, or from a Message. Points and times are
 * turned into display labels.
 */
using System;

public class Friend
{
    public string friendId;
    public string friendName;
    public int friendship;
    public DateTime lastDisconnectedTime;
    public DateTime lastLoginTime;
    public int lv;
    public bool hasnewtip;
    
    public Friend(string info)
    {
        string[] strs = info.Split(',');
        friendId = strs[0];
        friendName = strs[1];
        friendship = int.Parse(strs[2]);
        lastDisconnectedTime = SGManager.GetDateTime(strs[3]);
        lastLoginTime = SGManager.GetDateTime(strs[4]);
        lv = int.Parse(strs[5]);
    }

    /// <summary>
    /// Like the Message constructor, starts at zero points with both times set to now, so
    /// GetOnlineInfo reports the friend as online.
    /// </summary>
    public Friend(string id, string name,int l)
    {
        friendId = id;
        friendName = name;
        friendship = 0;
        lastDisconnectedTime = DateTime.Now;
        lastLoginTime = DateTime.Now;
        lv = l;
    }
    public Friend(Message m)
    {
        friendId = m.fromUserId;
        friendName = m.fromUserName;
        friendship = 0;
        lastDisconnectedTime = DateTime.Now;
        lastLoginTime = DateTime.Now;
        lv = m.lv;
    }

    public string GetFriendShipInfo()
    {
        string result = string.Empty;
        // The bands are below 100, 100 to 999, 1000 to 2999, and 3000 or more.
        if (friendship < 100)
        {
            result = "普通朋友";
        }
        else if (friendship < 1000)
        {
            result = "熟悉朋友";
        }
        else if (friendship < 3000)
        {
            result = "至交好友";
        }
        else
        {
            result = "义结金兰";
        }
        return result;
    }
    public string GetOnlineInfo()
    {
        string result = string.Empty;
        // Online when the last login is not earlier than the last disconnect; otherwise the label
        // measures the time since the disconnect.
        if (lastLoginTime >= lastDisconnectedTime)
        {
            result = "在线";
        }
        else
        {
            TimeSpan span = SGManager.GetNowTime() - lastDisconnectedTime;
            // Past 24 hours the label shows whole days, but more than 30 days gives a fixed label:
            // 30 days shows "30天前", while 31 days does not.
            if(span.TotalHours >= 24)
            {
                result = span.Days + "天前";
                if(span.Days > 30)
                {
                    result = "一个月前";
                }
            }
            else if(span.Hours >= 1)
            {
                // Hours here is the 1 to 23 part of the span, because full days were handled
                // above.
                result = span.Hours + "时前";
            }
            else if(span.Minutes >= 1)
            {
                result = span.Minutes + "分前";

            }
            else
            {
                result = "1分内";
            }
        }
        return result;
    }
}
