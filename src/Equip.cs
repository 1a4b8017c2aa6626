/*
 * Parses an equipment record and answers two queries: whether a given class may wear it, and
 * whether one of its effect entries is active.
 */
using System;
using System.Collections.Generic;

public class Equip
{
    public string id;
    public string equipid;
    public string name;
    public string type;
    public int lv;
    public string ur;
    public List<string> texiao;
    public string equipwjname;
    public string protype;
    public string zhuanshutexiao;//武将的专属特效，只有有这个武将的装备才有
    public Equip(string info)
    {
        // The text before the first '_' holds nine comma fields in declaration order; the text
        // after it is the comma list of effect entries.
        string[] strs1 = info.Split('_');
        string[] strs2 = strs1[0].Split(',');
        string[] strs3 = strs1[1].Split(',');
 
        id = strs2[0];
        equipid = strs2[1];
        name = strs2[2];
        type = strs2[3];
        lv = int.Parse(strs2[4]);
        ur = strs2[5];
        equipwjname = strs2[6];
        protype = strs2[7];
        zhuanshutexiao = strs2[8];
        texiao = new List<string>();
        foreach (string s in strs3)
        {
            texiao.Add(s);
        }
    }

    public bool isCanEquip(string pro)
    {
        // Two combined class strings expand to their members; any other value must equal pro
        // exactly.
        if (protype == "剑枪骑")
        {
            if (pro == "剑" || pro == "枪" || pro == "骑")
            {
                return true;
            }
            return false;
        }
        else if (protype == "剑枪骑弓")
        {
            if (pro == "剑" || pro == "枪" || pro == "骑" || pro == "弓")
            {
                return true;
            }
            return false;
        }
        else if (pro == protype)
        {
            return true;
        }
        return false;
    }

    public bool HasTexiao(string s)
    {
        foreach (string ss in texiao)
        {
            // An entry matches when the part before 'x' equals s and the part after is not "0", so
            // "kx2" counts for "k" but "kx0" does not.
            string[] strs = ss.Split('x');
            if (strs[0] == s && strs[1] != "0")
            {
                return true;
            }
        }
        return false;
    }
}
