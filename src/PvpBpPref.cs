/*
 * Shows one Wujiang slot of a PVP pick-and-ban board. The slot blinks while it is the active empty
 * slot, and clicks cancel a pick or ban an opposing pick. IsHuodong and IsSelf read shared state
 * from SGManager's currentPvpteam and PvpTeamManager's team code and two slot lists. ChooseHelp
 * and ChooseBan first clear the markers across a whole list so that one slot per list holds the
 * mark.
 */
using System.Collections.Generic;
using UnityEngine;

public class PvpBpPref : MonoBehaviour {

    public UILabel wjname;
    public UILabel wjpro;
    public string wjid;
    public GameObject ban;
    public GameObject help;
    public GameObject choose;
    public UISprite wjicon;
    public UISprite beijingcolor;
    public UISprite bd;
    public UISprite shanshuo;
    public int index = -1;
    public bool ishuodong;
    public bool isup;

    void Start()
    {

    }

    void Update()
    {
        // While ishuodong is set, shanshuo stays visible only while the slot has no id. Its alpha
        // sweeps between 0 and 1 at one unit per second, and isup flips at each end.
        if (ishuodong)
        {
            if(wjid == string.Empty){
                if(!shanshuo.gameObject.activeInHierarchy){
                    shanshuo.gameObject.SetActive(true);
                }
            } else {
                shanshuo.gameObject.SetActive(false);
            }
            if (isup)
            {
                if (shanshuo.alpha < 0.95f)
                {
                    shanshuo.alpha += Time.deltaTime;
                }
                else
                {
                    isup = false;
                    shanshuo.alpha = 1;
                }
            }
            else
            {
                if (shanshuo.alpha > 0.05f)
                {
                    shanshuo.alpha -= Time.deltaTime;
                }
                else
                {
                    isup = true;
                    shanshuo.alpha = 0;
                }
            }
        }
        else
        {
            if (shanshuo.gameObject.activeInHierarchy)
            {
                shanshuo.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Maps the draft step in currentindex to the slot indices that are open at that step: 0 opens
    /// 1, 1 opens 6 and 7, 2 opens 2 and 3, 3 opens 8 and 9, 4 opens 4 and 5, and 5 opens 10. It
    /// returns false when there is no current team, at any other step, or while index is still -1.
    /// </summary>
    public bool IsHuodong()
    {
        if(SGManager._instance.currentPvpteam != null){
            bool ret = false;
            Pvpteam pt = SGManager._instance.currentPvpteam;
            if (pt.currentindex == 0)
            {
                if (index == 1)
                {
                    ret = true;
                }
            }
            else if (pt.currentindex == 1)
            {
                if (index == 6 || index == 7)
                {
                    ret = true;
                }
            }
            else if (pt.currentindex == 2)
            {
                if (index == 2 || index == 3)
                {
                    ret = true;
                }
            }
            else if (pt.currentindex == 3)
            {
                if (index == 8 || index == 9)
                {
                    ret = true;
                }
            }
            else if (pt.currentindex == 4)
            {
                if (index == 4 || index == 5)
                {
                    ret = true;
                }
            }
            else if (pt.currentindex == 5)
            {
                if (index == 10)
                {
                    ret = true;
                }
            }
            return ret;
        }
        return false;
    }

    public void UpdateShow(string n, string p, string id, int ind = -1)
    {
        // Passing -1 keeps the slot's existing index.
        if (ind != -1)
        {
            index = ind;
        }
        wjname.text = n;
        wjpro.text = p;
        wjid = id;
        // A temporary Wujiang holding only name and pro is enough to look up the icon.
        Wujiang wj = new Wujiang();
        wj.name = n;
        wj.pro = p;
        wjicon.spriteName = wj.GetWJIcon();
        // Any pro outside the listed values leaves the background color from the previous call.
        if (wj.pro == "剑")
        {
            beijingcolor.color = Color.red;
        }
        else if (wj.pro == "枪")
        {
            beijingcolor.color = Color.yellow;
        }
        else if (wj.pro == "骑")
        {
            beijingcolor.color = new Color(0.01f, 0, 1f);
        }
        else if (wj.pro == "弓")
        {
            beijingcolor.color = Color.gray;
        }
        else if (wj.pro == "策")
        {
            beijingcolor.color = Color.magenta;
        }
        else if (wj.pro == string.Empty)
        {
            beijingcolor.color = Color.white;
        }
        // An empty id marks an unfilled slot, which gets a dark border and a hidden background.
        if (wjid == string.Empty)
        {
            bd.color = new Color(0.3f, 0.15f, 0f);
            beijingcolor.gameObject.SetActive(false);
        }
        else
        {
            bd.color = new Color(1f, 1f, 1f);
            beijingcolor.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// These four methods keep at most one of the ban, help and choose markers visible on this
    /// slot.
    /// </summary>
    public void NobanNoHelp()
    {
        ban.SetActive(false);
        help.SetActive(false);
        choose.SetActive(false);
    }

    public void Ban()
    {
        ban.SetActive(true);
        help.SetActive(false);
        choose.SetActive(false);
    }

    public void Help()
    {
        help.SetActive(true);
        ban.SetActive(false);
        choose.SetActive(false);
    }

    public void Choose()
    {
        help.SetActive(false);
        ban.SetActive(false);
        choose.SetActive(true);
    }

    public void ChooseHelp()
    {
        Pvpteam pt = SGManager._instance.currentPvpteam;
        int index = PvpTeamManager._instance.GetTeamCode();
        // Uses the player's own list, which is bplist2 for team code 2 and bplist1 otherwise. It
        // clears every marker in it before marking this slot.
        List<PvpBpPref> BPList = PvpTeamManager._instance.bplist1;
        if(index == 2){
            BPList = PvpTeamManager._instance.bplist2;
        }
        foreach (PvpBpPref bpp in BPList)
        {
            bpp.NobanNoHelp();
        }
        Help();
    }

    public void ChooseBan()
    {
        Pvpteam pt = SGManager._instance.currentPvpteam;
        int index = PvpTeamManager._instance.GetTeamCode();
        // Uses the opposing list, the mirror of ChooseHelp. A slot banned from OnClick lies in
        // that list, so it is cleared and then marked.
        List<PvpBpPref> BPList = PvpTeamManager._instance.bplist2;
        if (index == 2)
        {
            BPList = PvpTeamManager._instance.bplist1;
        }
        foreach (PvpBpPref bpp in BPList)
        {
            bpp.NobanNoHelp();
        }
        Ban();
    }

    /// <summary>
    /// Any slot not in bplist1 counts as team 2. The result is true when that team matches the
    /// player's team code.
    /// </summary>
    public bool IsSelf()
    {
        int thisteam = 1;
        if(PvpTeamManager._instance.bplist1.Contains(this)){
            thisteam = 1;
        } else {
            thisteam = 2;
        }
        int index = PvpTeamManager._instance.GetTeamCode();
        if(thisteam == index){
            return true;
        }
        return false;
    }

    public void OnClick()
    {
        Pvpteam pt = SGManager._instance.currentPvpteam;
        // teammatestatus is indexed by team code minus one. During the pick steps below 6,
        // clicking an active slot cancels its pick. At step 6, clicking a slot of the other team
        // bans that Wujiang. Both paths need currentPvpteam to be set.
        if (pt.currentindex < 6 && pt.teammatestatus[PvpTeamManager._instance.GetTeamCode() - 1] == 0 && IsHuodong())//点选将
        {
            PvpTeamManager._instance.PvpPickCancel(wjid);
        }
        else if (pt.currentindex == 6 && pt.teammatestatus[PvpTeamManager._instance.GetTeamCode() - 1] == 0 && !IsSelf())//点击ban将
        {
            PvpTeamManager._instance.PvpBan(wjid);
            ChooseBan();
        }
    }
}
