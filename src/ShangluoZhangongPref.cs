using UnityEngine;

public class ShangluoZhangongPref : MonoBehaviour
{
    public UILabel lvandname;
    public UILabel gongxian;
    public UILabel zhangong;
    public UILabel rank;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Record is id,name,gongxian,zhangong (the Shangluo campaign's merit ranking, sorted on
    /// zhangong); rk is the place in that ranking.
    /// </summary>
    public void UpdateShow(string info, int rk)
    {
        string[] strs = info.Split(',');
        lvandname.text = string.Empty + strs[1];
        gongxian.text = strs[2];
        zhangong.text = strs[3];
        rank.text = rk + string.Empty;
    }
}
