/*
 * Fills one ranking row from a comma-separated record. It shows fields 1, 2 and 3 plus the rank
 * number passed in separately; field 0 is not displayed.
 */
using UnityEngine;

public class YuanzhengGongxianPref : MonoBehaviour
{
    public UILabel lvandname;
    public UILabel gongxian;
    public UILabel rank;
    public UILabel jinri;
   // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateShow(string info,int rk)
    {
        string[] strs = info.Split(',');
        lvandname.text =string.Empty + strs[1];
        gongxian.text = strs[2];
        rank.text = rk + string.Empty;
        jinri.text = strs[3];
    }
}
