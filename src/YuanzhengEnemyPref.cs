/*
 * Fills one enemy row from a comma-separated record. Field 0 is the name and field 3 the level.
 * Fields 1 and 2 are current and maximum hp; for example, 30 and 120 fill the bar to 0.25.
 */
using UnityEngine;

public class YuanzhengEnemyPref : MonoBehaviour
{
    public string info;
    public UILabel wjname;
    public UILabel yzlevel;
    public UILabel hp;
    public UISlider hpbar;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateShow(string _info)
    {
        info = _info;
        string[] strs = info.Split(',');
        wjname.text = strs[0];
        yzlevel.text = "远征等级 " + strs[3];
        hp.text = strs[1] + "/" + strs[2];
        hpbar.value = float.Parse(strs[1]) / float.Parse(strs[2]);
    }
}
