/*
 * Holds one entry parsed from three underscore-separated fields: an integer index, a type and a
 * content string.
 */
using System;

public class HanshiBaozang
{
    public int index;
    public string type;//forever daily dantiao
    public string neirong;
    
    public HanshiBaozang(string info)
    {
        string[] strs = info.Split('_');
        index = int.Parse(strs[0]);
        type = strs[1];
       neirong = strs[2];
    }
}
