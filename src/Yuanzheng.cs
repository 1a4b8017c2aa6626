/*
 * Parses one state string into counters and three item lists. '|' separates top-level fields, ','
 * separates items within a list field, and '_' separates one item's own fields. YuanzhengEquip
 * holds one item whose desc packs one text per level; YuanzhengNode holds one map node with its
 * enemy list and can be refreshed from a newer node.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Yuanzheng {
    public int shoplv;
    public int shopexp;
    public int gold;
    public int junliang;
    public int qianglv;
    public int qilv;
    public int jianlv;
    public int celv;
    public int gonglv;
    public int equipingmaxnum;
    public int cangkumaxnum;
    public int shoplvneedexp;
    public bool islock;
    public int refreshneedgold;
    public int zhengbingbili;
    public int junliangmax;
    public List<YuanzhengEquip> shopequips;
    public List<YuanzhengEquip> equipings;
    public List<YuanzhengEquip> cangkuequips;
    /// <summary>
    /// Needs at least 19 '|' fields, and fields 0–15 must be numeric or int.Parse throws. The lists
    /// are created first so they exist even when their fields are empty.
    /// </summary>
    public Yuanzheng(string info) {
        Debug.Log(info);
        shopequips = new List<YuanzhengEquip>();
        equipings = new List<YuanzhengEquip>();
        cangkuequips = new List<YuanzhengEquip>();
        string[] ss = info.Split('|');
       shoplv= int.Parse(ss[0]);
       shopexp= int.Parse(ss[1]);
       gold= int.Parse(ss[2]);
       junliang= int.Parse(ss[3]);
       qianglv= int.Parse(ss[4]);
       qilv= int.Parse(ss[5]);
       jianlv= int.Parse(ss[6]);
       celv= int.Parse(ss[7]);
       gonglv= int.Parse(ss[8]);
       equipingmaxnum= int.Parse(ss[9]);
       cangkumaxnum= int.Parse(ss[10]);
       shoplvneedexp= int.Parse(ss[11]);
       // Only the value 1 gives true; any other number gives false.
       islock= int.Parse(ss[12])==1? true: false ;
       refreshneedgold= int.Parse(ss[13]);
       zhengbingbili = int.Parse(ss[14]);
        junliangmax = int.Parse(ss[15]);
        // An empty field skips parsing, since splitting "" would still yield one empty item.
        if (ss[16]!=string.Empty) {
            string[] shopequip = ss[16].Split(',');
            foreach (string sq in shopequip) {
                YuanzhengEquip ye = new YuanzhengEquip(sq);
                shopequips.Add(ye);
            }
        }
        if (ss[17] != string.Empty) {
            string[] shopequip = ss[17].Split(',');
            foreach (string sq in shopequip) {
                YuanzhengEquip ye = new YuanzhengEquip(sq);
                equipings.Add(ye);
            }
        }
        
        if (ss[18] != string.Empty) {
            string[] shopequip = ss[18].Split(',');
            foreach (string sq in shopequip) {
                YuanzhengEquip ye = new YuanzhengEquip(sq);
                cangkuequips.Add(ye);
            }
        }
    }
}

public class YuanzhengEquip {
    public string equipid;
    public string equipname;
    public string desc;
    public int lv;
    public string ur;
    public string type;
    public int needgold;
    public int dmg;

    public YuanzhengEquip(string info) {
        Debug.Log(info);
        string[] ss = info.Split('_');
        equipid = ss[0];
        equipname = ss[1];
        desc = ss[2];
        lv = int.Parse(ss[3]);
        ur = ss[4];
        type = ss[5];
        needgold= int.Parse(ss[6]);
        dmg = int.Parse(ss[7]);
    }

    /// <summary>
    /// level is 1-based: level 1 returns the first '='-separated text, and 0 or a level past the
    /// count throws.
    /// </summary>
    public string GetDescByLv(int level) {
        string[] ss = desc.Split('=');
        return ss[level-1];
    }
}

public class YuanzhengNode {
    public int index;
    public string pian;
    public string zhang;
    public string status;
    public int ispiandiboss;
    public List<string> enemys;
    public YuanzhengNode(string info) {
        enemys = new List<string>();
        string[] ss = info.Split('_');
        index = int.Parse(ss[0]);
        pian = ss[1];
        zhang = ss[2];
        status = ss[3];
        ispiandiboss = int.Parse(ss[4]);
        // Splitting always yields at least one entry, so an empty field adds one empty string.
        string[] enmeyss = ss[5].Split('=');
        foreach (string es in enmeyss) {
            enemys.Add(es);
        }
    }

    /// <summary>
    /// Copies status and the enemy list reference, so both nodes then share one list; index, pian,
    /// zhang and ispiandiboss are unchanged.
    /// </summary>
    public void UpdateShow(YuanzhengNode yn) {
        status = yn.status;
        enemys = yn.enemys;
    }
    
}
