/*
 * Fills one row of a ranking list from a Paihang record and lets the player open that entry's
 * player frame by clicking it. Each UpdateShow variant first stores the record in ph, then writes
 * the rank, name line, caption and value labels in its own format. The static helpers turn an
 * integer progress value into text, and three of the variants use them. OnClick reads the stored
 * ph, so one of the fill calls must run before the row is clicked.
 */
using UnityEngine;

public class Paihangbangpref : MonoBehaviour {
    public UILabel rank;
    public UILabel pname;
    public UILabel tip1;
    public UILabel tip2;

    public Paihang ph;

    void Start () {
		
	}
	
	void Update () {
		
	}

    /// <summary>
    /// The first three fill variants differ only in how the name line is built and in the caption.
    /// Each shows power as plain text, and concatenating with string.Empty does the conversion.
    /// </summary>
    public void UpdateShow(Paihang paihang){
        ph = paihang;
        pname.text = ph.name + " Lv." + ph.lv;
        rank.text = ph.rank.ToString();
        tip1.text = "战力";
        tip2.text = ph.power + string.Empty;
    }

    public void UpdateShow2(Paihang paihang)
    {
        ph = paihang;
        pname.text = ph.name + " 的 " + ph.duanwei;
        rank.text = ph.rank.ToString();
        tip1.text = "战力";
        tip2.text = ph.power + string.Empty;
    }

    public void UpdateShow3(Paihang paihang)
    {
        ph = paihang;
        pname.text = ph.name + " Lv." + ph.lv;
        rank.text = ph.rank.ToString();
        tip1.text = "评价";
        tip2.text = ph.power + string.Empty;
    }

    public void UpdateShowShangu(Paihang paihang)
    {
        ph = paihang;
        pname.text = ph.name + " Lv." + ph.lv;
        rank.text = ph.rank.ToString();
        tip1.text = "进度";
        tip2.text = ph.power + string.Empty;
    }

    public void UpdateShowXieli(Paihang paihang)
    {
        ph = paihang;
        pname.text = ph.name + " Lv." + ph.lv;
        rank.text = ph.rank.ToString();
        tip1.text = "进度";
        // Unlike the other player rows, the value label gets a banded stage string from
        // GetPaihangXieli instead of the raw number.
        tip2.text = GetPaihangXieli(paihang.power);
    }

    public void UpdateShowLianmengPower(Paihang paihang)
    {
        ph = paihang;
        pname.text = ph.name;
        // Only lv 1, 2 and 3 lead to a ChangeColor call. Any other lv leaves the label with
        // whatever color an earlier fill gave it; the other two alliance variants do the same.
        if(ph.lv == 1){
            SGManager.ChangeColor(pname, "N", false);
        } else if (ph.lv == 2){
            SGManager.ChangeColor(pname, "R", false);
        } else if (ph.lv == 3){
            SGManager.ChangeColor(pname, "SR", false);
        }
        rank.text = ph.rank.ToString();
        tip1.text = "战力";
        tip2.text = ph.power + string.Empty;
    }

    public void UpdateShowLianmengbagua(Paihang paihang)
    {
        ph = paihang;
        pname.text = ph.name;
        if (ph.lv == 1)
        {
            SGManager.ChangeColor(pname, "N", false);
        }
        else if (ph.lv == 2)
        {
            SGManager.ChangeColor(pname, "R", false);
        }
        else if (ph.lv == 3)
        {
            SGManager.ChangeColor(pname, "SR", false);
        }
        rank.text = ph.rank.ToString();
        tip1.text = "进度";
        tip2.text = GetPaihangLianmengbagua(ph.power);
    }

    public void UpdateShowLianmengYuanzheng(Paihang paihang)
    {
        ph = paihang;
        pname.text = ph.name;
        if (ph.lv == 1)
        {
            SGManager.ChangeColor(pname, "N", false);
        }
        else if (ph.lv == 2)
        {
            SGManager.ChangeColor(pname, "R", false);
        }
        else if (ph.lv == 3)
        {
            SGManager.ChangeColor(pname, "SR", false);
        }
        rank.text = ph.rank.ToString();
        tip1.text = "进度";
        tip2.text = GetPaihangLianmengyuanzheng(ph.power);
    }

    /// <summary>
    /// Maps 0 to 8 onto a ladder of grade letters, for example 6 gives "SS". Any value outside 0 to
    /// 8 returns an empty string.
    /// </summary>
    public static string GetPaihangLianmengbagua(int p){
        string info = string.Empty;
        if (p == 0)
        {
            info = "E";
        } else if (p == 1)
        {
            info = "D";
        } else if (p == 2)
        {
            info = "C";
        } else if (p == 3)
        {
            info = "B";
        } else if (p == 4)
        {
            info = "A";
        } else if (p == 5)
        {
            info = "S";
        } else if (p == 6)
        {
            info = "SS";
        } else if (p == 7)
        {
            info = "SSS";
        } else if (p == 8)
        {
            info = "SSSS";
        }
        return info;
    }

    /// <summary>
    /// Values below 1000 are appended as they are. Any other value has 2000 subtracted first, so p
    /// = 2003 gives the second prefix followed by "-3".
    /// </summary>
    public static string GetPaihangLianmengyuanzheng(int p)
    {
        string info = string.Empty;
        string jieci = string.Empty;
        if(p < 1000){
            info = "简单";
            jieci = "-" + p;
        } else {
            info = "普通";
            jieci = "-"+(p - 2000);
        }
        return info + string.Empty + jieci;
    }

    /// <summary>
    /// Splits p into bands of ten, and the suffix is the position inside the band. For example 15
    /// gives the second prefix and "-5", and 27 gives the third and "-7". Zero and negative values
    /// stay in the first band.
    /// </summary>
    public static string GetPaihangXieli(int p){
        string info = string.Empty;
        string jieci = string.Empty;
        if(p <= 10){
            info = "初级";
            jieci = "-" + p;
        } else if(p <= 20){
            info = "中级";
            jieci = "-" + (p - 10);
        } else {
            info = "高级";
            jieci = "-" + (p - 20);
        }
        return info + string.Empty + jieci;
    }

    /// <summary>
    /// Uses five bands with upper bounds 7, 12, 20 and 25, with no bound on the last. For example
    /// 14 gives the third prefix and "-2", and 30 gives the last and "-5".
    /// </summary>
    public static string GetPaihang3(int p)
    {
        string info = string.Empty;
        string t = string.Empty;
        if(p <= 7){
            info = "黄巾";
            t = "-" + p;
        } else if(p <= 12){
            info = "董卓";
            t = "-" + (p - 7);
        } else if(p <= 20){
            info = "群雄";
            t = "-" + (p - 12);
        } else if(p <= 25){
            info = "荆州";
            t = "-" + (p - 20);
        } else {
            info = "荆南";
            t = "-" + (p - 25);
        }
        return info + string.Empty + t;
    }

    /// <summary>
    /// Ignores the click while mingpianInter is active in the hierarchy. Otherwise it builds a
    /// Friend from the stored record's id, name and lv.
    /// </summary>
    public void OnClick()
    {
        if (FriendsManager._instance.mingpianInter.activeInHierarchy)
        {
            return;
        }
        FriendsManager._instance.OpenPlayerFrame(new Friend(ph.id, ph.name, ph.lv));
    }
}
