using UnityEngine;

public class BaguagongxianPref : MonoBehaviour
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

    /// <summary>
    /// Record is id,name,gongxian,jinri (the bagua array's contribution ranking, sorted on
    /// gongxian); rk is the place in that ranking.
    /// </summary>
    public void UpdateShow(string info, int rk)
    {
        string[] strs = info.Split(',');
        lvandname.text = string.Empty + strs[1];
        gongxian.text = strs[2];
        rank.text = rk + string.Empty;
        jinri.text = strs[3];
    }
}
