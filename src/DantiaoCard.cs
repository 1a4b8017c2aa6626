/*
 * Holds one card record parsed from six comma-separated fields, logging the raw text to the Unity
 * console first, so it is logged even when parsing then throws.
 */
using System;

public class DantiaoCard
{
    public string name;
    public string desc;
    public int lv;
    public int tasknum;
    public int dmgnum;
    public string ur;
    public DantiaoCard(string info)
    {
        UnityEngine.Debug.Log(info);
        string[] strs = info.Split(',');
        name = strs[0];
        desc = strs[1];
        lv = int.Parse(strs[2]);
        tasknum = int.Parse(strs[3]);
        dmgnum = int.Parse(strs[4]);
        ur = strs[5];
    }
}
