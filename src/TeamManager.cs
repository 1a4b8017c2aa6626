/*
 * Runs the team screens for a group battle mode: the stage list, team building and matching, the
 * team waiting room, and warrior selection for normal and xieli battles. Button handlers turn user
 * actions into string commands sent through SGGameManager._instance.SetAction2000. The UpdateShow*
 * methods redraw the screens from SGManager._instance.currenTeam whenever they are called. Update
 * runs one-second cycles for matching, waiting and choosing; each cycle clears its flag and sends
 * one poll command, so polling continues only when the flag is set again. Countdowns add chazhi
 * from CalChazhi to local time so they follow the server's clock.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it points at the most recently awakened instance; other scripts and
    /// the ShowDia* methods reach the manager through it.
    /// </summary>
    public static TeamManager _instance;

    public GameObject main;
    public GameObject buildteamInter;
    public GameObject teamInter;
    public GameObject choosewj;
    public GameObject xielichoosewj;

    //建队
    public List<GameObject> cengs = new List<GameObject>();
    public GameObject leigrid;
    public GameObject leipref;
    public GameObject matchLabel;
    public UILabel currentmapL;
    public UILabel matchl1;
    public UILabel matchl2;
    public string currentlei = "";
    public string currentceng = "";
    public GameObject matchBtn;
    public GameObject buildBtn;


    public UILabel teaminterMapl;
    public UILabel teamType;
    public UILabel zborstart;
    public GameObject swteamleader;
    public UIToggle tmtype;
    public UILabel buildteammap;
    //队伍界面
    public List<TeamClick> teamclicks = new List<TeamClick>();
    //系统匹配
    public bool ismatching = false;
    /// <summary>
    /// Seconds elapsed in the current one-second matching cycle; it also picks how many dots the
    /// searching label shows.
    /// </summary>
    public float matchingTimer = 0f;
    public UILabel matchorno;
    //粮草
    public UILabel liangcao;

    //队伍等待
    public bool iswaiting = false;
    public float waitingTimer = 0f;

    //选战
    public GameObject choosewjGrid;
    public GameObject choosewjPref;
    public List<ChooseWjPlayer> choosewjplayers = new List<ChooseWjPlayer>();
    /// <summary>
    /// Index into currenTeam.teammateUids of the teammate picked for leader transfer; a negative
    /// value means nothing is picked, and LeaderChange checks for this.
    /// </summary>
    public int chooseIndex = -1;
    public List<TeamChuzhanShow> teamchuzhanlist = new List<TeamChuzhanShow>();
    //选战计时
    public bool ischoosing = false;
    public float choosingTimer = 0f;
    /// <summary>
    /// Server time minus client time, set by CalChazhi and added to DateTime.Now by the three
    /// countdown methods.
    /// </summary>
    public System.TimeSpan chazhi;
    public UILabel minutes;
    public UILabel secondes;
    public UILabel cmini;
    public UILabel csec;
    public UILabel xlcmini;
    public UILabel xlcsec;
    //邀请好友
    public GameObject inviteGrid;
    public GameObject invitePref;
    public GameObject invitelist;

    //协力战
    public List<UILabel> pnames = new List<UILabel>();
    public List<UILabel> pzbs = new List<UILabel>();

    public List<GameObject> diaFrames = new List<GameObject>();
    public List<UILabel> dias = new List<UILabel>();

    public UILabel leiname;
    public GameObject xielicengs;
    public GameObject noxielicengs;

    public GameObject xielichoosewjGrid;
    public GameObject xielichoosewjPref;
    public List<ChooseWjPlayer> xielichoosewjplayers = new List<ChooseWjPlayer>();
    public GameObject xieli2player;
    public List<TeamChuzhanShow> xieliteamchuzhanlist2player = new List<TeamChuzhanShow>();
    public GameObject xieli3player;
    public List<TeamChuzhanShow> xieliteamchuzhanlist3player = new List<TeamChuzhanShow>();

    public GameObject xielihezhanchoose;
    public List<TeamChuzhanShow> xielihezhanchoosechuzhans = new List<TeamChuzhanShow>();

    public GameObject xielidantiaochoose;
    public TeamChuzhanShow xielidantiaochoosechuzhan;

    public GameObject xielichoosewjgrid;



    // Use this for initialization
    void Awake()
    {
        _instance = this;
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //matching
        if (ismatching)
        {
            // The dot count grows with the timer: at 0.2 s one dot, at 0.5 s two, and from 0.66 s
            // three, until the cycle resets.
            matchingTimer = matchingTimer + Time.deltaTime;

            if (matchingTimer < 0.33f)
            {
                matchl1.text = "正在寻找队伍。";
            }
            else if (matchingTimer < 0.66f)
            {
                matchl1.text = "正在寻找队伍。。";
            }
            else
            {
                matchl1.text = "正在寻找队伍。。。";
            }


            // After one second the flag is cleared before Matching sends "teammatching", so only
            // one poll goes out per cycle.
            if (matchingTimer >= 1f)
            {
                matchingTimer = 0f;
                ismatching = false;

                Matching();
            }
        }

        //waiting
        if (iswaiting)
        {
            // Redrawn every frame against a 120-second window measured from currenTeam.waitTime,
            // before the one-second poll check.
            UpdateWaitShengyuTime(120);

            waitingTimer = waitingTimer + Time.deltaTime;
            if (waitingTimer >= 1f)
            {
                waitingTimer = 0f;
                iswaiting = false;
                Waiting();
            }
        }

        //choosing
        if (ischoosing)
        {
            // Uses a 60-second window from the same waitTime for the normal selection countdown.
            UpdateChooseShengyuTime(60);

            choosingTimer = choosingTimer + Time.deltaTime;
            if (choosingTimer >= 1f)
            {
                choosingTimer = 0f;
                ischoosing = false;

                Choosing();
            }
        }

        //choosing
        if (ischoosing)
        {
            UpdateXieliChooseShengyuTime(180);
            choosingTimer = choosingTimer + Time.deltaTime;
            if (choosingTimer >= 1f)
            {
                choosingTimer = 0f;
                ischoosing = false;

                Choosing();
            }
        }


    }

    private void OnEnable()
    {
        // Shows junliang over a cap of 120 plus 10 for each owned item named "粮仓". For example, 3
        // such items give a cap of 150.
        liangcao.text = SGManager._instance.userziyuan.junliang + "/" + (120 + SGManager._instance.GetDaojuNumByName("粮仓") * 10);

    }

    //ShowDiaChooseWj
    public void ShowDiaChooseWj(Message m)
    {
        // The sender's index in teammateUids picks the matching slot, so choosewjplayers must
        // follow the same order. A message from anyone outside the team shows nothing.
        for (int i = 0; i < SGManager._instance.currenTeam.teammateUids.Length; i++)
        {
            if (m.fromUserId == SGManager._instance.currenTeam.teammateUids[i])
            {
                _instance.choosewjplayers[i].ShowDia(m.content);
            }
        }
    }
    //ShowDiaChooseWj
    public void ShowDiaXieliChooseWj(Message m)
    {
        // Same lookup as ShowDiaChooseWj, but it shows the text on the xieli selection slots.
        for (int i = 0; i < SGManager._instance.currenTeam.teammateUids.Length; i++)
        {
            if (m.fromUserId == SGManager._instance.currenTeam.teammateUids[i])
            {
                _instance.xielichoosewjplayers[i].ShowDia(m.content);
            }
        }
    }

    //ShowDiaTeamInter
    public void ShowDiaTeamInter(Message m)
    {
        // Same lookup, but it puts the text over the waiting-room slot for that teammate.
        for (int i = 0; i < SGManager._instance.currenTeam.teammateUids.Length; i++)
        {
            if (m.fromUserId == SGManager._instance.currenTeam.teammateUids[i])
            {
                _instance.teamclicks[i].ShowDia(m.content);
            }
        }
    }

    public void Invite()
    {
        // Like the other button handlers here, it does nothing while the friend interface is open.
        if (FriendsManager._instance.IsFriendInterActive())
        {
            return;
        }

        // Joins the friendId of every checked row with "_", for example "a_b_c". If no row is
        // checked, the command is sent with an empty string.
        string uids = string.Empty;
        for (int i = 0; i < inviteGrid.transform.childCount; i++)
        {
            if (inviteGrid.transform.GetChild(i).GetComponent<InvitePref>().toggle.value)
            {
                if (uids == string.Empty)
                {
                    uids = inviteGrid.transform.GetChild(i).GetComponent<InvitePref>().fd.friendId;
                }
                else
                {
                    uids = uids + "_" + inviteGrid.transform.GetChild(i).GetComponent<InvitePref>().fd.friendId;
                }
            }
        }
        invitelist.SetActive(false);
        SGGameManager._instance.SetAction2000("teaminvite", uids);
    }

    public void InviteCancel()
    {
        if (FriendsManager._instance.IsFriendInterActive())
        {
            return;
        }

        invitelist.SetActive(false);
    }

    public void OnClickInvite()
    {
        if (FriendsManager._instance.IsFriendInterActive())
        {
            return;
        }
        // Only sends the request. The rows are rebuilt by UpdateShowInviteList when it is handed a
        // Friend list.
        SGGameManager._instance.SetAction2000("getcaninvitelist", string.Empty);
    }

    public void UpdateShowInviteList(List<Friend> list)
    {
        // Walks backwards by index so that removing rows does not shift the children that are
        // still to be visited.
        for (int i = inviteGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(inviteGrid.transform.GetChild(i).gameObject);
        }

        foreach (var item in list)
        {
            GameObject i = NGUITools.AddChild(inviteGrid, invitePref);
            i.GetComponent<InvitePref>().UpdateShow(item);
        }

        // Tells UIGrid to lay out the newly added rows on its next update.
        inviteGrid.GetComponent<UIGrid>().repositionNow = true;
    }


    /// <summary>
    /// The deadline is waitTime plus alltimes seconds, and the current time is the local clock
    /// shifted by chazhi. The Minutes and Seconds parts of the gap are shown, each zero-padded
    /// below 10. For example, 95 s remaining shows "01" and "35".
    /// </summary>
    public void UpdateXieliChooseShengyuTime(int alltimes)
    {
        System.DateTime oldt = SGManager._instance.currenTeam.waitTime.AddSeconds(alltimes);
        System.DateTime newt = System.DateTime.Now.Add(this.chazhi);

        int cha = (oldt - newt).Minutes;
        int chas = (oldt - newt).Seconds;

        if (cha < 10)
        {
            xlcmini.text = "0" + cha;
        }
        else
        {
            xlcmini.text = "" + cha;
        }
        if (chas < 10)
        {
            xlcsec.text = "0" + chas;
        }
        else
        {
            xlcsec.text = "" + chas;
        }
    }

    /// <summary>
    /// Same deadline arithmetic as UpdateXieliChooseShengyuTime, written to the cmini and csec
    /// labels.
    /// </summary>
    public void UpdateChooseShengyuTime(int alltimes)
    {
        System.DateTime oldt = SGManager._instance.currenTeam.waitTime.AddSeconds(alltimes);
        System.DateTime newt = System.DateTime.Now.Add(this.chazhi);

        int cha = (oldt - newt).Minutes;
        int chas = (oldt - newt).Seconds;

        if (cha < 10)
        {
            cmini.text = "0" + cha;
        }
        else
        {
            cmini.text = "" + cha;
        }
        if (chas < 10)
        {
            csec.text = "0" + chas;
        }
        else
        {
            csec.text = "" + chas;
        }
    }

    /// <summary>
    /// Same deadline arithmetic, written to the waiting-room minutes and secondes labels.
    /// </summary>
    public void UpdateWaitShengyuTime(int alltimes)
    {
        System.DateTime oldt = SGManager._instance.currenTeam.waitTime.AddSeconds(alltimes);
        System.DateTime newt = System.DateTime.Now.Add(this.chazhi);
        int cha = (oldt - newt).Minutes;
        int chas = (oldt - newt).Seconds;
        if (cha < 10)
        {
            minutes.text = "0" + cha;
        }
        else
        {
            minutes.text = "" + cha;
        }
        if (chas < 10)
        {
            secondes.text = "0" + chas;
        }
        else
        {
            secondes.text = "" + chas;
        }
    }

    public void CalChazhi(string bztimechuo)
    {
        // The returned long is used as DateTime ticks with Local kind. The result is therefore
        // compared directly with DateTime.Now.
        long nowtimel = SGManager._instance.JavaTimeStampStr2DotNetTimeStampLong(bztimechuo);
        System.DateTime bztime = new System.DateTime(nowtimel, System.DateTimeKind.Local);

        System.DateTime clienttime = System.DateTime.Now;

        // A positive result means the server is ahead. For example, a server 3 s ahead gives +3 s,
        // and countdowns then read DateTime.Now + 3 s.
        this.chazhi = bztime - clienttime;
    }

    public void UpdateShowChooseWjMp()
    {
        Team team = SGManager._instance.currenTeam;

        // Shows the select icon on each warrior card whose wj id the team has chosen; cards
        // without a wj are skipped.
        for (int i = 0; i < choosewjGrid.transform.childCount; i++)
        {
            MyWujiangPref mwp = choosewjGrid.transform.GetChild(i).GetComponent<MyWujiangPref>();
            if (mwp.wj == null)
            {
                continue;
            }
            if (!team.IsChoose(mwp.wj.id))
            {
                mwp.selecticon.gameObject.SetActive(false);
            }
            else
            {
                mwp.selecticon.gameObject.SetActive(true);
            }
        }
    }


    public void TeamChooseQuit()
    {
        if (FriendsManager._instance.IsFriendInterActive())
        {
            return;
        }

        SGGameManager._instance.SetAction2000("teamchoosequit", string.Empty);
    }

    public void TeamChooseSure()
    {
        if (FriendsManager._instance.IsFriendInterActive())
        {
            return;
        }

        SGGameManager._instance.SetAction2000("teamchoosesure", string.Empty);
    }

    /// <summary>
    /// Passes s through unchanged and, unlike the quit and sure handlers, does not check the friend
    /// interface.
    /// </summary>
    public void TeamChoose(string s)
    {
        SGGameManager._instance.SetAction2000("teamchoose", s);
    }

    public void TeamChooseCancel(string s)
    {
        SGGameManager._instance.SetAction2000("teamchoosecancel", s);
    }


    public void OpenXieliChooseWj()
    {
        Debug.Log(111);
        this.teamInter.SetActive(false);
        this.xielichoosewj.SetActive(true);
        Debug.Log(this.xielichoosewj.activeInHierarchy);
        this.InitXieliChooseWj();
        Debug.Log(this.xielichoosewj.activeInHierarchy);
    }

    /// <summary>
    /// Chooses the 2-player layout for two players, or the 3-player layout for one or three
    /// players. Any other count leaves both layouts untouched. All slots are hidden here, and
    /// UpdateShowXieliChooseWj turns them back on.
    /// </summary>
    public void InitXieliChooseWj()
    {
        Team team = SGManager._instance.currenTeam;
        int pnum = team.GetPlayernum();
        this.xielihezhanchoose.SetActive(false);
        this.xielidantiaochoose.SetActive(false);

        if (pnum == 2)
        {
            Debug.Log(1);
            xieli2player.SetActive(true);
            xieli3player.SetActive(false);
            for (int i = 0; i < xieliteamchuzhanlist2player.Count; i++)
            {
                xieliteamchuzhanlist2player[i].gameObject.SetActive(false);
            }
        }
        else if (pnum == 3 || pnum == 1)
        {
            Debug.Log(1);
            xieli2player.SetActive(false);
            xieli3player.SetActive(true);
            for (int i = 0; i < xieliteamchuzhanlist3player.Count; i++)
            {
                xieliteamchuzhanlist3player[i].gameObject.SetActive(false);
            }
        }

        Debug.Log(1);

        // Sorts the full warrior list, loads every warrior into the xieli grid, then redraws the
        // slots.
        SGManager._instance.WujiangListSort(SGManager._instance.wujiangs, string.Empty, true, string.Empty);
        SGManager._instance.JiazaiWujiangsStart(xielichoosewjgrid, SGManager._instance.wujiangs, string.Empty);

        UpdateShowXieliChooseWj();
    }

    public void OpenChooseWj()
    {
        //选战状态更新
        this.teamInter.SetActive(false);
        this.choosewj.SetActive(true);

        this.InitChooseWj();
    }

    /// <summary>
    /// Ids loaded into the xieli grid by the last InitXieli2ChooseWj call, kept so that an
    /// unchanged set skips the reload.
    /// </summary>
    List<string> oldids = new List<string>();

    public void InitXieli2ChooseWj()
    {
        Team team = SGManager._instance.currenTeam;

        List<string> newids = new List<string>();

        foreach (var wjid in team.wjids)
        {
            if (wjid != string.Empty)
            {
                newids.Add(wjid);
            }
        }

        // Only membership is compared, not order. For example, old [a,b] and new [b,a] cause no
        // reload, two empty lists cause none, and any change in count forces one.
        bool needshuaxin = false;
        if (oldids.Count == newids.Count)
        {
            if (oldids.Count > 0)
            {
                foreach (var item in newids)
                {
                    if (!oldids.Contains(item))
                    {
                        needshuaxin = true;
                        break;
                    }
                }
            }
        }
        else
        {
            needshuaxin = true;
        }

        if (needshuaxin)
        {
            // Builds the grid only from owned warriors whose id appears among the team's non-empty
            // wjids.
            List<Wujiang> wjsinit = new List<Wujiang>();

            foreach (var item in SGManager._instance.wujiangs)
            {
                if (newids.Contains(item.id))
                {
                    wjsinit.Add(item);
                }
            }

            SGManager._instance.WujiangListSort(wjsinit, string.Empty, true, string.Empty);
            SGManager._instance.JiazaiWujiangsStart(xielichoosewjgrid, wjsinit, "xieli");
        }

        // Stored after the comparison, so the next call is compared against this set.
        oldids = newids;

        UpdateShowXieliChooseWj();
    }

    public void InitChooseWj()
    {
        //初队列
        for (int i = 0; i < teamchuzhanlist.Count; i++)
        {
            teamchuzhanlist[i].gameObject.SetActive(false);
        }

        SGManager._instance.WujiangListSort(SGManager._instance.wujiangs, string.Empty, true, string.Empty);
        SGManager._instance.JiazaiWujiangsStart(choosewjGrid, SGManager._instance.wujiangs, string.Empty);

        UpdateShowChooseWj();
    }

    public void UpdateShowXieliChooseWj()
    {
        Team team = SGManager._instance.currenTeam;

        // The first three teammate entries are always read, so the team's uid, nickname, level and
        // status arrays need at least three items.
        for (int i = 0; i < 3; i++)
        {
            xielichoosewjplayers[i].UpdateShow(new Friend(team.teammateUids[i], team.nicknames[i], team.teammatelv[i]), team.teammatestatus[i]);
        }

        Debug.Log(2);

        // The status picks the layout. "xielichoosewj" fills 14 slots for two players or 15 for
        // one or three from wjuid/wjnames. "xielichoosewj3" fills the single slot from
        // swjuid/swjnames. Any other status fills 6 slots from cwjuid/cwjnames.
        if (team.teamstatus == "xielichoosewj")
        {
            int pnum = team.GetPlayernum();

            if (pnum == 2)
            {
                Debug.Log(2);

                for (int i = 0; i < 14; i++)
                {
                    // GetwjPos returning -1 leaves the slot blank. Otherwise the owner is shown
                    // 1-based, so pos 1 is labelled "2P".
                    int pos = team.GetwjPos(team.wjuid[i]);
                    if (pos == -1)
                    {
                        xieliteamchuzhanlist2player[i].gameObject.SetActive(true);

                        xieliteamchuzhanlist2player[i].UpdateShow(string.Empty, string.Empty);
                    }
                    else
                    {
                        xieliteamchuzhanlist2player[i].gameObject.SetActive(true);

                        xieliteamchuzhanlist2player[i].UpdateShow(team.wjnames[i], (pos + 1) + "P");
                    }
                }
            }
            else if (pnum == 3 || pnum == 1)
            {
                Debug.Log(2);
                for (int i = 0; i < 15; i++)
                {
                    int pos = team.GetwjPos(team.wjuid[i]);
                    if (pos == -1)
                    {
                        xieliteamchuzhanlist3player[i].gameObject.SetActive(true);

                        xieliteamchuzhanlist3player[i].UpdateShow(string.Empty, string.Empty);
                    }
                    else
                    {
                        xieliteamchuzhanlist3player[i].gameObject.SetActive(true);

                        xieliteamchuzhanlist3player[i].UpdateShow(team.wjnames[i], (pos + 1) + "P");
                    }
                }
            }
        }
        else if (team.teamstatus == "xielichoosewj3")
        {
            int pos = team.GetwjPos(team.swjuid);
            if (pos == -1)
            {
                xielidantiaochoosechuzhan.gameObject.SetActive(true);

                xielidantiaochoosechuzhan.UpdateShow(string.Empty, string.Empty);
            }
            else
            {
                xielidantiaochoosechuzhan.gameObject.SetActive(true);

                xielidantiaochoosechuzhan.UpdateShow(team.swjnames, (pos + 1) + "P");
            }
        }
        else
        {
            Debug.Log(3);

            for (int i = 0; i < 6; i++)
            {
                int pos = team.GetwjPos(team.cwjuid[i]);
                if (pos == -1)
                {
                    xielihezhanchoosechuzhans[i].gameObject.SetActive(true);

                    xielihezhanchoosechuzhans[i].UpdateShow(string.Empty, string.Empty);
                }
                else
                {
                    xielihezhanchoosechuzhans[i].gameObject.SetActive(true);

                    xielihezhanchoosechuzhans[i].UpdateShow(team.cwjnames[i], (pos + 1) + "P");
                }
            }
        }
    }

    public void UpdateShowChooseWj()
    {
        Team team = SGManager._instance.currenTeam;

        for (int i = 0; i < 3; i++)
        {
            choosewjplayers[i].UpdateShow(new Friend(team.teammateUids[i], team.nicknames[i], team.teammatelv[i]), team.teammatestatus[i]);
        }

        // Same blank-or-owner rule as the xieli slots, over the first five chosen warriors.
        for (int i = 0; i < 5; i++)
        {
            int pos = team.GetwjPos(team.wjuid[i]);
            if (pos == -1)
            {
                teamchuzhanlist[i].gameObject.SetActive(true);

                teamchuzhanlist[i].UpdateShow(string.Empty, string.Empty);
            }
            else
            {
                teamchuzhanlist[i].gameObject.SetActive(true);

                teamchuzhanlist[i].UpdateShow(team.wjnames[i], (pos + 1) + "P");
            }
        }
    }

    public void StartOrZhunbei()
    {
        if (FriendsManager._instance.IsFriendInterActive())
        {
            return;
        }

        // The button label acts as the role flag: UpdateShowTeamWait writes "开始" for the leader
        // and "准备" for everyone else. Changing those strings changes which command is sent.
        if (this.zborstart.text == "准备")
        {
            Zhunbei();
        }
        else
        {
            SGGameManager._instance.SetAction2000("teamstart", string.Empty);
        }
    }

    public void LeaderChange()
    {
        if (FriendsManager._instance.IsFriendInterActive())
        {
            return;
        }

        // Rejects three cases with a tip: no slot picked, the player's own slot, and an empty
        // slot. Only then is the transfer sent.
        if (this.chooseIndex < 0)
        {
            //tip
            AllSTipManager._intance.Add("选择一个目标");
        }
        else if (SGManager._instance.currenTeam.teammateUids[this.chooseIndex] == SGManager._instance.id)
        {
            //tip
            AllSTipManager._intance.Add("已经是队长");
        }
        else if (SGManager._instance.currenTeam.teammateUids[this.chooseIndex] == string.Empty)
        {
            //tip
            AllSTipManager._intance.Add("选择一个目标");
        }
        else
        {
            // Hides the leader-switch panel before the command goes out.
            this.swteamleader.SetActive(false);
            SGGameManager._instance.SetAction2000("teamleaderchange", SGManager._instance.currenTeam.teammateUids[this.chooseIndex]);
        }
    }

    public void Zhunbei()
    {
        SGGameManager._instance.SetAction2000("teamzhunbei", string.Empty);
    }

    public void TeamInterBackMain()
    {
        this.teamInter.SetActive(false);
        this.main.SetActive(true);
    }

    public void ChooseWjBackMain()
    {
        this.choosewj.SetActive(false);
        this.main.SetActive(true);
    }

    public void Quit()
    {
        if (FriendsManager._instance.IsFriendInterActive())
        {
            return;
        }

        SGGameManager._instance.SetAction2000("teamquit", string.Empty);
    }

    public void Choosing()
    {
        SGGameManager._instance.SetAction2000("teamchoosing", string.Empty);
    }

    public void Waiting()
    {
        SGGameManager._instance.SetAction2000("teamwaiting", string.Empty);
    }

    public void StartMatching()
    {
        // Starts the one-second cycle in Update. Setting the button to "取消" makes the next Match
        // click send a cancel.
        ismatching = true;
        this.matchorno.text = "取消";
    }

    public void OverMatching()
    {
        // Restores "匹配" so the next Match click starts a new match.
        ismatching = false;
        this.matchl1.text = string.Empty;
        this.matchl2.text = string.Empty;
        this.matchorno.text = "匹配";
    }

    public void Matching()
    {
        SGGameManager._instance.SetAction2000("teammatching", string.Empty);
    }

    public void Match()
    {
        if (FriendsManager._instance.IsFriendInterActive())
        {
            return;
        }


        //传去当前的地图
        string pre = string.Empty;
        // The prefix is "jh", "jx" or "xl" by zhandoutype, and empty for any other type. It is
        // followed by piannow, "|" and zhangjienow. For example, xieli with pian 2 and zhangjie 5
        // gives "xl2|5".
        if (SGManager._instance.zhandoutype == "jianghun")
        {
            pre = "jh";
        }
        else if (SGManager._instance.zhandoutype == "juexing")
        {
            pre = "jx";
        }
        else if (SGManager._instance.zhandoutype == "xieli")
        {
            pre = "xl";
        }
        pre = pre + SGManager._instance.piannow + "|" + SGManager._instance.zhangjienow;

        // The same map string goes with either command; the button label alone decides which is
        // sent.
        if (this.matchorno.text == "匹配")
        {
            SGGameManager._instance.SetAction2000("teammatch", pre);
        }
        else
        {
            SGGameManager._instance.SetAction2000("teammatchcancel", pre);
        }
    }



    public void OpenTeamBuildInTer()
    {
        if (FriendsManager._instance.IsFriendInterActive())
        {
            return;
        }
        this.main.SetActive(false);
        this.buildteamInter.SetActive(true);
        // Copies the map name currently shown on the stage list into the build screen.
        this.buildteammap.text = currentmapL.text;
    }

    public void TeamBuildBack()
    {
        this.buildteamInter.SetActive(false);
        this.main.SetActive(true);
    }

    public void TeamBuild()
    {
        //传去当前的地图
        string pre = string.Empty;
        if (SGManager._instance.zhandoutype == "jianghun")
        {
            pre = "jh";
        }
        else if (SGManager._instance.zhandoutype == "juexing")
        {
            pre = "jx";
        }
        else if (SGManager._instance.zhandoutype == "xieli")
        {
            pre = "xl";
        }
        pre = pre + SGManager._instance.piannow + "|" + SGManager._instance.zhangjienow;

        // Adds visibility to the map string, for example "jh1|3,open" when the toggle is on or
        // "jh1|3,close" when it is off.
        if (this.tmtype.value)
        {
            pre += ",open";
        }
        else
        {
            pre += ",close";
        }

        SGGameManager._instance.SetAction2000("teambuild", pre);
    }

    public void OpenMatachTeamInter()
    {
        this.buildteamInter.SetActive(false);
        this.choosewj.SetActive(false);
        // Unlike OpenTeamInter, this also hides the selection and main screens, since matching can
        // be entered from either.
        this.main.SetActive(false);
        this.teamInter.SetActive(true);
        this.swteamleader.SetActive(false);
        this.invitelist.SetActive(false);

        for (int i = 0; i < 3; i++)
        {
            this.teamclicks[i].jh.SetActive(false);
        }

        this.UpdateShowTeamWait();
    }

    public void OpenTeamInter()
    {
        this.buildteamInter.SetActive(false);
        this.teamInter.SetActive(true);
        this.swteamleader.SetActive(false);
        this.invitelist.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            this.teamclicks[i].jh.SetActive(false);
        }

        this.UpdateShowTeamWait();
    }

    public void UpdateShowTeamWait()
    {
        Team team = SGManager._instance.currenTeam;
        // Any teamtype other than "open" is shown as "不公开".
        if (team.teamtype == "open")
        {
            this.teamType.text = "公开";
        }
        else
        {
            this.teamType.text = "不公开";
        }

        if (team.teamleaderUid == SGManager._instance.id)
        {
            this.zborstart.text = "开始";
        }
        else
        {
            this.zborstart.text = "准备";
        }
        this.teaminterMapl.text = team.GetMapname();

        for (int i = 0; i < 3; i++)
        {
            // Hides a slot's speech frame unless that slot is currently showing dialogue.
            if (!this.teamclicks[i].isShowDia)
            {
                this.teamclicks[i].diaframe.SetActive(false);
            }
            this.teamclicks[i].uname.text = team.nicknames[i];
            this.teamclicks[i].lv.text = "Lv." + team.teammatelv[i];
            // A level of 0 marks an empty slot, so its level text is blanked.
            if (team.teammatelv[i] == 0)
            {
                this.teamclicks[i].lv.text = string.Empty;
            }
            if (team.teammatestatus[i] == 1)
            {
                this.teamclicks[i].zb.text = "准备";
            }
            else
            {
                this.teamclicks[i].zb.text = string.Empty;
            }
            // Checked last so that the leader's slot always shows "队长", even over the ready
            // status.
            if (team.teammateUids[i] == team.teamleaderUid)
            {
                this.teamclicks[i].zb.text = "队长";
            }
        }
    }

    public void UpdateShowLeis()
    {
        string leis = "青龙祠,白虎祠,朱雀祠,玄武祠,娲皇宫,蚩尤城,火神殿,盘古庙,协力战";
        string[] leiss = leis.Split(',');

        for (int i = leigrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(leigrid.transform.GetChild(i).gameObject);
        }

        // "协力战" is always listed. Every other stage shows only on its weekday by
        // SGManager.GetNowTime. For example, Tuesday lists "白虎祠", "朱雀祠", "娲皇宫" and "协力战". "盘古庙"
        // appears only on Sunday.
        System.DateTime nowt = SGManager.GetNowTime();
        foreach (var item in leiss)
        {
            if (item == "协力战")
            {
            }
            else
            {
                if (nowt.DayOfWeek == System.DayOfWeek.Monday)
                {
                    if (item != "青龙祠" && item != "玄武祠" && item != "火神殿")
                    {
                        continue;
                    }
                }
                else if (nowt.DayOfWeek == System.DayOfWeek.Tuesday)
                {
                    if (item != "白虎祠" && item != "朱雀祠" && item != "娲皇宫")
                    {
                        continue;
                    }
                }
                else if (nowt.DayOfWeek == System.DayOfWeek.Wednesday)
                {
                    if (item != "青龙祠" && item != "玄武祠" && item != "蚩尤城")
                    {
                        continue;
                    }
                }
                else if (nowt.DayOfWeek == System.DayOfWeek.Thursday)
                {
                    if (item != "白虎祠" && item != "朱雀祠" && item != "火神殿")
                    {
                        continue;
                    }
                }
                else if (nowt.DayOfWeek == System.DayOfWeek.Friday)
                {
                    if (item != "青龙祠" && item != "玄武祠" && item != "娲皇宫")
                    {
                        continue;
                    }
                }
                else if (nowt.DayOfWeek == System.DayOfWeek.Saturday)
                {
                    if (item != "白虎祠" && item != "朱雀祠" && item != "蚩尤城")
                    {
                        continue;
                    }
                }
                else if (nowt.DayOfWeek == System.DayOfWeek.Sunday)
                {
                    if (item != "白虎祠" && item != "朱雀祠" && item != "青龙祠" && item != "玄武祠" && item != "盘古庙")
                    {
                        continue;
                    }
                }
            }

            GameObject fi = NGUITools.AddChild(leigrid, leipref);
            fi.transform.GetChild(0).GetComponent<UILabel>().text = item;
        }

        leigrid.GetComponent<UIGrid>().repositionNow = true;

        // Clears the current stage choice and match labels and hides the buttons and cengs until a
        // stage is picked again.
        this.currentmapL.text = string.Empty;
        this.matchl1.text = string.Empty;
        this.matchl2.text = string.Empty;
        this.matchBtn.SetActive(false);
        this.buildBtn.SetActive(false);
        foreach (var item in cengs)
        {
            item.SetActive(false);
        }

        liangcao.text = SGManager._instance.userziyuan.junliang + "/" + (120 + SGManager._instance.GetDaojuNumByName("粮仓") * 10);
    }

}
