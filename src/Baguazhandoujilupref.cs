/*
 * Shows one bagua array battle record as a row: "Lv.level name", the difficulty, the lineup, and
 * 胜利 or 失败 from isvic. jilu keeps the shown record.
 */
using UnityEngine;

public class Baguazhandoujilupref : MonoBehaviour
{
    public BaguaZhandoujilu jilu;
    public UILabel lvandname;
    public UILabel nandu;
    public UILabel zhenrong;
    public UILabel result;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateShow(BaguaZhandoujilu bgjl)
    {
        jilu = bgjl;
        lvandname.text = "Lv." + bgjl.lv + " " + bgjl.name;
        nandu.text = bgjl.nandu;
        zhenrong.text = bgjl.zhenrong;
        result.text = bgjl.isvic ? "胜利" : "失败";
    }
}
