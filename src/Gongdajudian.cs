/*
 * Parses an underscore-separated snapshot with ten fields. These are three colon-separated member
 * lists, the remaining seconds, a type, current and maximum boss values, a boss name, a finished
 * flag and a colon-separated list of players who cannot take part.
 */
using System;
using System.Collections.Generic;

public class Gongdajudian
{
    public string type;
    public int shengyusecond;
    public int bosshpnow;
    public int bosshpmax;
    public string bossname;
    public bool isover;
    public List<LianmengMember> mengyous = new List<LianmengMember>();
    public List<LianmengMember> xianfengs = new List<LianmengMember>();
    public List<LianmengMember> zhushuais = new List<LianmengMember>();
    public List<string> cannotuser = new List<string>();//不可参与的玩家
    public Gongdajudian(string info)
    {
        UnityEngine.Debug.Log(info);
        string[] strs = info.Split('_');
        // These locals share the names of the list fields, so the loops below add through this. to
        // reach the fields.
        string[] mengyous = strs[0].Split(':');
        string[] xianfengs = strs[1].Split(':');
        string[] zhushuais = strs[2].Split(':');
        // The empty check matters because splitting an empty string still yields one empty
        // element, which would otherwise become a member.
        if (strs[0] != string.Empty)
        {
            foreach (string ss in mengyous)
            {
                LianmengMember lm = new LianmengMember(ss);
                this.mengyous.Add(lm);
            }
        }
        if (strs[1] != string.Empty)
        {
            foreach (string ss in xianfengs)
            {
                LianmengMember lm = new LianmengMember(ss);
                this.xianfengs.Add(lm);
            }
        }
        if (strs[2] != string.Empty)
        {
            foreach (string ss in zhushuais)
            {
                LianmengMember lm = new LianmengMember(ss);
                this.zhushuais.Add(lm);
            }
        }
        // Parsed as a double and then truncated, so "12.9" gives 12.
        shengyusecond = (int)double.Parse(strs[3]);
        type = strs[4];
        bosshpnow = int.Parse(strs[5]);
        bosshpmax = int.Parse(strs[6]);
        bossname = strs[7];
        // Only "1" marks the state as finished.
        isover = (strs[8] == "1");
        string[] strsss = strs[9].Split(':');
        if (strs[9] != string.Empty)
        {
            foreach (string ss in strsss)
            {
                this.cannotuser.Add(ss);
            }
        }
    }
}
