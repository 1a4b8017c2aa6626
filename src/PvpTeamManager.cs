using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The arena screen (on SGGameManager.pvpteam): the main view with the player's arena rank, the
/// match button, pick and ban against the matched team, the reports of the fights that follow, and
/// the arena ranking. The match and the pick-and-ban state are polled once a second with
/// "pvpmatching" while ismatching is set; every reply that wants the poll to go on sets it again.
/// </summary>
public class PvpTeamManager : MonoBehaviour
{
    public static PvpTeamManager _instance;

    //主界面
    public GameObject main;
    public UILabel matchorcancel;
    public UILabel pointl;
    public UILabel rankl;
    public UILabel duanweil;
    public UILabel shengful;
    public UILabel lianshengl;
    public UILabel meirijiangli;
    public UILabel meizhoujiangli;
    public GameObject jinji;
    //匹配
    public bool ismatching = false;
    public float matchingTimer = 0f;

    //禁选
    public GameObject banpickInter;
    public List<PvpBpPref> bplist1 = new List<PvpBpPref>();
    public List<PvpBpPref> bplist2 = new List<PvpBpPref>();
    public UILabel team1name;
    public UILabel team2name;
    public UILabel bptip;
    public UILabel bptime;
    public GameObject bpsurebtn;
    public GameObject wjpickGrid;
    /// <summary>
    /// Draft step for which the hero list was last loaded; a new step reloads it.
    /// </summary>
    public int wjpickindex = -1;
    public System.DateTime bpstarttime;

    //战报
    public GameObject zhanbaoInter;
    public GameObject zbGrid;
    public GameObject zbPref;
    public ZhanbaoPref currenzhanbao;
    public UILabel zbresult;
    public GameObject zbbackbtn;
    /// <summary>
    /// Set when the next fight of the series is queued; Update opens it after a short pause so
    /// the report row can be read.
    /// </summary>
    public bool iswillfight = false;
    public float willfightTimer = 0f;

    //排行
    public GameObject rankInter;
    public GameObject rankGrid;
    public GameObject rankPref;
    public UILabel myrankl;
    public UILabel mypointl;
    public UILabel myduanweil;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {

    }

    void Update()
    {
        //matching
        if (ismatching)
        {
            matchingTimer += Time.deltaTime;
            if (matchingTimer >= 1f)
            {
                matchingTimer = 0f;
                // One poll per second: the reply decides whether polling goes on.
                ismatching = false;
                SGGameManager._instance.SetAction2000("pvpmatching", string.Empty);
            }
        }

        //willfight
        if (iswillfight)
        {
            willfightTimer += Time.deltaTime;
            if (willfightTimer >= 1.5f)
            {
                willfightTimer = 0f;
                iswillfight = false;
                if (currenzhanbao != null)
                {
                    SGManager._instance.OpenPvpZhandou(currenzhanbao.initstr, currenzhanbao.actionstr);
                }
            }
        }

        if (banpickInter.activeInHierarchy && SGManager._instance.currentPvpteam != null)
        {
            // waitTime is the seconds left in this draft step when the state arrived.
            int sy = SGManager._instance.currentPvpteam.waitTime - (int)(System.DateTime.Now - bpstarttime).TotalSeconds;
            bptime.text = (sy < 0 ? 0 : sy) + string.Empty;
        }
    }

    /// <summary>
    /// 1 when the player is the first member of the current pvp team, otherwise 2.
    /// </summary>
    public int GetTeamCode()
    {
        Pvpteam pt = SGManager._instance.currentPvpteam;
        if (pt != null && pt.teammateuids[1] == SGManager._instance.id)
        {
            return 2;
        }
        return 1;
    }

    /// <summary>
    /// Draft steps 0, 2 and 4 are team 1's, 1, 3 and 5 team 2's; step 6 (ban) is both teams'.
    /// </summary>
    public bool IsMyTurn()
    {
        Pvpteam pt = SGManager._instance.currentPvpteam;
        if (pt == null)
        {
            return false;
        }
        if (pt.currentindex >= 6)
        {
            return true;
        }
        return pt.currentindex % 2 == GetTeamCode() - 1;
    }

    #region 主界面
    public void UpdateMain()
    {
        Userzhudirank u = SGManager._instance.uzdrk;
        main.SetActive(true);
        banpickInter.SetActive(false);
        zhanbaoInter.SetActive(false);
        rankInter.SetActive(false);
        matchorcancel.text = "匹配";
        pointl.text = u.pvppoint + string.Empty;
        rankl.text = u.pvprank + string.Empty;
        duanweil.text = u.duanwei;
        shengful.text = u.shengli + "胜" + u.shibai + "负";
        lianshengl.text = u.liansheng + string.Empty;
        meirijiangli.text = u.Getmeirijiangli();
        meizhoujiangli.text = u.Getmeizhoujiangli();
        jinji.SetActive(u.isjinji == 1);
    }

    /// <summary>
    /// The match button: its label says whether a match is being looked for.
    /// </summary>
    public void MatchOrCancel()
    {
        if (matchorcancel.text == "匹配")
        {
            SGGameManager._instance.SetAction2000("pvpmatch", string.Empty);
        }
        else
        {
            SGGameManager._instance.SetAction2000("pvpmatchcancel", string.Empty);
        }
    }

    /// <summary>
    /// Back to the arena's main view, refreshed from SGManager.uzdrk. Called on the main view
    /// itself it leaves the arena, unless a match is being looked for.
    /// </summary>
    public void Back()
    {
        if (main.activeInHierarchy)
        {
            if (matchorcancel.text != "匹配")
            {
                AllSTipManager._intance.Add("请先取消匹配");
                return;
            }
            SGGameManager._instance.pvpteam.SetActive(false);
            SGGameManager._instance.sgmain.SetActive(true);
            return;
        }
        UpdateMain();
    }

    /// <summary>
    /// The back button of the report and rank views. While a fight series is still running it
    /// stays; afterwards the rank is fetched again and its reply calls Back.
    /// </summary>
    public void BackMain()
    {
        if (SGManager._instance.currentPvpteam != null)
        {
            AllSTipManager._intance.Add("对战尚未结束");
            return;
        }
        SGGameManager._instance.SetAction2000("getzhudirank", string.Empty);
    }
    #endregion

    #region 禁选
    public void OpenBp()
    {
        main.SetActive(false);
        zhanbaoInter.SetActive(false);
        rankInter.SetActive(false);
        banpickInter.SetActive(true);
        wjpickindex = -1;
        UpdateShowBp();
    }

    public void CloseBp()
    {
        banpickInter.SetActive(false);
        main.SetActive(true);
        matchorcancel.text = "匹配";
    }

    /// <summary>
    /// Shows the current pvp team: both teams' five slots (team 1 draft indexes 1 to 5, team 2
    /// 6 to 10, as PvpBpPref.IsHuodong reads them), the help and ban marks, whose turn it is and
    /// the countdown. A new draft step reloads the hero list.
    /// </summary>
    public void UpdateShowBp()
    {
        Pvpteam pt = SGManager._instance.currentPvpteam;
        if (pt == null)
        {
            return;
        }
        bpstarttime = System.DateTime.Now;
        team1name.text = pt.nicknames[0] + " Lv." + pt.teammatelv[0];
        team2name.text = pt.nicknames[1] + " Lv." + pt.teammatelv[1];
        for (int i = 0; i < bplist1.Count && i < 5; i++)
        {
            bplist1[i].UpdateShow(pt.teammatewujiangs1name[i], pt.teammatewujiangs1pro[i], pt.teammatewujiangs1id[i], i + 1);
            bplist1[i].ishuodong = bplist1[i].IsHuodong();
            // Team 1's slots carry team 1's help mark and team 2's ban.
            ShowMark(bplist1[i], pt.teammatehelpids[0], pt.teammatebanids[1]);
        }
        for (int i = 0; i < bplist2.Count && i < 5; i++)
        {
            bplist2[i].UpdateShow(pt.teammatewujiangs2name[i], pt.teammatewujiangs2pro[i], pt.teammatewujiangs2id[i], i + 6);
            bplist2[i].ishuodong = bplist2[i].IsHuodong();
            ShowMark(bplist2[i], pt.teammatehelpids[1], pt.teammatebanids[0]);
        }

        bool sure = pt.teammatestatus[GetTeamCode() - 1] != 0;
        if (pt.currentindex >= 6)
        {
            bptip.text = sure ? "等待对方禁将" : "请禁用对方一名武将";
        }
        else if (IsMyTurn())
        {
            bptip.text = sure ? "等待对方选将" : "请选择武将";
        }
        else
        {
            bptip.text = "对方选将中";
        }
        bpsurebtn.SetActive(!sure && IsMyTurn());

        if (pt.currentindex != wjpickindex)
        {
            UpdateShowWJPick();
        }
    }

    void ShowMark(PvpBpPref bpp, string helpid, string banid)
    {
        if (bpp.wjid != string.Empty && bpp.wjid == banid)
        {
            bpp.Ban();
        }
        else if (bpp.wjid != string.Empty && bpp.wjid == helpid)
        {
            bpp.Help();
        }
        else
        {
            bpp.NobanNoHelp();
        }
    }

    /// <summary>
    /// The hero list of the pick: the player's heroes that can still be picked (IsCanpick),
    /// loaded again, then marked.
    /// </summary>
    public void UpdateShowWJPick()
    {
        if (SGManager._instance.currentPvpteam == null)
        {
            return;
        }
        wjpickindex = SGManager._instance.currentPvpteam.currentindex;
        SGManager._instance.WujiangListSort(SGManager._instance.wujiangs, string.Empty, true, string.Empty);
        SGManager._instance.JiazaiWujiangsStart(wjpickGrid, SGManager._instance.wujiangs, "pvpbp");
        UpdateShowWJPickNoFresh();
    }

    /// <summary>
    /// Marks the heroes of the loaded list that are picked in any slot (by hero id) without
    /// loading the list again.
    /// </summary>
    public void UpdateShowWJPickNoFresh()
    {
        Pvpteam pt = SGManager._instance.currentPvpteam;
        if (pt == null)
        {
            return;
        }
        foreach (Wujiang w in SGManager._instance.mywujiangslist)
        {
            w.isSelect = pt.IsXuanzhongWujiang(w.wujiangid + string.Empty);
        }
        for (int i = 0; i < wjpickGrid.transform.childCount; i++)
        {
            MyWujiangPref mwp = wjpickGrid.transform.GetChild(i).GetComponent<MyWujiangPref>();
            if (mwp == null || mwp.wj == null)
            {
                continue;
            }
            mwp.selecticon.gameObject.SetActive(mwp.wj.isSelect);
        }
    }

    /// <summary>
    /// A hero (by the player's own hero record id) can be picked unless its hero id is already
    /// settled in either team; heroes in the slots open in this step stay in the list so they can
    /// be taken back.
    /// </summary>
    public bool IsCanpick(string id)
    {
        Wujiang w = SGManager._instance.GetWujiangById(id);
        if (w == null)
        {
            return false;
        }
        Pvpteam pt = SGManager._instance.currentPvpteam;
        if (pt == null)
        {
            return true;
        }
        return !pt.IsXuandingWujiang(w.wujiangid + string.Empty);
    }

    bool CanAct()
    {
        Pvpteam pt = SGManager._instance.currentPvpteam;
        if (pt == null)
        {
            return false;
        }
        if (pt.teammatestatus[GetTeamCode() - 1] != 0)
        {
            AllSTipManager._intance.Add("已经确认");
            return false;
        }
        return true;
    }

    public void PvpPick(string wjid)
    {
        if (!CanAct())
        {
            return;
        }
        SGGameManager._instance.SetAction2000("pvppick", wjid);
    }

    public void PvpPickCancel(string wjid)
    {
        if (wjid == string.Empty || !CanAct())
        {
            return;
        }
        SGGameManager._instance.SetAction2000("pvppickcancel", wjid);
    }

    public void PvpBan(string wjid)
    {
        if (wjid == string.Empty || !CanAct())
        {
            return;
        }
        SGGameManager._instance.SetAction2000("pvpban", wjid);
    }

    /// <summary>
    /// The confirm button: in a pick step every open slot of the player's team must be filled, in
    /// the ban step a ban must be chosen.
    /// </summary>
    public void BpSure()
    {
        if (!CanAct())
        {
            return;
        }
        Pvpteam pt = SGManager._instance.currentPvpteam;
        if (pt.currentindex >= 6)
        {
            if (pt.teammatebanids[GetTeamCode() - 1] == string.Empty)
            {
                AllSTipManager._intance.Add("请选择要禁用的武将");
                return;
            }
            SGGameManager._instance.SetAction2000("pvpbansure", string.Empty);
        }
        else
        {
            if (!IsMyTurn())
            {
                return;
            }
            if (pt.GetNextPos() != -1)
            {
                AllSTipManager._intance.Add("请选择武将");
                return;
            }
            SGGameManager._instance.SetAction2000("pvppicksure", string.Empty);
        }
    }

    /// <summary>
    /// Leaves the draft. The poll stops at the click: a poll sent before the reply would be
    /// answered with the draft and open it again.
    /// </summary>
    public void PvpQuit()
    {
        ismatching = false;
        SGGameManager._instance.SetAction2000("pvpquit", string.Empty);
    }
    #endregion

    #region 战报
    public void OpenZhanbaoCloseBP()
    {
        banpickInter.SetActive(false);
        main.SetActive(false);
        zhanbaoInter.SetActive(true);
        zbresult.text = string.Empty;
        zbbackbtn.SetActive(false);
    }

    public void InitZb()
    {
        for (int i = zbGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(zbGrid.transform.GetChild(i).gameObject);
        }
        currenzhanbao = null;
    }

    /// <summary>
    /// Adds the row of the next fight of the series (its battle set-up and actions) and makes it
    /// the current one, whose result ZhandouManager writes when the fight ends.
    /// </summary>
    public void AddZB(string init, string action)
    {
        GameObject p = NGUITools.AddChild(zbGrid, zbPref);
        currenzhanbao = p.GetComponent<ZhanbaoPref>();
        currenzhanbao.initstr = init;
        currenzhanbao.actionstr = action;
        currenzhanbao.zbname.text = "第" + zbGrid.transform.childCount + "场";
        currenzhanbao.zbtime.text = string.Empty;
        currenzhanbao.vicordef.text = "对战中";
        currenzhanbao.fuchoubtn.SetActive(false);
        zbGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// The last fight of the series is over: the tally of the rows is shown, the pvp team is
    /// dropped and the back button appears.
    /// </summary>
    public void FightOver()
    {
        int vic = 0;
        int def = 0;
        int tcode = GetTeamCode();
        for (int i = 0; i < zbGrid.transform.childCount; i++)
        {
            ZhanbaoPref zp = zbGrid.transform.GetChild(i).GetComponent<ZhanbaoPref>();
            if (zp == null)
            {
                continue;
            }
            if (zp.wincode == tcode)
            {
                vic++;
            }
            else
            {
                def++;
            }
        }
        zbresult.text = (vic > def ? "胜利 " : "失败 ") + vic + ":" + def;
        iswillfight = false;
        ismatching = false;
        SGManager._instance.currentPvpteam = null;
        zbbackbtn.SetActive(true);
    }
    #endregion

    #region 排行
    public void OnClickRank()
    {
        SGGameManager._instance.SetAction2000("getpvprank", string.Empty);
    }

    /// <summary>
    /// info is Paihang records (id,name,rank,point,lv,duanwei) joined by '|'; the player's own
    /// line comes from SGManager.uzdrk.
    /// </summary>
    public void Rank(string info)
    {
        main.SetActive(false);
        rankInter.SetActive(true);
        for (int i = rankGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(rankGrid.transform.GetChild(i).gameObject);
        }
        foreach (string s in info.Split('|'))
        {
            if (s == string.Empty)
            {
                continue;
            }
            GameObject p = NGUITools.AddChild(rankGrid, rankPref);
            p.GetComponent<PvpRankPref>().UpdateShow(new Paihang(s));
        }
        rankGrid.GetComponent<UIGrid>().repositionNow = true;
        Userzhudirank u = SGManager._instance.uzdrk;
        myrankl.text = u.pvprank + string.Empty;
        mypointl.text = u.pvppoint + string.Empty;
        myduanweil.text = u.duanwei;
    }
    #endregion
}
