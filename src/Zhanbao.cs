/*
 * Parses one colon-separated record holding two data strings, a time and an outcome, and formats
 * the time as an elapsed-time label.
 */
using System;
using UnityEngine;

public class Zhanbao {
    public string jingongid;
    public string jingongname;
    public int lv;
    //AiJsonInitData
    public string initstr;
    //AiJsonFileData
    public string actionstr;
    public DateTime time;
    //0 战败  1 战胜
    public int isvic;
    public bool iscanfuchou;

    public Zhanbao(string info) {
        string[] ss = info.Split(':');
        jingongid = ss[0];
        jingongname = ss[1];
        lv = int.Parse(ss[2]);
        initstr = ss[3];
        actionstr = ss[4];
        time = SGManager.GetDateTime(ss[5]);
        isvic = int.Parse(ss[6]);
        // The eighth field is optional; without it iscanfuchou stays false, and only "1" sets it.
        if (ss.Length >= 8) {
            iscanfuchou = ss[7] == "1";
        }
    }

    /// <summary>
    /// Uses the largest nonzero unit of the span since time; under a minute, or a future time, gets
    /// the fixed label.
    /// </summary>
    public string GetTimeInfo() {
        string rt = string.Empty;
        TimeSpan ts = SGManager.GetNowTime() - time;
        if (ts.Days > 0) {
            rt = ts.Days + "天前";
        } else if (ts.Hours > 0) {
            rt = ts.Hours + "小时前";
        } else if (ts.Minutes > 0) {
            rt = ts.Minutes + "分钟前";
        } else {
            rt = "1分钟内";
        }
        return rt;
    }
}
