/*
 * Holds one battle record parsed from five comma-separated fields; the victory flag is true only
 * when the fourth field is exactly "1".
 */
using System;

public class BaguaZhandoujilu
{
    public int lv;
    public string name;
    public string nandu;
    public bool isvic;
    public string zhenrong;
    public BaguaZhandoujilu(string info)
    {
        string[] strs = info.Split(',');
        lv = int.Parse(strs[0]);
        name = strs[1];
        nandu = strs[2];
        isvic = (strs[3] == "1" ? true : false);
        zhenrong = strs[4];
    }
}
