/*
 * Builds an enemy lineup of ZhandouWujiang entries with two dialogue lines, either from an
 * underscore-separated string or from an array whose entries may refer back to earlier slots. It
 * can also write the lineup back to text. The array path gives every enemy team code 10 and
 * positions counting up from 6.
 */
using System;
using System.Collections.Generic;

public class Dijun
{
    public int id;
    public List<ZhandouWujiang> enemys;
    public string dia;
    public string dia2;
    public Dijun(string info)
    {
        UnityEngine.Debug.Log(info);
        string[] strs = info.Split('_');
        id = int.Parse(strs[0]);
        dia = strs[1];
        dia2 = strs[2];
        enemys = new List<ZhandouWujiang>();
        // Every field after the third becomes one enemy, so "5_a_b_x_y" gives id 5 and two
        // enemies.
        for (int i = 3; i < strs.Length; ++i)
        {
            enemys.Add(new ZhandouWujiang(strs[i]));
        }
    }

    public Dijun(string[] ds)
    {//1:第一个队长对白+第二个队长对白,2-5：队伍1,6-9：队伍2
        dia = ds[1].Split('+')[0];
        dia2 = ds[1].Split('+')[1];
        enemys = new List<ZhandouWujiang>();
        // Entries "1" to "4" copy the text at ds[2] to ds[5], so one slot can appear more than
        // once; other entries with fewer than three comma fields are skipped.
        for (int i = 2; i < ds.Length; ++i)
        {
            if (ds[i] == "1")
            {
                enemys.Add(new ZhandouWujiang(ds[2], string.Empty));
            }
            else if (ds[i] == "2")
            {
                enemys.Add(new ZhandouWujiang(ds[3], string.Empty));
            }
            else if (ds[i] == "3")
            {
                enemys.Add(new ZhandouWujiang(ds[4], string.Empty));
            }
            else if (ds[i] == "4")
            {
                enemys.Add(new ZhandouWujiang(ds[5], string.Empty));
            }
            else if (ds[i].Split(',').Length >= 3)
                enemys.Add(new ZhandouWujiang(ds[i], string.Empty));
        }
        for (int i = 0; i < enemys.Count; ++i)
        {
            enemys[i].teamcode = 10;
            enemys[i].poscode = i + 6;
        }
    }

    public string ToStr()
    {
        string result = string.Empty;
        foreach (ZhandouWujiang zd in enemys)
        {
            result += "_" + zd.ZdwjToString();
        }
        return result;
    }

    public string GetName()
    {
        return enemys[0].name;
    }

}
