/*
 * Fills one battle-record row from a comma-separated string: fields 0 and 1 form the level and
 * name, and field 2 is the damage. The marker object is shown only when field 3 is exactly "1".
 */
using UnityEngine;

public class YuanzhengZhandoujiluPref : MonoBehaviour
{
    public UILabel lvandname;
    public UILabel dmg;
    public GameObject zhansha;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateShow(string info)
    {
        Debug.Log(info);
        string[] strs = info.Split(',');
        lvandname.text = "Lv." + strs[0] + " " + strs[1];
        dmg.text = strs[2];
        if (strs[3] == "1")
        {
            zhansha.SetActive(true);
        }
        else
        {
            zhansha.SetActive(false);
        }
    }
}
