/*
 * Fills one ranking row with the player's name and level, power, rank and tier. The tier label is
 * colored by its whole text or its first character.
 */
using UnityEngine;

public class ZhudiPaihangPref : MonoBehaviour {
    public Paihang ph;
    public UILabel pname;
    public UILabel point;
    public UILabel rank;
    public UILabel duanwei;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

    public void UpdateShow(Paihang paihang)
    {
        ph = paihang;
        pname.text = ph.name + " Lv."+ph.lv;
        point.text = ph.power + string.Empty;
        rank.text = ph.rank + string.Empty;
        duanwei.text = ph.duanwei;
        // duanwei must not be empty, or indexing [0] throws. "传奇" is matched as a whole string,
        // while the other tiers match only on their first character. A tier with any other first
        // character keeps its current color.
        if (duanwei.text == "传奇" || duanwei.text[0].ToString() == "英")
        {
            SGManager.ChangeColor(duanwei, "SP", false);
        }
        else if (duanwei.text[0].ToString() == "黄")
        {
            SGManager.ChangeColor(duanwei, "SSR", false);
        }
        else if (duanwei.text[0].ToString() == "白")
        {
            SGManager.ChangeColor(duanwei, "SILVER", false);
        }
        else if (duanwei.text[0].ToString() == "青")
        {
            SGManager.ChangeColor(duanwei, "T", false);
        }
    }
}
