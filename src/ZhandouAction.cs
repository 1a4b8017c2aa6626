/*
 * Converts battle actions and skills to and from delimited strings. ZhandouAction holds one action
 * whose fields are joined by '#'; ToStr writes seven fields in the same order the string
 * constructor reads them. Its other two constructors build an action from the live battle in
 * Zhandou._instance, snapshotting each wujiang's poscode with its atbar and, when status is "1",
 * its buffs. ZhandouSkill parses a '+'-separated skill and its '.'-separated ZhandouAttack list.
 */
using System.Collections.Generic;
using UnityEngine;
//            行动解释器

public class ZhandouAction
{
    public string skname;
    public string type;
    public int aposcode;
    public string status;
    public int isweijiao = 0;
    /// <summary>
    /// Defaults to empty so ToStr never joins a null when a constructor leaves this unset.
    /// </summary>
    public string bposanddmgandres = string.Empty;
    public string at = string.Empty;

   
    public ZhandouAction(string info)
    {
        string[] afterDevide = info.Split('#');
        // Only a length above one is checked, but indices 0 to 5 are read, so the input needs at
        // least six parts; e.g. "fire#atk#3#x#y#1#2" gives aposcode 3 and isweijiao 2.
        if (afterDevide.Length > 1)
        {
            skname = afterDevide[0];
            type = afterDevide[1];
            aposcode = int.Parse(afterDevide[2]);
            bposanddmgandres = afterDevide[3];
            at = afterDevide[4];
            status = afterDevide[5];
            // A seventh part is optional; when it is absent or empty, isweijiao stays 0.
            if (afterDevide.Length > 6)
            {
                if (afterDevide[6] != string.Empty)
                {
                    isweijiao = int.Parse(afterDevide[6]);
                }
                else
                {
                    isweijiao = 0;
                }
            }
        }
        else
        {
            Debug.Log("zaaction null!!!!!!!!!!!!!!!!");
        }
    }

    public ZhandouAction(string tp, string stats, string skn, int aposc, string bag, string a = "")
    {
        skname = skn;
        status = stats;
        type = tp;
        aposcode = aposc;
       
        bposanddmgandres = bag;
       
        // A non-empty a is not stored: at becomes every wujiang's "poscode+atbar", joined by '|'.
        // An empty a leaves at empty.
        if (a != string.Empty)
        {
            foreach (ZhandouWujiang _w in Zhandou._instance.wujiangs)
            {
                if (at == string.Empty) at = _w.poscode + "+" + _w.atbar;
                else at += "|" + _w.poscode + "+" + _w.atbar;
            }
        }
        else
        {
            at = a;
        }
        // Status "1" is replaced by a snapshot: "GetCp()_cp" from the acting wujiang, then
        // "_poscode|buffs" for each wujiang in order.
        if (stats == "1")
        {
            // GetWJByPoscode is called with aposc, so aposc must name a wujiang present in the
            // battle.
            ZhandouWujiang w = Zhandou._instance.GetWJByPoscode(aposc);
            int tnum = w.GetCp();
            status = tnum + "_" + w.cp;
            foreach (ZhandouWujiang _w in Zhandou._instance.wujiangs)
            {
                status += "_" + _w.poscode + "|" + _w.BuffsToString();
            }
        }
    }

    public ZhandouAction(string t, string stas, string a, int apos )
    {
      
        status = stas;
        type = t;
        if (a != string.Empty)
        {
            foreach (ZhandouWujiang _w in Zhandou._instance.wujiangs)
            {
                if (at == string.Empty) at = _w.poscode + "+" + _w.atbar;
                else at += "|" + _w.poscode + "+" + _w.atbar;
            }
        }
        else
        {
            at = a;
        }
        if (stas == "1")
        {
            ZhandouWujiang w = Zhandou._instance.GetWJByPoscode(apos);
            int tnum = w.GetCp();
            status = tnum + "_" + w.cp;
            foreach (ZhandouWujiang _w in Zhandou._instance.wujiangs)
            {
                status += "_" + _w.poscode + "|" + _w.BuffsToString();
            }
        }
      
        // Set after the status snapshot, which uses apos directly.
        aposcode = apos;
        // End actions get fixed extra data: "500|100" in tansuo battles, and at becomes
        // "mapovervic" when a is "2".
        if (t == "end")
        {
            if (Zhandou._instance.zhandoutypeinfo=="tansuo")
            {
                bposanddmgandres = 500 + "|" + 100;
            }
            if (a=="2")
            {
                at = "mapovervic";
            }
        }
      
    }
    
    public string ToStr()
    {
        string tosend = string.Empty;
        // Field order must match the string constructor's read order, so that the result can be
        // parsed back into an equal action.
        tosend = skname + "#" + type + "#" + aposcode + "#" + bposanddmgandres + "#" + at + "#" + status + "#" + isweijiao;
      
        return tosend;
    }
}

public class ZhandouSkill
{
    public string skillname;
    public string type;
    public string smalltype;
    public int needcp;
    public int dmg;
    public string desc;
    public int needcd;
    public int nowcd;
    public List<ZhandouAttack> attacks = new List<ZhandouAttack>();

    public ZhandouSkill(string info)
    {
        

        Debug.Log(info);
        if (info != string.Empty)
        {
            // Fields 0 to 4 are required; field 5 sets nowcd and field 6 holds attacks separated
            // by '.'.
            string[] s = info.Split('+');
            skillname = s[0];
            type = s[1];
            smalltype = s[2];
            desc = s[3];
            needcd = (int.Parse(s[4]));
            if (s.Length > 5)
            {
                nowcd = (int.Parse(s[5]));
            }
            if (s.Length > 6)
            {
                string[] att = s[6].Split('.');


                for (int i = 0; i < att.Length; i++)
                {

                    attacks.Add(new ZhandouAttack(att[i]));

                }
            }

        }
        else
        {
            // Empty input leaves every field at its default, with an empty skillname and attacks
            // list.
            skillname = string.Empty;
        }
    }


    public ZhandouSkill(string info,bool isusenowcd)
    {
        

        Debug.Log(info);
        if (info != string.Empty)
        {
            string[] s = info.Split('+');
            skillname = s[0];
            type = s[1];
            smalltype = s[2];
            desc = s[3];
            needcd = (int.Parse(s[4]));
            // When isusenowcd is false, nowcd stays 0 even if the string carries a value.
            if (isusenowcd)
            {
                if (s.Length > 5)
                {
                    nowcd = (int.Parse(s[5]));
                }
            }
           
            if (s.Length > 6)
            {
                string[] att = s[6].Split('.');


                for (int i = 0; i < att.Length; i++)
                {

                    attacks.Add(new ZhandouAttack(att[i]));
               
                }
            }

        }
        else
        {
            skillname = string.Empty;
        }
    }




    public string SkillToString()
    {
        string ts = string.Empty;
        // Attacks are not written, so parsing this output back gives a skill with an empty attacks
        // list.
        ts = skillname + "+" + type + "+" + smalltype + "+" + desc + "+" + needcd+"+"+nowcd;
        return ts;
    }

    




}
