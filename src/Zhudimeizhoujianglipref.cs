/*
 * Fills one weekly reward row from an underscore-separated "tier_points_rank_reward" string. The
 * tier is colored by its first character, and the rank requirement is hidden when it is "0".
 */
using UnityEngine;
using System;

public class Zhudimeizhoujianglipref : MonoBehaviour {
    public UILabel duanwei;
    public UILabel needpoint;
    public UILabel needpaiming;
    public GameObject npaiming;
    public UILabel jiangli;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void UpdateShow(string info)
    {
        // The string needs four fields and a non-empty first field, or the indexing throws.
        string[] ss = info.Split(new char[] { '_' });
        duanwei.text = ss[0];
        // Unlike ZhudiPaihangPref, a legend tier is matched here by its first character alone.
        if (ss[0][0].ToString() == "传" || ss[0][0].ToString() == "英")
        {
            SGManager.ChangeColor(duanwei, "SP", false);
        }
        else if (ss[0][0].ToString() == "黄")
        {
            SGManager.ChangeColor(duanwei, "SSR", false);
        }
        else if (ss[0][0].ToString() == "白")
        {
            SGManager.ChangeColor(duanwei, "SILVER", false);
        }
        else if (ss[0][0].ToString() == "青")
        {
            SGManager.ChangeColor(duanwei, "T", false);
        }
        needpoint.text = ss[1];
        // "0" means no rank requirement, so the rank row is hidden instead of showing 0.
        if (ss[2] == "0")
        {
            npaiming.SetActive(false);
        }
        else
        { 
            npaiming.SetActive(true);
            needpaiming.text = ss[2];
        }
        jiangli.text = ss[3];
    }
}
