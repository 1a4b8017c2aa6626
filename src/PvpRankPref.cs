/*
 * Fills one PVP ranking row from a Paihang record, and colors the duanwei label by tier.
 */
using UnityEngine;

public class PvpRankPref : MonoBehaviour {
    public Paihang ph;
    public UILabel pname;
    public UILabel point;
    public UILabel rank;
    public UILabel duanweil;

    void Start()
    {

    }

    void Update()
    {

    }

    public void UpdateShow(Paihang paihang)
    {
        ph = paihang;
        pname.text = ph.name + " Lv." + ph.lv;
        point.text = ph.power + string.Empty;
        rank.text = ph.rank + string.Empty;
        duanweil.text = ph.duanwei;
        string jb = ph.duanwei;
        // The top tier gets the SSR color, the three 黄金 values get SR, and the three 白银 values get
        // R. Any other value, including null, gets N.
        if(jb == "王者"){
            SGManager.ChangeColor(duanweil, "SSR", false);
        } else if (jb == "黄金1" || jb == "黄金2" || jb == "黄金3"){
            SGManager.ChangeColor(duanweil, "SR", false);
        } else if (jb == "白银1" || jb == "白银2" || jb == "白银3"){
            SGManager.ChangeColor(duanweil, "R", false);
        } else {
            SGManager.ChangeColor(duanweil, "N", false);
        }
    }
}
