/*
 * Runs the battle screen as one MonoBehaviour that other code reaches through the static
 * _instance. OnEnable resets the scene, builds one ZhandouWujiangManager per warrior from
 * SGManager.zhandoustr through Init, and queues a '$'-separated action script in zdactionList.
 * Update calls ParseActionList every frame while isParsing is false; each call takes the head
 * action and dispatches on its type to warrior animations and to attack-bar, CP, buff, HP, skill
 * and boss refreshes, leaving isParsing set until a NoAnimparse timer or another caller clears it.
 * When the queue is empty and isCanExcute is set, the turn goes to nwj: UpdateZhandouUI fills the
 * skill panel and target highlights, auto mode may send an action with
 * SetAction2000("sendexcute"), or the server is asked to continue with teamwaitexcuting. An "end"
 * action sets isover, and 0.1 s later Update routes the finish by replay flag and zhandoutype to
 * SGManager, PvpTeamManager or ZhandouMapManager.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ZhandouManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; methods here often go through _instance rather than this, which is the
    /// same object once Awake has run.
    /// </summary>
    public static ZhandouManager _instance;

    public GameObject allui;
    public UIRoot uir;
    /// <summary>
    /// Start of the turn countdown, set by SetJishiTime; UpdateShengyuTime counts seconds from it
    /// on the server-corrected clock.
    /// </summary>
    public DateTime jishitime;
    /// <summary>
    /// Offset added to DateTime.Now so local time lines up with the server stamp; it stays zero
    /// until CalChazhi runs.
    /// </summary>
    public TimeSpan chazhi;

    public GameObject wjcontainer;

    /// <summary>
    /// Every warrior built by Init or UpdateInit. Poscode lookups scan it in order and return the
    /// first match, so a second entry with the same poscode is never found.
    /// </summary>
    public List<ZhandouWujiangManager> wujiangs = new List<ZhandouWujiangManager>();
    /// <summary>
    /// Indexed in step with currenTeam.teammateUids by ShowDia; OnEnable hides all of them.
    /// </summary>
    public List<ZhandouDiaFrame> zhandoudias = new List<ZhandouDiaFrame>();
    /// <summary>
    /// Slot anchors. A warrior normally sits at poslist[poscode - 1], and the pvp view for team 2
    /// swaps the two halves (see Init), so the list needs an entry for every poscode the battle
    /// string uses.
    /// </summary>
    public List<GameObject> poslist = new List<GameObject>();
    /// <summary>
    /// pref is spawned for the viewer's own side and ePref for the other side; the matching
    /// attack-bar node is tinted blue or red to match.
    /// </summary>
    public GameObject pref;
    public GameObject ePref;

    /// <summary>
    /// Parent of the attack-bar nodes and the origin from which UpdateAt places each warrior's
    /// buffpos along x.
    /// </summary>
    public GameObject atzero;
    public GameObject atnodePref;

    /// <summary>
    /// Side the local player controls, parsed by Init; warrior teamcodes are compared with it to
    /// decide whose CP, targets and turn are shown.
    /// </summary>
    public int teamcode;
    /// <summary>
    /// Battle mode taken from the battle string in Init; most branches in this class switch on it.
    /// </summary>
    public string zhandoutype;

    /// <summary>
    /// Shared CP shown in the cp label. Init leaves it at 0 because the "0_" prefix puts 0 in field
    /// 0, and UpdateCP overwrites it from action payloads.
    /// </summary>
    public int cpower;

    public UILabel skill1;
    public UILabel skill1cd;

    public UILabel skill2;
    public UILabel skill2cd;

    public UILabel skill3;
    public UILabel skill3cd;

    public UILabel skillsp;
    public UILabel skillspcd;

    public UILabel skilldesc;
    public UILabel skilldescneedcp;

    public UILabel wujiangnamelabel;

    public UILabel cp;

    public UISprite skilldescframe;

    public UISprite wujianginfoframe;
    public GameObject zidongcelue;

    public UILabel youxianjihuo;
    public UILabel youxianfuzhu;

    /// <summary>
    /// Both are reset to 0 on enable and disable and appended after the strategy digit in
    /// GetNowWjZidongcelue; nothing else in this class writes them.
    /// </summary>
    public int ts;
    public int te;

    /// <summary>
    /// Warrior whose turn the UI shows. UpdateCP sets it to any acting warrior with teamcode below
    /// 10, and the empty-queue turn code dereferences it, so a CP update must have run before the
    /// first turn hand-off.
    /// </summary>
    public ZhandouWujiangManager nwj;

    /// <summary>
    /// Skill whose description is shown. UpdateZhandouUI chooses it and UpdateSkillClick reads its
    /// type to pick targets, so it must be set before that call.
    /// </summary>
    public ZhandouSkill nowskill;

    public UILabel booshp;
    public UISlider booshpslider;
    public GameObject booshpG;

    public UISlider bossatslider;

    public GameObject enemeyinfoDesc;

    public GameObject gongdatime;
    public UILabel gongdam;
    public UILabel gongdas;
    /// <summary>
    /// Moment the siege countdown started; Update subtracts the whole seconds since then from
    /// syshijian.
    /// </summary>
    public DateTime starttime = DateTime.Now;
    /// <summary>
    /// Remaining seconds at starttime; nowsyshijian is the live value recomputed every frame while
    /// gongdatime is visible.
    /// </summary>
    public int syshijian;

    public int nowsyshijian;

    public UILabel huiheshu;

    /// <summary>
    /// Gate for the action queue. Update calls ParseActionList only while it is false, and
    /// ParseActionList sets it true before dispatching, so any action type that does not clear it
    /// pauses the queue until another caller does.
    /// </summary>
    public bool isParsing;

    /// <summary>
    /// Length and elapsed time of a NoAnimparse pause; when pTimer passes pTime, Update clears
    /// isNoAnimPasre and isParsing together.
    /// </summary>
    public float pTime = 1f;
    public float pTimer;
    public bool isNoAnimPasre;

    /// <summary>
    /// Set by the "end" action; Update lets oTimer reach 0.1 s and then runs the finish logic once.
    /// </summary>
    public bool isover;

    public float oTimer;

    /// <summary>
    /// When set, Update refreshes the turn countdown and, after 0.5 s, calls WaitExcuting once and
    /// clears the flag.
    /// </summary>
    public bool isWaitExcuting;
    public float waitExcutingTimer;

    public UILabel sytime;

    public bool isjishiing;

    public GameObject taopaotip;
    public GameObject wintip;
    public UILabel taopaol;
    public UILabel winl;

    /// <summary>
    /// Set after a replay finishes and its result tips are shown; the next left mouse press closes
    /// the battle and returns to sggame.
    /// </summary>
    public bool ishuifangover;

    public GameObject zhanyinameui;
    public UISprite zhanyinameuiframe;
    public UILabel zhanyinameuiL;
    /// <summary>
    /// Banner state: while isshowingzhanyiname is set, Update grows the frame and holds the label
    /// for one second; ishiddeningzhanyiname then fades the panel out.
    /// </summary>
    public bool isshowingzhanyiname;
    public float showzhanyinametimer;

    public bool ishiddeningzhanyiname;

    /// <summary>
    /// Seconds the current skill description has been open; Update closes it at 3 s and
    /// ShowNowSkillDesc resets it.
    /// </summary>
    public float skilldesctimer;

    /// <summary>
    /// Set by StartChoose; Update drains zhandouchoosetimebar only while this is true and the bar
    /// is above 0.
    /// </summary>
    private bool isstartzhandouchoose;

    public GameObject chetuibtn;

    /// <summary>
    /// Latch: the first solo turn sets it and checks whether to open OpenZhiyekezhiInter; later
    /// turns skip the check.
    /// </summary>
    public bool isopenzhiyekezhi;

    public GameObject pvebossdmgGrid;
    public GameObject pvebossdmgPref;

    public GameObject pvebossdmgInter;

    public GameObject yincangdmgbtn;
    public UILabel yincangdmglabel;
    /// <summary>
    /// One entry per row in pvebossdmgGrid, kept in step with the grid by UpdatePveBossDmg.
    /// </summary>
    public List<PveBossDmgPref> pvebossdmgs = new List<PveBossDmgPref>();

    /// <summary>
    /// GetActionList with issetiscanetrue false sets issendwaitexcuting, and the next empty-queue
    /// pass then calls WaitExcuting once. isCanExcute allows one turn hand-off when the queue is
    /// empty and is cleared as soon as that hand-off starts.
    /// </summary>
    public bool issendwaitexcuting = false;
    public bool isCanExcute = false;
    /// <summary>
    /// zaa keeps the "end" action for the finish logic in Update; currentza is the action most
    /// recently taken from the queue.
    /// </summary>
    public ZhandouAction zaa;
    public ZhandouAction currentza;
    /// <summary>
    /// Strategy buttons, one per own slot. OnEnable binds entry i to the warrior at poscode i + 1
    /// (i + 6 for pvpjjc team 2) or hides it.
    /// </summary>
    public List<ZidongCelueClick> zdcls = new List<ZidongCelueClick>();

    public GameObject zidongbtn;
    public GameObject quxiaozidongbtn;

    /// <summary>
    /// World-space x distance covered by a full attack bar; Awake lowers it to 0.77 when the UI
    /// root is taller than 720.
    /// </summary>
    public float atnodedis = 0.93f;
    /// <summary>
    /// Decides whether a dead action with code 101 passes its text to the dialogue; Init computes
    /// it, and only pvezhanyi can make it true.
    /// </summary>
    public bool iszhanyidia = true;

    public UILabel hitspdl;
    public UILabel spdl1;
    public UILabel spdl2;

    public bool iszidong = false;

    public bool isqingbaoopen = false;

    public GameObject bossskilldesc;
    public UILabel bossskilldescname;
    public UILabel bossskilldescdesc;

    public GameObject nowskilldesc;
    public UILabel nowskilldescname;
    public UILabel nowskilldescdesc;

    public UILabel nowskillneedcp;

    public GameObject bossskillgrid;
    public GameObject bossskillpref;

    public UILabel bossname;

    public UILabel bosspro;

    public GameObject bossbuffgrid;
    public GameObject bossbuffpref;

    public GameObject lookupbossbtn;

    public GameObject bufGrid;
    public GameObject bufPref;

    public GameObject bossbuffdesc;

    public UISlider zhandouchoosetimebar;
    public UISprite zhandouchoosetimebarf;

    public GameObject zhandouchoosebg;

    public GameObject zhandouchoose3x1g;
    /// <summary>
    /// Option slots for the three-way and two-way popups; element 0 of each is pressed
    /// automatically when the choice timer runs out.
    /// </summary>
    public List<ZhanyishijianzhandouchoosePref> zhandouchoose3x1 = new List<ZhanyishijianzhandouchoosePref>();

    public GameObject zhandouchoose2x1g;
    public List<ZhanyishijianzhandouchoosePref> zhandouchoose2x1 = new List<ZhanyishijianzhandouchoosePref>();


    public GameObject dantiaocardsgrid;
    public GameObject dantiaocardspref;

    public GameObject dantiaocardsInter;

    /// <summary>
    /// Cards parsed from a dead action with code 117; the self and enemy buttons show only when
    /// their list is non-empty.
    /// </summary>
    public List<DantiaoCard> selfcards = new List<DantiaoCard>();
    public List<DantiaoCard> enemycards = new List<DantiaoCard>();

    public GameObject selfdantiaocardBtn;
    public GameObject enemydantiaocardBtn;

    public GameObject selfyuchenginter;
    public GameObject enemyyuchenginter;

    public GameObject selfyuchenggrid;
    public GameObject enemyyuchenggrid;
    public GameObject yuchengpref;

    /// <summary>
    /// Skill buttons in the order skill1, skill2, skill3, skillsp; UpdateZhandouUI indexes them 0
    /// to 3, so four entries are needed.
    /// </summary>
    public List<ZhandouSkillClick> skilclicks = new List<ZhandouSkillClick>();
    /// <summary>
    /// Warriors currently highlighted as selectable; ClearTarget closes each highlight and empties
    /// the list.
    /// </summary>
    public List<ZhandouWujiangManager> targetlist = new List<ZhandouWujiangManager>();

    /// <summary>
    /// Registers the singleton before any Start runs and shortens the attack-bar travel on tall
    /// layouts: with manualHeight 1080, a full bar moves 0.77 instead of 0.93.
    /// </summary>
    void Awake()
    {
        _instance = this;
        if (uir.manualHeight > 720)
        {
            atnodedis = 0.77f;
        }
    }

    void Start()
    {

    }

    /// <summary>
    /// Per-frame driver. Its blocks run in this order every frame: choice timer, description
    /// auto-close, banner animation, siege countdown, replay exit, wait-for-server timer, queue
    /// pump, finish handling.
    /// </summary>
    void Update()
    {
        if (isstartzhandouchoose && zhandouchoosetimebar.value > 0f)
        {
            // Drains 0.1 of the bar per second, so a full bar lasts about 10 s; the fill turns
            // green above 0.7, amber above 0.3 and red below that.
            zhandouchoosetimebar.value -= Time.deltaTime * 0.1f;

            if (zhandouchoosetimebar.value > 0.7f)
            {
                zhandouchoosetimebarf.color = new Color(0.01f, 1f, 0f);
            }
            else if (zhandouchoosetimebar.value > 0.3f)
            {
                zhandouchoosetimebarf.color = new Color(1f, 0.8f, 0f);
            }
            else
            {
                zhandouchoosetimebarf.color = new Color(1f, 0f, 0f);
            }

            // At 0.01 or less the bar is pinned to 0, which also stops this block from the next
            // frame through the value > 0 test. The first option of whichever popup group is
            // visible is then chosen on the player's behalf.
            if (zhandouchoosetimebar.value <= 0.01f)
            {
                zhandouchoosetimebar.value = 0f;
                if (zhandouchoose2x1g.activeInHierarchy)
                {
                    zhandouchoose2x1[0].OnClick();
                }
                else if (zhandouchoose3x1g.activeInHierarchy)
                {
                    zhandouchoose3x1[0].OnClick();
                }
            }
        }

        // Closes the current skill description after 3 s; ShowNowSkillDesc restarts the count when
        // another skill is shown.
        if (nowskilldesc.activeInHierarchy)
        {
            skilldesctimer += Time.deltaTime;
            if (skilldesctimer >= 3f)
            {
                skilldesctimer = 0f;
                CloseNowSkillDesc();
            }
        }

        if (isshowingzhanyiname)
        {
            // Grows the banner 5 px per frame, from the 52 px set by ShowZhanyiName up to 184
            // (about 27 frames), and only then reveals the label.
            if (zhanyinameuiframe.height < 184)
            {
                zhanyinameuiframe.height += 5;
            }
            else
            {
                if (!zhanyinameuiL.gameObject.activeInHierarchy)
                {
                    zhanyinameuiL.gameObject.SetActive(true);
                }
                // Holds the full banner for one second before switching to the fade stage.
                showzhanyinametimer += Time.deltaTime;
                if (showzhanyinametimer >= 1f)
                {
                    showzhanyinametimer = 0f;
                    isshowingzhanyiname = false;
                    ishiddeningzhanyiname = true;
                }
            }
        }
        if (ishiddeningzhanyiname)
        {
            if (zhanyinameui.GetComponent<UIPanel>().alpha > 0.1f)
            {
                // Fades 4 alpha units per second, so starting from 1 it passes the 0.1 cutoff in
                // about 0.23 s; alpha is then forced to 0 and ShowzhanyinameOver is called.
                zhanyinameui.GetComponent<UIPanel>().alpha -= 4f * Time.deltaTime;
            }
            else
            {
                zhanyinameui.GetComponent<UIPanel>().alpha = 0f;
                ishiddeningzhanyiname = false;
                ShowzhanyinameOver();
            }
        }

        if (gongdatime.activeInHierarchy)
        {
            // Remaining time is syshijian minus the whole seconds since starttime. Example:
            // syshijian 300 with 75 s elapsed gives 225, shown as minutes 3 and seconds 45. Once
            // the value is negative, % and / keep the sign, so -5 shows as 0 and -5.
            nowsyshijian = syshijian - (int)(System.DateTime.Now - starttime).TotalSeconds;
            int s1 = nowsyshijian % 60;
            int s2 = nowsyshijian / 60;
            gongdam.text = s2 + string.Empty;
            gongdas.text = s1 + string.Empty;
        }

        // Only after a replay has shown its result: any left click hides the tips, clears the
        // replay flag and swaps the battle view back to sggame.
        if (Input.GetMouseButtonDown(0) && ishuifangover)
        {
            ishuifangover = false;
            taopaotip.SetActive(false);
            wintip.SetActive(false);
            SGManager._instance.ishuifang = false;
            SGManager._instance.zhandou.SetActive(false);
            SGManager._instance.sggame.SetActive(true);
        }

        if (isWaitExcuting)
        {
            // The turn countdown is shown in team or pvp-team battles and in the four siege-style
            // modes listed; when isjishiing is false the label is blanked instead.
            if (SGManager._instance.currenTeam != null ||
                     SGManager._instance.currentPvpteam != null)
            {
                if (isjishiing)
                {
                    UpdateShengyuTime();
                }
                else
                {
                    sytime.text = string.Empty;
                }
            }
            else if (zhandoutype == "pvpjd" || zhandoutype == "pveboss" || 
                zhandoutype == "pvebagua" || zhandoutype == "pveyuanzheng")
            {
                if (isjishiing)
                {
                    UpdateShengyuTime();
                }
                else
                {
                    sytime.text = string.Empty;
                }
            }

            // Half a second after isWaitExcuting was raised, WaitExcuting sends teamwaitexcuting
            // once and the flag drops.
            waitExcutingTimer += Time.deltaTime;
            if (waitExcutingTimer > 0.5f)
            {
                waitExcutingTimer = 0;
                WaitExcuting();
                isWaitExcuting = false;
            }
        }

        // Pumps at most one action per frame. While an action is running, only the NoAnimparse
        // timer advances here; any other pause lasts until isParsing is cleared by another caller.
        if (!isParsing)
        {
            ParseActionList();
        }
        else
        {
            if (isNoAnimPasre)
            {
                pTimer += Time.deltaTime;
                if (pTimer > pTime)
                {
                    pTimer = 0;
                    isNoAnimPasre = false;
                    isParsing = false;
                }
            }
        }

        // Runs once, 0.1 s after the end action. It first closes the dialogue overlay if it is
        // open, then routes the finish by replay flag and zhandoutype.
        if (isover)
        {
            Debug.Log("overing");
            oTimer += Time.deltaTime;
            if (oTimer >= 0.1f)
            {
                oTimer = 0;
                isover = false;
                Debug.Log(1);
                if (SGManager._instance.dialogueInter.activeInHierarchy)
                {
                    DialogueManager._instance.GetComponent<UIPanel>().alpha = 0;
                    DialogueManager._instance.ishiddeing = false;
                    SGManager._instance.dialogueInter.SetActive(false);
                }

                if (SGManager._instance.ishuifang)
                {
                    // In a replay the end payload is underscore-separated: field 0 is the winner's
                    // name and an optional field 1 names a warrior that fled. "A_B" shows both
                    // tips, "A" shows only the win tip, and pvp replays never show the win tip.
                    string[] datas = zaa.bposanddmgandres.Split('_');
                    string wjname = datas[0];
                    string wjname1 = string.Empty;
                    if (datas.Length > 1)
                    {
                        wjname1 = datas[1];
                    }

                    if (wjname1 != string.Empty)
                    {
                        taopaotip.SetActive(true);
                        taopaol.text = wjname1 + "逃跑了!";
                    }
                    if (zhandoutype != "pvp")
                    {
                        wintip.SetActive(true);
                        winl.text = wjname + "胜利了!";
                    }

                    ishuifangover = true;
                }
                else
                {
                    if (zhandoutype == "pvp")
                    {
                        string overmsgs = string.Empty;
                        int ot = 0;
                        // Status "vic" picks team 1 and anything else picks team 2. The loop does
                        // not break, so the name passed on is that of the last warrior of that
                        // team in wujiangs.
                        if (zaa.status == "vic")
                        {//A队获胜
                            foreach (ZhandouWujiangManager wam in wujiangs)
                            {
                                if (wam.teamcode == 1)
                                {
                                    overmsgs = wam.zdwj.name;
                                    ot = wam.teamcode;
                                }
                            }
                        }
                        else
                        {//B队获胜
                            foreach (ZhandouWujiangManager wam in wujiangs)
                            {
                                if (wam.teamcode == 2)
                                {
                                    overmsgs = wam.zdwj.name;
                                    ot = wam.teamcode;
                                }
                            }
                        }

                        SGManager._instance.zhandou.SetActive(false);
                        SGManager._instance.sggame.SetActive(true);

                        PvpTeamManager._instance.currenzhanbao.UpdateShow(overmsgs, ot);

                        // Pvp team fights play one after another. While index is before the last
                        // entry of allinits, it advances and AddZB queues the next init and action
                        // strings; after the last one, FightOver is called. Example: with 3
                        // entries, index 1 moves to 2 and queues; index 2 ends the series.
                        Pvpteam pt = SGManager._instance.currentPvpteam;
                        if (pt.index < pt.allinits.Count - 1)
                        {
                            pt.index++;
                            PvpTeamManager._instance.iswillfight = true;
                            PvpTeamManager._instance.AddZB(SGManager._instance.currentPvpteam.allinits[SGManager._instance.currentPvpteam.index],
                                SGManager._instance.currentPvpteam.allactions[SGManager._instance.currentPvpteam.index]);
                        }
                        else
                        {
                            PvpTeamManager._instance.FightOver();
                        }
                    }
                    else if (zhandoutype == "xieli")
                    {
                        // Assist battles report completion locally and also send xielizhandouover
                        // to the server.
                        SGManager._instance.XieliZhandouOver();
                        SGGameManager._instance.SetAction2000("xielizhandouover", string.Empty);
                    }
                    else if (zhandoutype == "pvpjd" || zhandoutype == "pveboss" ||
                        zhandoutype == "pvebagua" || zhandoutype == "pveyuanzheng" || zhandoutype == "pvezhanyi")
                    {
                        // Siege, boss, bagua, expedition and campaign modes all finish through
                        // GongdajudianZhandouOver; pvpjjc goes the same way and also notifies the
                        // server.
                        SGManager._instance.GongdajudianZhandouOver();
                    }
                    else if (zhandoutype == "pvpjjc")
                    {
                        SGManager._instance.GongdajudianZhandouOver();
                        SGGameManager._instance.SetAction2000("pvpjjczhandouover", string.Empty); 
                    }
                    else
                    {
                        Debug.Log(2);
                        Debug.Log(zaa.at + "|" + zaa.type);
                        // Map battles: an at value of "mapovervic" marks a map win, and a deferred
                        // fightover pending on ZhandouMapManager is promoted before ZhandouOver
                        // runs.
                        if (zaa.at == "mapovervic")
                        {
                            ZhandouMapManager._instance.mapoverstr = "vic";
                        }
                        if (ZhandouMapManager._instance.isdelayfightover)
                        {
                            ZhandouMapManager._instance.isdelayfightover = false;
                            ZhandouMapManager._instance.isfightover = true;
                        }
                        SGManager._instance.ZhandouOver();
                        ZhandouMapManager._instance.vicordef = zaa.status;
                        // vicordef takes the end status. "vic" opens the victory dialogue; "bdef"
                        // and any other value set mapoverstr and play the matching dialogue line.
                        if (ZhandouMapManager._instance.vicordef == "vic")
                        {
                            ZhandouMapManager._instance.ZhandouOverDia();

                            // In a team battle where the local player is not the leader, a normal
                            // victory (not a map win) leaves the map waiting for the next team
                            // fight.
                            if (zaa.at != "mapovervic" && SGManager._instance.currenTeam != null && SGManager._instance.currenTeam.teamleaderUid != SGManager._instance.id)
                            {
                                ZhandouMapManager._instance.isteamwaitfighting = true;
                            }
                        }
                        else if (ZhandouMapManager._instance.vicordef == "bdef")
                        {
                            ZhandouMapManager._instance.mapoverstr = "bdef";
                            ZhandouMapManager._instance.SetDialogue(":溃败");
                            ZhandouMapManager._instance.ParseDialogue();
                        }
                        else
                        {
                            ZhandouMapManager._instance.mapoverstr = "def";
                            ZhandouMapManager._instance.SetDialogue(":全军溃败");
                            ZhandouMapManager._instance.ParseDialogue();
                        }
                        // The end action's skname can carry '|'-separated messages; each one is
                        // added to the map log.
                        if (zaa.skname != string.Empty)
                        {
                            string[] travels = zaa.skname.Split('|');
                            for (int i = 0; i < travels.Length; i++)
                            {
                                ZhandouMapManager._instance.AddMsg(travels[i], "r", 1, 1);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts the banner sequence that Update animates: the frame is reset to 52 px, the label
    /// hidden and the panel shown at full alpha. info is the full label text.
    /// </summary>
    public void ShowZhanyiName(string info)
    {
        zhanyinameuiL.text = info;
        zhanyinameuiframe.height = 52;
        zhanyinameui.SetActive(true);
        zhanyinameuiL.gameObject.SetActive(false);
        zhanyinameui.GetComponent<UIPanel>().alpha = 1f;
        isshowingzhanyiname = true;
    }
    /// <summary>
    /// Called by Update when the fade finishes; the body is empty, so the banner panel stays active
    /// at alpha 0.
    /// </summary>
    public void ShowzhanyinameOver()
    {
        
    }

    /// <summary>
    /// The automatic strategy panel never appears in pvp or during a replay.
    /// </summary>
    public void ShowZidongcelue()
    {
        if (zhandoutype != "pvp" && !SGManager._instance.ishuifang)
        {
            zidongcelue.SetActive(true);
        }
    }

    /// <summary>
    /// Clears per-battle state when the battle view is hidden, so the next OnEnable starts with an
    /// empty queue and warrior list; the warrior GameObjects themselves are destroyed in OnEnable.
    /// </summary>
    void OnDisable()
    {
        selfyuchenginter.SetActive(false);
        enemyyuchenginter.SetActive(false);
        selfdantiaocardBtn.SetActive(false);
        enemydantiaocardBtn.SetActive(false);

        Debug.Log("ondisable");
        // Resets the two priority labels to the same placeholder text OnEnable uses.
        youxianfuzhu.text = "无";
        youxianjihuo.text = "无";
        te = 0;
        ts = 0;
        zdactionList.Clear();

        wujiangs.Clear();

        isjishiing = false;
        isParsing = false;
        isover = false;
        Debug.Log("k3");
    }

    /// <summary>
    /// Toggles the damage ranking panel and swaps the button label between its two texts.
    /// </summary>
    public void OnClickYincangOrZhanshiDmg()
    {
        if (pvebossdmgInter.activeInHierarchy)
        {
            pvebossdmgInter.SetActive(false);
            yincangdmglabel.text = "展示";
        }
        else
        {
            pvebossdmgInter.SetActive(true);
            yincangdmglabel.text = "隐藏";
        }
    }

    /// <summary>
    /// Matches the third comma-separated field of info against each row's mname label; for example
    /// "x,y,Name,1200" finds the row showing Name. Returns null if no row matches; info with fewer
    /// than three fields throws IndexOutOfRangeException.
    /// </summary>
    public PveBossDmgPref GetDmgPref(string info)
    {
        string[] ss = info.Split(',');
        foreach (PveBossDmgPref v in pvebossdmgs)
        {
            if (v.mname.text == ss[2])
            {
                return v;
            }
        }
        return null;
    }

    /// <summary>
    /// Rebuilds the grid only when the row count changes: with 3 rows on screen and 4 entries
    /// received, all 3 are destroyed and 4 created. With equal counts, each entry updates the row
    /// with the same name, and entries without a matching row are ignored.
    /// </summary>
    public void UpdatePveBossDmg(string[] infos)
    {
        if (pvebossdmgs.Count != infos.Length)
        {
            pvebossdmgs.Clear();
            for (int i = pvebossdmgGrid.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(pvebossdmgGrid.transform.GetChild(i).gameObject);
            }

            foreach (string s in infos)
            {
                Debug.Log(s);
                GameObject pvb = NGUITools.AddChild(pvebossdmgGrid, pvebossdmgPref);
                pvb.GetComponent<PveBossDmgPref>().UpdateShow(s);
                pvebossdmgs.Add(pvb.GetComponent<PveBossDmgPref>());
            }

            // repositionNow makes UIGrid lay out the new rows on its next update.
            pvebossdmgGrid.GetComponent<UIGrid>().repositionNow = true;
        }
        else
        {
            foreach (string s in infos)
            {
                PveBossDmgPref n = GetDmgPref(s);
                if (n!= null)
                {
                    n.UpdateShow(s);
                }
            }
        }
    }

    /// <summary>
    /// Entry point for every battle. It resets labels and flags, destroys the previous warriors and
    /// attack-bar nodes, parses the new battle string, sets up timers and strategy buttons, then
    /// queues the opening actions. Init must run before the timer and zdcls blocks, because they
    /// read zhandoutype and wujiangs.
    /// </summary>
    void OnEnable()
    {
        youxianfuzhu.text = "无";
        youxianjihuo.text = "无";
        te = 0;
        ts = 0;

        zidongcelue.SetActive(false);

        enemeyinfoDesc.SetActive(false);

        // The speed label reflects zonghitspd: exactly 0.5 gets the normal text and any other
        // value the fast text, matching the two values ChangeSpd sets.
        if (SGManager._instance.zonghitspd == 0.5f)
        {
            hitspdl.text = "正常";
        }
        else
        {
            hitspdl.text = "倍速";
        }

        if (SGManager._instance.iszidong)
        {
            zidongbtn.SetActive(false);
            quxiaozidongbtn.SetActive(true);
        }
        else
        {
            zidongbtn.SetActive(true);
            quxiaozidongbtn.SetActive(false);
        }

        wintip.SetActive(false);
        taopaotip.SetActive(false);
        for (int i = 0; i < zhandoudias.Count; i++)
        {
            zhandoudias[i].gameObject.SetActive(false);
        }

        isjishiing = false;

        // Removes the old attack-bar nodes and warrior objects. Destroy only takes effect at the
        // end of the frame, while wujiangs is cleared right away below, so lookups stop seeing
        // them at once.
        for (int i = atzero.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(atzero.transform.GetChild(i).gameObject);
        }

        for (int i = wjcontainer.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(wjcontainer.transform.GetChild(i).gameObject);
        }

        isover = false;
        zdactionList.Clear();
        wujiangs.Clear();
        isParsing = false;
        Debug.Log("k33");

        // Opens the dialogue overlay at full alpha with empty text before the battle string is
        // parsed.
        SGManager._instance.dialogueInter.SetActive(true);
        SGManager._instance.dialogueInter.GetComponent<UIPanel>().alpha = 1;
        DialogueManager._instance.SetDialogue(string.Empty);

        Init(SGManager._instance.zhandoustr);

        gongdatime.SetActive(false);
        pvebossdmgInter.SetActive(false);
        yincangdmgbtn.SetActive(false);

        // Only solo battles (no current team) in the four siege-style modes get a remaining-time
        // clock; the boss and expedition modes also get the damage ranking.
        if (SGManager._instance.currenTeam == null)
        {
            if (zhandoutype == "pvpjd" || zhandoutype == "pveboss" || 
                zhandoutype == "pvebagua" || zhandoutype == "pveyuanzheng")
            {
                if (zhandoutype == "pveboss" || zhandoutype == "pveyuanzheng")
                {
                    pvebossdmgInter.SetActive(true);
                    yincangdmgbtn.SetActive(true);
                }
                else
                {
                    pvebossdmgInter.SetActive(false);
                    yincangdmgbtn.SetActive(false);
                }

                if (SGManager._instance.ishuifang)
                {
                    sytime.gameObject.SetActive(false);
                }
                else
                {
                    if (zhandoutype == "pveyuanzheng")
                    {
                        // Remaining time is the seconds stored on LianmengManager minus the
                        // seconds since its stamp. Example: 600 stored and 45 s since the stamp
                        // gives syshijian 555. starttime is reset so Update counts down from now.
                        syshijian = LianmengManager._instance.yuanzhengshengyusecond - (int)(System.DateTime.Now - LianmengManager._instance.yuanzhengsttime).TotalSeconds;
                        starttime = System.DateTime.Now;
                        sytime.gameObject.SetActive(true);
                        gongdatime.SetActive(true);
                    }
                    else
                    {
                        syshijian = LianmengManager._instance.shengyusecond - (int)(System.DateTime.Now - LianmengManager._instance.sydttime).TotalSeconds;
                        starttime = System.DateTime.Now;
                        sytime.gameObject.SetActive(true);
                        gongdatime.SetActive(true);
                        // Bagua keeps the sytime label but hides the minute-and-second clock.
                        if (zhandoutype == "pvebagua" || zhandoutype == "pvpjjc")
                        {
                            gongdatime.SetActive(false);
                        }
                    }
                    
                }
            }
            else if (zhandoutype == "pvpjjc")
            {
                sytime.gameObject.SetActive(true);
            }
            else
            {
                sytime.gameObject.SetActive(false);
            }
        }
        else
        {
            Debug.Log("5---------------------");
            sytime.gameObject.SetActive(true);
        }

        // Strategy buttons are bound only outside pvp and replays. A pvpjjc player on team 2 looks
        // up poscodes from 6 upward, because that team's warriors occupy the second half of the
        // slots.
        if (zhandoutype != "pvp" && !SGManager._instance.ishuifang)
        {
            if (zhandoutype == "pvpjjc")
            {
                if (teamcode == 1)
                {
                    for (int i = 0; i < zdcls.Count; i++)
                    {
                        // Button i shows only when a warrior sits at poscode i + 1 and SGManager
                        // knows a Wujiang with the same id; otherwise it is hidden.
                        ZhandouWujiang vs = GetwujiangByposcode(i + 1);
                        if (vs != null)
                        {
                            Wujiang w = SGManager._instance.GetWujiangById(vs.id);
                            if (w != null)
                            {
                                zdcls[i].gameObject.SetActive(true);
                                zdcls[i].Init(w);
                            }
                            else
                            {
                                zdcls[i].gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            zdcls[i].gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < zdcls.Count; i++)
                    {
                        ZhandouWujiang vs = GetwujiangByposcode(i + 6);
                        if (vs != null)
                        {
                            Wujiang w = SGManager._instance.GetWujiangById(vs.id);
                            if (w != null)
                            {
                                zdcls[i].gameObject.SetActive(true);
                                zdcls[i].Init(w);
                            }
                            else
                            {
                                zdcls[i].gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            zdcls[i].gameObject.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < zdcls.Count; i++)
                {
                    ZhandouWujiang vs = GetwujiangByposcode(i + 1);
                    if (vs != null)
                    {
                        Wujiang w = SGManager._instance.GetWujiangById(vs.id);
                        if (w != null)
                        {
                            zdcls[i].gameObject.SetActive(true);
                            zdcls[i].Init(w);
                        }
                        else
                        {
                            zdcls[i].gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        zdcls[i].gameObject.SetActive(false);
                    }
                }
            }
        }

        Debug.Log(SGManager._instance.GetDaojuNumByName("教学"));
        Debug.Log(SGManager._instance.ishuifang);
        // Opening actions come from zhandouactions for replays and pvp, from zhandoustartaction
        // for server-driven modes, and from the map's delayed action otherwise. The last two
        // sources are emptied after use so they cannot be queued twice.
        if (SGManager._instance.ishuifang)
        {
            chetuibtn.SetActive(false);
            booshpG.SetActive(false);
            GetActionList(SGManager._instance.zhandouactions);
        }
        else
        {
            if (zhandoutype == "pvp")
            {
                chetuibtn.SetActive(false);
                booshpG.SetActive(false);
                GetActionList(SGManager._instance.zhandouactions);
            }
            else
            {
                Debug.Log(SGManager._instance.GetDaojuNumByName("教学"));
                chetuibtn.SetActive(true);

                booshpG.SetActive(true);
                // A boss at poscode 6 keeps the boss bar and builds its skill row; a non-boss
                // there hides the bar. With no warrior at 6, the bar stays visible from the line
                // above.
                ZhandouWujiang zwj = GetwujiangByposcode(6);
                if (zwj != null)
                {
                    if (zwj.isboss)
                    {
                        booshpG.SetActive(true);
                        InitBossSkill();
                    }
                    else
                    {
                        booshpG.SetActive(false);
                    }
                }

                if (zhandoutype == "xieli" || zhandoutype == "pvpjd" || 
                    zhandoutype == "pveboss" || zhandoutype == "pvebagua" ||
                    zhandoutype == "pveyuanzheng" || zhandoutype == "pvezhanyi" ||
                    zhandoutype == "pvpjjc")
                {
                    // Of these server-driven modes, only xieli, pvpjd and pveboss end with the
                    // retreat button hidden.
                    chetuibtn.SetActive(false);
                    if (zhandoutype == "pvebagua" || 
                        zhandoutype == "pveyuanzheng" ||
                        zhandoutype == "pvezhanyi" ||
                        zhandoutype == "pvpjjc")
                    {
                        chetuibtn.SetActive(true);
                    }
                    GetActionList(SGManager._instance.zhandoustartaction);
                    SGManager._instance.zhandoustartaction = string.Empty;
                }
                else
                {
                    GetActionList(ZhandouMapManager._instance.delayaction);
                    ZhandouMapManager._instance.delayaction = string.Empty;
                    ZhandouMapManager._instance.diastatus = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// Returns the ZhandouWujiang data, not the manager, of the first warrior at poscode, or null;
    /// GetZDWJMByPoscode returns the manager instead.
    /// </summary>
    public ZhandouWujiang GetwujiangByposcode(int poscode)
    {
        foreach (ZhandouWujiangManager w in wujiangs)
        {
            Console.WriteLine(w.name + "|" + w.poscode);
            if (w.poscode == poscode)
            {
                return w.zdwj;
            }
        }
        return null;
    }

    /// <summary>
    /// Shows a chat message above the slot whose index in currenTeam.teammateUids matches the
    /// sender. It needs a current team, and zhandoudias needs an entry for every teammate index.
    /// </summary>
    public void ShowDia(Message m)
    {
        Debug.Log(m.content);
        for (int i = 0; i < SGManager._instance.currenTeam.teammateUids.Length; i++)
        {
            if (m.fromUserId == SGManager._instance.currenTeam.teammateUids[i])
            {
                _instance.zhandoudias[i].Init(new Friend(m));
                _instance.zhandoudias[i].ShowDia(m.content);
            }
        }
    }

    /// <summary>
    /// Counts down from 61 by subtracting the seconds since jishitime on the server-corrected
    /// clock; for example, 16 s elapsed shows "45". Past 61 s the text goes negative.
    /// </summary>
    public void UpdateShengyuTime()
    {
        DateTime nowtime = DateTime.Now.Add(chazhi);
        int nowsecond = (int)(nowtime - jishitime).TotalSeconds;
        
            sytime.text = (61 - nowsecond).ToString();
    }

    /// <summary>
    /// The stamp is parsed as whole seconds: times 10000 ticks per ms and 1000 ms per s. So "90"
    /// gives 900000000 ticks, 90 s after 1970-01-01 shifted to local time by TimeZone. A
    /// non-numeric string makes long.Parse throw FormatException.
    /// </summary>
    public void SetJishiTime(string jishitimechuo)
    {
        long time1 = (long.Parse(jishitimechuo) * 10000 * 1000);
        System.DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        System.TimeSpan toNow = new System.TimeSpan(time1);
        DateTime dateTimeResult = dateTimeStart.Add(toNow);

        jishitime = dateTimeResult;
    }

    /// <summary>
    /// Server time minus client time from the server's stamp, as TeamManager.CalChazhi computes
    /// it. UpdateShengyuTime adds it to DateTime.Now.
    /// </summary>
    public void CalChazhi(string bztimechuo)
    {
        long nowtimel = SGManager._instance.JavaTimeStampStr2DotNetTimeStampLong(bztimechuo);
        DateTime bztime = new DateTime(nowtimel, DateTimeKind.Local);
        chazhi = bztime - DateTime.Now;
    }

    /// <summary>
    /// Pending actions, consumed from index 0 by ParseActionList; GetActionList appends to it, and
    /// OnEnable and OnDisable empty it.
    /// </summary>
    public List<ZhandouAction> zdactionList = new List<ZhandouAction>();

    /// <summary>
    /// Sends teamwaitexcuting to the server. It is called when the local side has nothing to decide
    /// this turn, or after a decision has been shown or sent.
    /// </summary>
    public void WaitExcuting()
    {
        SGGameManager._instance.SetAction2000("teamwaitexcuting", string.Empty);
    }

    /// <summary>
    /// Splits the script on '$' and appends one ZhandouAction per piece; an empty string still
    /// yields one piece. Outside replays and pvp it arms either an immediate turn hand-off
    /// (isCanExcute) or a single teamwaitexcuting (issendwaitexcuting) for when the queue drains.
    /// </summary>
    public void GetActionList(string s, bool issetiscanetrue = true)
    {
        string[] bb = s.Split('$');
        foreach (string st in bb)
        {
            zdactionList.Add(new ZhandouAction(st));
        }
        if (!SGManager._instance.ishuifang && zhandoutype != "pvp")
        {
            if (issetiscanetrue)
            {
                isCanExcute = true;
            }
            else
            {
                issendwaitexcuting = true;
            }
        }
    }

    /// <summary>
    /// Parses the battle string and spawns warriors. With the "0_" prefix, field 0 becomes cpower
    /// (0), field 1 teamcode and field 2 zhandoutype. Example: "1_pve_a_b_W1_W2" gives teamcode 1,
    /// type pve, and warriors read from strs[5], that is W1 and W2.
    /// </summary>
    public void Init(string ss)
    {
        Debug.Log(ss);
        string addt = "0_" + ss;
        string[] strs = addt.Split('_');
        teamcode = int.Parse(strs[1]);
        cpower = int.Parse(strs[0]);
        zhandoutype = strs[2];

        // Only pvezhanyi can turn the mid-battle dialogue on. It stays off while piannow is below
        // the item count for the first literal key, or when the difficulty label reads either of
        // the two listed texts. Otherwise it turns on only when zhangjienow exceeds the count
        // stored for that key joined with piannow.
        if (zhandoutype == "pvezhanyi")
        {
            if (SGManager._instance.piannow < SGManager._instance.GetDaojuNumByName("战役"))
            {
                iszhanyidia = false;
                Debug.Log(SGManager._instance.piannow + "-" + SGManager._instance.GetDaojuNumByName("战役"));
            }
            else
            {
                int bqs = SGManager._instance.zhangjienow;
                Debug.Log(SGGameManager._instance.zynandul.text);
                if (SGGameManager._instance.zynandul.text == "精锐")
                {
                    iszhanyidia = false;
                }
                else if (SGGameManager._instance.zynandul.text == "英雄")
                {
                    iszhanyidia = false;
                }
                else
                {
                    Debug.Log(bqs + "--" + SGManager._instance.GetDaojuNumByName("战役" + SGManager._instance.piannow));
                    if (bqs <= SGManager._instance.GetDaojuNumByName("战役" + SGManager._instance.piannow))
                    {
                        iszhanyidia = false;
                    }
                    else
                    {
                        iszhanyidia = true;
                    }
                }
            }
        }
        else
        {
            iszhanyidia = false;
        }

        // These modes split again with "0___", which shifts the same fields two places right.
        // teamcode is read from strs[3], still the first field of ss, and the warrior loop at
        // index 5 now starts right after the type. Example: "2_pveboss_W1" gives
        // ["0","","","2","pveboss","W1"].
        if (zhandoutype == "xieli")
        {
            addt = "0___" + ss;
            strs = addt.Split('_');
            teamcode = int.Parse(strs[3]);
            cpower = int.Parse(strs[0]);
        }
        else if (zhandoutype == "pvpjd" || zhandoutype == "pveboss" || 
            zhandoutype == "pvebagua" || zhandoutype == "pveyuanzheng" || zhandoutype == "pvezhanyi")
        {
            addt = "0___" + ss;
            strs = addt.Split('_');
            teamcode = int.Parse(strs[3]);
            cpower = int.Parse(strs[0]);
        }

        
        Debug.Log(zhandoutype);
        Debug.Log(addt);
        InitUI();

        if (zhandoutype == "pveyuanzheng")
        {
            huiheshu.gameObject.SetActive(true);
            huiheshu.text = "当前回合数:0";
        }
        else
        {
            huiheshu.gameObject.SetActive(false);
        }

        // pvp and pvpjjc read warriors from strs[3], the first field after the type.
        if (zhandoutype == "pvp" || zhandoutype == "pvpjjc")
        {
            for (int i = 3; i < strs.Length; i++)
            {
                ZhandouWujiang zw = new ZhandouWujiang(strs[i]);
                GameObject no = null;
                // Each warrior gets an attack-bar node under atzero labelled with its name; the
                // node's colour tells the sides apart.
                GameObject n1 = NGUITools.AddChild(atzero, atnodePref);
                n1.transform.GetChild(0).GetComponent<UILabel>().text = zw.name;

                if (teamcode == 1)
                {
                    // For a viewer on team 1, team 1 warriors use pref and a blue node, everyone
                    // else ePref and a red node, and slots follow poscode directly.
                    if (zw.teamcode == 1)
                    {
                        no = NGUITools.AddChild(wjcontainer, pref);
                        n1.GetComponent<UISprite>().color = new Color(0.4f, 0.85f, 1f, 1f);
                    }
                    else
                    {
                        no = NGUITools.AddChild(wjcontainer, ePref);
                        n1.GetComponent<UISprite>().color = new Color(1f, 0.55f, 0.55f, 1f);
                    }
                    ZhandouWujiangManager zm = no.GetComponent<ZhandouWujiangManager>();
                    zm.pos = poslist[zw.poscode - 1];
                    zm.poscode = zw.poscode;
                    zm.teamcode = zw.teamcode;
                    zm.zdwj = zw;
                    zm.Init();
                    zm.atnode = n1;
                    // buffpos starts at the node's spawn position; UpdateAt later moves it along
                    // the bar.
                    zm.buffpos = zm.atnode.transform.position;
                    zm.istongbubuffatnod = true;
                    wujiangs.Add(zm);
                    // Warriors already dead in the battle string are spawned and then switched to
                    // the dead state.
                    if (zw.status == "dead")
                    {
                        zm.Dead();
                    }
                }
                else
                {
                    // For a viewer on team 2 the prefabs are swapped, so the viewer's own warriors
                    // use pref and a blue node.
                    if (zw.teamcode == 2)
                    {
                        no = NGUITools.AddChild(wjcontainer, pref);
                        n1.GetComponent<UISprite>().color = new Color(0.4f, 0.85f, 1f, 1f);
                    }
                    else
                    {
                        no = NGUITools.AddChild(wjcontainer, ePref);
                        n1.GetComponent<UISprite>().color = new Color(1f, 0.55f, 0.55f, 1f);
                    }
                    ZhandouWujiangManager zm = no.GetComponent<ZhandouWujiangManager>();
                    // Slots are mirrored: poscodes 1 to 5 use poslist 5 to 9, and poscodes 6 to 10
                    // use 0 to 4. For example, poscode 2 sits at poslist[6] and poscode 7 at
                    // poslist[1]; a poscode above 10 leaves zm.pos at its prefab value.
                    if (zw.poscode <= 5)
                    {
                        zm.pos = poslist[zw.poscode - 1 + 5];
                    }
                    else if (zw.poscode <= 10)
                    {
                        zm.pos = poslist[zw.poscode - 1 - 5];
                    }
                    zm.poscode = zw.poscode;
                    zm.teamcode = zw.teamcode;
                    zm.zdwj = zw;
                    zm.Init();
                    zm.atnode = n1;
                    zm.buffpos = zm.atnode.transform.position;
                    zm.istongbubuffatnod = true;
                    wujiangs.Add(zm);
                    if (zw.status == "dead")
                    {
                        zm.Dead();
                    }
                }
            }
        }
        else
        {
            // Other modes read warriors from strs[5]; a mode outside both lists below parses each
            // warrior but spawns nothing.
            for (int i = 5; i < strs.Length; i++)
            {
                ZhandouWujiang zw = new ZhandouWujiang(strs[i]);
                if (zhandoutype == "pve" || zhandoutype == "tve" || zhandoutype == "xieli" || 
                    zhandoutype == "pveboss" || zhandoutype == "pvebagua" || zhandoutype == "pveyuanzheng" ||
                    zhandoutype == "pvezhanyi")
                {
                    GameObject no = null;
                    GameObject n1 = NGUITools.AddChild(atzero, atnodePref);
                    n1.transform.GetChild(0).GetComponent<UILabel>().text = zw.name;

                    // In these pve-like modes, a teamcode below 10 marks the player's side and 10
                    // or more the enemy side.
                    if (zw.teamcode < 10)
                    {
                        no = NGUITools.AddChild(wjcontainer, pref);
                        n1.GetComponent<UISprite>().color = new Color(0.4f, 0.85f, 1f, 1f);
                    }
                    else
                    {
                        no = NGUITools.AddChild(wjcontainer, ePref);
                        n1.GetComponent<UISprite>().color = new Color(1f, 0.55f, 0.55f, 1f);
                    }
                    ZhandouWujiangManager zm = no.GetComponent<ZhandouWujiangManager>();
                    zm.pos = poslist[zw.poscode - 1];
                    zm.poscode = zw.poscode;
                    zm.teamcode = zw.teamcode;
                    zm.zdwj = zw;
                    zm.Init();
                    zm.atnode = n1;
                    zm.buffpos = zm.atnode.transform.position;
                    zm.istongbubuffatnod = true;
                    wujiangs.Add(zm);
                    if (zw.status == "dead")
                    {
                        zm.Dead();
                    }
                }
                else if (zhandoutype == "pvpzd" || zhandoutype == "pvpjd" || zhandoutype == "pvpjjc")
                { 
                    // In this branch only teamcode 1 gets the own-side prefab and blue node,
                    // whatever the viewer's teamcode is.
                    GameObject no = null;
                    GameObject n1 = NGUITools.AddChild(atzero, atnodePref);
                    n1.transform.GetChild(0).GetComponent<UILabel>().text = zw.name;

                    if (zw.teamcode == 1)
                    {
                        no = NGUITools.AddChild(wjcontainer, pref);
                        n1.GetComponent<UISprite>().color = new Color(0.4f, 0.85f, 1f, 1f);
                    }
                    else
                    {
                        no = NGUITools.AddChild(wjcontainer, ePref);
                        n1.GetComponent<UISprite>().color = new Color(1f, 0.55f, 0.55f, 1f);
                    }
                    ZhandouWujiangManager zm = no.GetComponent<ZhandouWujiangManager>();
                    zm.pos = poslist[zw.poscode - 1];
                    zm.poscode = zw.poscode;
                    zm.teamcode = zw.teamcode;
                    zm.zdwj = zw;
                    zm.Init();
                    zm.atnode = n1;
                    zm.buffpos = zm.atnode.transform.position;
                    zm.istongbubuffatnod = true;
                    wujiangs.Add(zm);
                    if (zw.status == "dead")
                    {
                        zm.Dead();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Replaces warriors mid-battle. poss lists underscore-separated poscodes whose manager, attack
    /// node and GameObject are removed; info lists new warriors, spawned by the same rules as
    /// Init's non-pvp branch. Example: poss "6_7" and info "W" removes slots 6 and 7 and adds W.
    /// </summary>
    public void UpdateInit(string info, string poss)
    {
        string[] strs2 = poss.Split('_');
        // An empty poss is skipped, because splitting it gives one empty piece that int.Parse
        // would reject.
        if (poss != string.Empty)
        {
            foreach (string s in strs2)
            {
                ZhandouWujiangManager zm = GetZDWJMByPoscode(int.Parse(s));
                if (zm != null)
                {
                    wujiangs.Remove(zm);
                    Destroy(zm.atnode);
                    Destroy(zm.gameObject);
                }
            }
        }

        Debug.Log(info);

        string[] strs = info.Split('_');

        // An empty info means removal only.
        if (info == string.Empty)
        {
            return;
        }

        

        for (int i = 0; i < strs.Length; i++)
        {
            ZhandouWujiang zw = new ZhandouWujiang(strs[i]);
            if (zhandoutype == "pve" || zhandoutype == "tve" || zhandoutype == "xieli" || 
                zhandoutype == "pveboss" || zhandoutype == "pvebagua" || zhandoutype == "pveyuanzheng" ||
                zhandoutype == "pvezhanyi")
            {
                GameObject no = null;
                GameObject n1 = NGUITools.AddChild(atzero, atnodePref);
                n1.transform.GetChild(0).GetComponent<UILabel>().text = zw.name;
                if (zw.teamcode < 10)
                {
                    no = NGUITools.AddChild(wjcontainer, pref);
                    n1.GetComponent<UISprite>().color = new Color(0.4f, 0.85f, 1f, 1f);
                }
                else
                {
                    no = NGUITools.AddChild(wjcontainer, ePref);
                    n1.GetComponent<UISprite>().color = new Color(1f, 0.55f, 0.55f, 1f);
                }
                ZhandouWujiangManager zm = no.GetComponent<ZhandouWujiangManager>();
                zm.pos = poslist[zw.poscode - 1];
                zm.poscode = zw.poscode;
                zm.teamcode = zw.teamcode;
                zm.zdwj = zw;
                zm.Init();
                zm.atnode = n1;
                zm.buffpos = zm.atnode.transform.position;
                zm.istongbubuffatnod = true;
                wujiangs.Add(zm);
                if (zw.status == "dead")
                {
                    zm.Dead();
                }
            }
            else if (zhandoutype == "pvpzd" || zhandoutype == "pvpjd" || zhandoutype == "pvpjjc")
            {
                GameObject no = null;
                GameObject n1 = NGUITools.AddChild(atzero, atnodePref);
                n1.transform.GetChild(0).GetComponent<UILabel>().text = zw.name;
                if (zw.teamcode == 1)
                {
                    no = NGUITools.AddChild(wjcontainer, pref);
                    n1.GetComponent<UISprite>().color = new Color(0.4f, 0.85f, 1f, 1f);
                }
                else
                {
                    no = NGUITools.AddChild(wjcontainer, ePref);
                    n1.GetComponent<UISprite>().color = new Color(1f, 0.55f, 0.55f, 1f);
                }
                ZhandouWujiangManager zm = no.GetComponent<ZhandouWujiangManager>();
                zm.pos = poslist[zw.poscode - 1];
                zm.poscode = zw.poscode;
                zm.teamcode = zw.teamcode;
                zm.zdwj = zw;
                zm.Init();
                zm.atnode = n1;
                zm.buffpos = zm.atnode.transform.position;
                zm.istongbubuffatnod = true;
                wujiangs.Add(zm);
                if (zw.status == "dead")
                {
                    zm.Dead();
                }
            }
        }
    }

    /// <summary>
    /// Returns the manager of the first warrior at posc, or null; callers that use the result
    /// directly need a warrior at posc.
    /// </summary>
    public ZhandouWujiangManager GetZDWJMByPoscode(int posc)
    {
        foreach (ZhandouWujiangManager n in wujiangs)
        {
            if (n.poscode == posc)
            {
                return n;
            }
        }
        return null;
    }

    /// <summary>
    /// Same lookup as GetZDWJMByPoscode but returns that warrior's attack-bar node.
    /// </summary>
    public GameObject GetatnodMByPoscode(int posc)
    {
        foreach (ZhandouWujiangManager n in wujiangs)
        {
            if (n.poscode == posc)
            {
                return n.atnode;
            }
        }
        return null;
    }

    /// <summary>
    /// Counts living teammates of zw; zw itself is left out by reference comparison.
    /// </summary>
    public int GetFriendsNum(ZhandouWujiang zw)
    {
        int sumf = 0;
        foreach (ZhandouWujiangManager zwm in wujiangs)
        {
            if (zwm.zdwj.IsTeamMate(zw) && zwm.zdwj.status == "normal")
            {//队友存活都算
                if (zwm.zdwj != zw)
                {//并且不是自己
                    sumf++;
                }
            }
        }
        return sumf;
    }

    /// <summary>
    /// Returns the largest dmg, not a sum, among living teammates' skill2 and skillsp whose
    /// smalltype equals zhtype or "strdefspdcrt". Example: a matching skill2 of 10 and an
    /// "strdefspdcrt" skillsp of 15 give 15; no match gives 0.
    /// </summary>
    public int GetZhihui(ZhandouWujiang zw, string zhtype)
    {
        int sumc = 0;
        foreach (ZhandouWujiangManager zwm in wujiangs)
        {
            if (zwm.zdwj.IsTeamMate(zw) && zwm.zdwj.status == "normal")
            {//队友存活都算
                if (zwm.zdwj.skill2.smalltype == zhtype || zwm.zdwj.skill2.smalltype == "strdefspdcrt")
                {
                    if (zwm.zdwj.skill2.dmg > sumc)
                    {
                        sumc = zwm.zdwj.skill2.dmg;
                    }
                }
                if (zwm.zdwj.skillsp.smalltype == zhtype || zwm.zdwj.skillsp.smalltype == "strdefspdcrt")
                {
                    if (zwm.zdwj.skillsp.dmg > sumc)
                    {
                        sumc = zwm.zdwj.skillsp.dmg;
                    }
                }
            }
        }
        return sumc;
    }

    /// <summary>
    /// Returns the largest skillsp dmg among living warriors that are not zw's teammates and whose
    /// skillsp is named sn; 0 when there are none.
    /// </summary>
    public int GetEnemyZhihui(ZhandouWujiang zw, string sn)
    {
        int sumc = 0;
        foreach (ZhandouWujiangManager zwm in wujiangs)
        {
            if (!zwm.zdwj.IsTeamMate(zw) && zwm.zdwj.status == "normal")
            {
                if (zwm.zdwj.skillsp.skillname == sn)
                {
                    if (zwm.zdwj.skillsp.dmg > sumc)
                    {
                        sumc = zwm.zdwj.skillsp.dmg;
                    }
                }
            }
        }
        return sumc;
    }

    /// <summary>
    /// at holds '|'-separated "poscode+bar" pairs, with bar in millionths. Example: "3+750000" sets
    /// atbar 750000, atvalue 0.75 and buffpos 0.75 × 0.93 = 0.6975 right of atzero. Poscode 6 also
    /// drives the boss attack slider.
    /// </summary>
    public void UpdateAt(ZhandouAction za)
    {
        string[] ss = za.at.Split('|');
        for (int i = 0; i < ss.Length; i++)
        {
            string[] s2 = ss[i].Split('+');
            float fuat = (int.Parse(s2[1]) / 1000000.0f);
            ZhandouWujiangManager wm = GetZDWJMByPoscode(int.Parse(s2[0]));
            wm.zdwj.atbar = int.Parse(s2[1]);
            wm.atvalue = fuat;
            wm.buffpos = atzero.transform.position + new Vector3(fuat * atnodedis, 0, 0);

            if (wm.poscode == 6)
            {
                bossatslider.value = fuat;
            }
        }
    }

    /// <summary>
    /// status is '_'-separated, and each field from index 2 holds one warrior's buffs, led by its
    /// poscode and a '|'. Every warrior's buff list is cleared first, so warriors missing from the
    /// payload end up with none; a listed boss at 6 also refreshes the boss buff row.
    /// </summary>
    public void UpdateBuffs(ZhandouAction za)
    {
        if (za == null)
        {
            return;
        }
        string[] s2 = za.status.Split('_');
        

        foreach (ZhandouWujiangManager wm in wujiangs)
        {
            wm.zdwj.buffs.Clear();
        }

        if (s2.Length > 2)
        {
            for (int i = 2; i < s2.Length; i++)
            {
                string[] s3 = s2[i].Split('|');
                ZhandouWujiangManager wm = GetZDWJMByPoscode(int.Parse(s3[0]));
                    wm.UpdateBuffs(s2[i]);
                    if (wm.zdwj.poscode == 6 && wm.zdwj.isboss)
                    {
                        UpdateBossBuff(s2[i]);
                    }
            }
        }
    }



    /// <summary>
    /// bposanddmgandres holds '|'-separated "poscode+from+to+max" entries; only the poscode 6 entry
    /// changes anything. In pveboss and pveyuanzheng the warrior's hp and slider take to/max, and
    /// the visible boss bar shows "to/max"; for example "6+5000+3000+12000" shows 3000/12000 and
    /// 0.25.
    /// </summary>
    public void ShuaxinbossHp(ZhandouAction za)
    {
        
        string[] ss = za.bposanddmgandres.Split('|');
        foreach (string s in ss)
        {//pveboss
            Debug.Log(s);
            string[] s2 = s.Split('+');
            ZhandouWujiangManager wm = GetZDWJMByPoscode(int.Parse(s2[0]));
            int from = int.Parse(s2[1]);
            int to = int.Parse(s2[2]);
            int hpmaxnow = int.Parse(s2[3]);
            float fromRate = (float)from / (float)hpmaxnow;
            float toRate = (float)to / (float)hpmaxnow;
            if (wm!= null && wm.poscode == 6)
            {
                if (zhandoutype == "pveboss" || zhandoutype == "pveyuanzheng")
                {
                    wm.zdwj.hpnow = to;
                    wm.hpSlider.value = toRate;
                }
                
            }
            if (booshpslider.gameObject.activeInHierarchy && int.Parse(s2[0]) == 6)
            {
                _instance.booshp.text = to + "/" + hpmaxnow;
                _instance.booshpslider.value = toRate;
            }
        }
    }

    /// <summary>
    /// status holds '|'-separated "poscode_cd1_cd2_cd3_cdsp" entries; unknown poscodes are skipped,
    /// and the boss skill row is refreshed afterwards from the new cooldowns.
    /// </summary>
    public void ShuaxinSkill(ZhandouAction za)
    {
        string[] ss = za.status.Split('|');
        foreach (string s in ss)
        {
            string[] s2 = s.Split('_');
            ZhandouWujiangManager wm = GetZDWJMByPoscode(int.Parse(s2[0]));
            if (wm != null)
            {
                wm.zdwj.skill1.nowcd = int.Parse(s2[1]);
                wm.zdwj.skill2.nowcd = int.Parse(s2[2]);
                wm.zdwj.skill3.nowcd = int.Parse(s2[3]);
                wm.zdwj.skillsp.nowcd = int.Parse(s2[4]);
            }
        }
        UpdateBossSkill();
    }

    /// <summary>
    /// Same "poscode+from+to+max" format as the boss refresh, but applied to every listed warrior:
    /// max becomes hp, to the current hp and from the current ceiling. Example: "2+800+500+1000"
    /// gives hp 1000, ceiling 800, hpnow 500 and sliders 0.8 and 0.5; shuaxinindex is reset to 0.
    /// </summary>
    public void ShuaxinHp(ZhandouAction za)
    {//pve
        string[] ss = za.bposanddmgandres.Split('|');
        foreach (string s in ss)
        {
            string[] s2 = s.Split('+');
            ZhandouWujiangManager wm = GetZDWJMByPoscode(int.Parse(s2[0]));
            int from = int.Parse(s2[1]);
            int to = int.Parse(s2[2]);
            int hpmaxnow = int.Parse(s2[3]);
            float fromRate = (float)from / (float)hpmaxnow;
            float toRate = (float)to / (float)hpmaxnow;
            if (zhandoutype == "pveyuanzheng")
            {
                wm.hp = hpmaxnow;
                wm.hpnow = to;
                wm.hpnowmax = from;
                wm.zdwj.hp = wm.hp;
                wm.zdwj.hpnow = wm.hpnow;
                wm.zdwj.hpmaxnow = wm.hpnowmax;
                wm.hpvaluebuffer = toRate;
                wm.hpvalue = toRate;
                wm.hpmaxSlider.value = fromRate;
                wm.hpSlider.value = toRate;
                wm.shuaxinindex = 0;
            }
            else
            {
                wm.hp = hpmaxnow;
                wm.hpnow = to;
                wm.hpnowmax = from;
                wm.zdwj.hp = wm.hp;
                wm.zdwj.hpnow = wm.hpnow;
                wm.zdwj.hpmaxnow = wm.hpnowmax;
                wm.hpvaluebuffer = toRate;
                wm.hpvalue = toRate;
                wm.hpmaxSlider.value = fromRate;
                wm.hpSlider.value = toRate;
                wm.shuaxinindex = 0;
            }
            wm.zdwj.hpmaxnow = from;
            wm.hpmaxSlider.value = fromRate;
        }
    }

    /// <summary>
    /// status is "cp_cd1|cd2|cd3|cdsp" for the warrior at aposcode. Enemy-side warriors (teamcode
    /// 10 or more) keep their own cp. In the pve, tve, xieli, pveboss, pveyuanzheng and pvezhanyi
    /// modes, and for the viewer's team, the value goes to the shared cpower label; otherwise only
    /// cooldowns change. Example: "7_0|2|0|3" sets 7 and the four cooldowns.
    /// </summary>
    public void UpdateCP(ZhandouAction za)
    {
        string[] strs = za.status.Split('_');
            ZhandouWujiangManager zw = GetZDWJMByPoscode(za.aposcode);
            string[] s0 = strs[1].Split('|');

        if (zw.teamcode >= 10)
        {
            zw.zdwj.cp = int.Parse(strs[0]);
            zw.zdwj.skill1.nowcd = int.Parse(s0[0]);
            zw.zdwj.skill2.nowcd = int.Parse(s0[1]);
            zw.zdwj.skill3.nowcd = int.Parse(s0[2]);
            zw.zdwj.skillsp.nowcd = int.Parse(s0[3]);

            zw.UpdateCP();
        }
        else if (zhandoutype == "pve" || zhandoutype == "tve" || zhandoutype == "xieli" || 
                    zhandoutype == "pveboss" || zhandoutype == "pveyuanzheng" || zhandoutype == "pvezhanyi")
        {
            cpower = int.Parse(strs[0]);
            cp.text = cpower.ToString();

            zw.zdwj.skill1.nowcd = int.Parse(s0[0]);
            zw.zdwj.skill2.nowcd = int.Parse(s0[1]);
            zw.zdwj.skill3.nowcd = int.Parse(s0[2]);
            zw.zdwj.skillsp.nowcd = int.Parse(s0[3]);

            zw.UpdateCP();
        }

        else if (zw.teamcode == teamcode)
        {
            cpower = int.Parse(strs[0]);
            cp.text = cpower.ToString();

            zw.zdwj.skill1.nowcd = int.Parse(s0[0]);
            zw.zdwj.skill2.nowcd = int.Parse(s0[1]);
            zw.zdwj.skill3.nowcd = int.Parse(s0[2]);
            zw.zdwj.skillsp.nowcd = int.Parse(s0[3]);

            zw.UpdateCP();
        }
        else
        {
            zw.zdwj.skill1.nowcd = int.Parse(s0[0]);
            zw.zdwj.skill2.nowcd = int.Parse(s0[1]);
            zw.zdwj.skill3.nowcd = int.Parse(s0[2]);
            zw.zdwj.skillsp.nowcd = int.Parse(s0[3]);
            zw.UpdateCP();
        }



        // Any acting warrior with teamcode below 10 becomes nwj, which is how the turn hand-off
        // learns whose turn it is. Where both sides are below 10, this includes the opponent.
        if (zw.zdwj.teamcode < 10)
        {
            nwj = zw;
            wujiangnamelabel.text = nwj.zdwj.name;
        }
    }

    /// <summary>
    /// Takes one action from the head of zdactionList per call. It does nothing while the result
    /// screen, the event background or an open dialogue frame is showing; with an empty queue it
    /// performs the turn hand-off instead.
    /// </summary>
    public void ParseActionList()
    {
        if (SGManager._instance.zhandouresult.activeInHierarchy)
        {
            return;
        }

        if (ZhanyishijianManager._instance.bg.activeInHierarchy)
        {
            return;
        }

        if (SGManager._instance.dialogueInter.activeInHierarchy && DialogueManager._instance.diaframe.activeInHierarchy)
        {
            return;
        }

        if (zdactionList.Count > 0)
        {
            Debug.Log(zdactionList.Count);
            // Set before dispatch so Update stops pumping. Branches that finish at once clear it
            // again; the rest wait until isParsing is cleared outside this method.
            isParsing = true;
            ZhandouAction a = zdactionList[0];
            currentza = a;
            Debug.Log(a.type + "|" + a.skname);
            Debug.Log(a.ToStr());
            // atbefore lets the actor react, then refreshes attack bars, CP and buffs from the
            // same payload; atafter refreshes only bars and buffs. Both release the queue at once.
            if (a.type == "atbefore")
            {
                ZhandouWujiangManager zwm = GetZDWJMByPoscode(a.aposcode);
                zwm.ParseZDAction(a);
                UpdateAt(a);
                UpdateCP(a);
                UpdateBuffs(a);
                isParsing = false;
            }
            else if (a.type == "atafter")
            {
                UpdateAt(a);
                UpdateBuffs(a);
                isParsing = false;
            }
            else if (a.type == "round")
            {

            }
            else if (a.type == "gamestart")
            {
                if (zhandoutype != "pvezhanyi")
                {
                    allui.SetActive(true);
                }
                // The gamestart payload holds '|'-separated "poscode+skillname" pairs, each played
                // as a skill tip on that warrior; empty pieces are skipped. Campaign battles keep
                // the main UI hidden here.
                string[] ss = a.bposanddmgandres.Split('|');
                foreach (string s in ss)
                {
                    if (s != string.Empty)
                    {
                        string[] vs = s.Split('+');
                        ZhandouWujiangManager wm = GetZDWJMByPoscode(int.Parse(vs[0]));
                        wm.SkillTipAnim(vs[1]);
                    }
                }
                isParsing = false;
                Debug.Log("k333");
            }
            else if (a.type == "newzhandouattack")
            {
                // Finds the first entry whose first '+' field is the attack marker and whose
                // second is a poscode, and lets that warrior play the action. The two variants
                // below look for the casting marker instead.
                string[] ss = a.bposanddmgandres.Split('|');
                foreach (string s in ss)
                {
                    string[] vs = s.Split('+');
                    if (vs[0] == "攻击动作")
                    {
                        ZhandouWujiangManager wm1 = _instance.GetZDWJMByPoscode(int.Parse(vs[1]));
                        wm1.ParseZDAction(a);
                        break;
                    }
                }
                UpdateCP(a);
            }
            else if (a.type == "newzhandounoattack")
            {
                string[] ss = a.bposanddmgandres.Split('|');
                foreach (string s in ss)
                {
                    string[] vs = s.Split('+');
                    if (vs[0] == "施法动作")
                    {
                        ZhandouWujiangManager wm1 = _instance.GetZDWJMByPoscode(int.Parse(vs[1]));
                        wm1.ParseZDAction(a);
                        break;
                    }
                }
                UpdateCP(a);
            }
            else if (a.type == "newzhandounovoice")
            {
                string[] ss = a.bposanddmgandres.Split('|');
                foreach (string s in ss)
                {
                    string[] vs = s.Split('+');
                    if (vs[0] == "施法动作")
                    {
                        ZhandouWujiangManager wm1 = _instance.GetZDWJMByPoscode(int.Parse(vs[1]));
                        wm1.ParseZDAction(a);
                        break;
                    }
                }
                UpdateCP(a);
            }
            else if (a.type == "ddmg1duan" || a.type == "admg1duan" ||
                a.type == "ddmg3duan0" || a.type == "ddmg3duan01" || a.type == "ddmg3duan012" ||
                a.type == "admg3duan0" || a.type == "admg3duan01" || a.type == "admg3duan012" ||
                a.type == "ddmg2duan0" || a.type == "ddmg2duan01" || a.type == "ddmg2duan012")
            {
                ZhandouWujiangManager zwm = GetZDWJMByPoscode(a.aposcode);
                zwm.ParseZDAction(a);
                UpdateCP(a);

                // isweijiao counts follow-up actions played together with this hit. When enough
                // are queued, actions 1 to isweijiao are animated now, and the skip after the
                // dispatch removes them. Example: isweijiao 2 plays actions 1 and 2 now and
                // removes three actions in total.
                if (a.isweijiao > 0)
                {
                    if (zdactionList.Count >= 1 + a.isweijiao)
                    {
                        for (int i = 1; i < 1 + a.isweijiao; i++)
                        {
                            Debug.Log(zdactionList[i].aposcode + "  " + zdactionList[i].type + "  "
                                + zdactionList[i].skname);
                            ZhandouWujiangManager zwm1 = GetZDWJMByPoscode(zdactionList[i].aposcode);
                            zwm1.ParseZDAction(zdactionList[i]);
                            UpdateCP(zdactionList[i]);
                        }
                    }
                }
            }
            else if (a.type == "fuhuodanti" || a.type == "huifudanti" ||
                    a.type == "latiaonormal" || a.type == "chaofengaoe" || a.type == "shuimianaoe" ||
                    a.type == "dunaoe" || a.type == "buff" || a.type == "actionnow" || a.type == "fuhuoaoe" ||
                    a.type == "huifuaoe" || a.type == "dehp")
            {
                // Support and control skills: the actor animates, then CP and buffs are refreshed
                // from this action.
                ZhandouWujiangManager zwm = GetZDWJMByPoscode(a.aposcode);
                zwm.ParseZDAction(a);
                UpdateCP(a);
                UpdateBuffs(a);
            }
            else if (a.type == "bebuff")
            {
                ZhandouWujiangManager zwm = GetZDWJMByPoscode(a.aposcode);
                zwm.ParseZDAction(a);
                UpdateCP(a);
            }
            else if (a.type == "end")
            {
                // end keeps isParsing set, so no later action is pumped; the finish runs in Update
                // once isover has waited 0.1 s.
                isover = true;
                zaa = a;
            }
            else if (a.type == "shuaxinhp")
            {
                ShuaxinHp(a);
                isParsing = false;
                Debug.Log("k333");
            }
            else if (a.type == "newskilltip")
            {
                ZhandouWujiangManager zwm = GetZDWJMByPoscode(a.aposcode);
                zwm.SkillTipAnim(a.skname);
                // Skill tips release the queue through the NoAnimparse timer: 0.1 s for a normal
                // tip, 0.5 s with a sound for a big one.
                NoAnimparse(0.1f);
            }
            else if (a.type == "newbigskilltip")
            {
                ZhandouWujiangManager zwm = GetZDWJMByPoscode(a.aposcode);
                zwm.SkillTipAnim(a.skname);
                NoAnimparse(0.5f);
            }
            else if (a.type == "shuaxinbosshp")
            {
                // Boss HP and boss skills are not refreshed in pvp.
                if (zhandoutype != "pvp")
                {
                    ShuaxinbossHp(a);
                    UpdateBossSkill();
                }
                isParsing = false;
                Debug.Log("k333");
            }
            else if (a.type == "shuaxinskill")
            {
                ShuaxinSkill(a);
                isParsing = false;
                Debug.Log("k333");
            }
            else if (a.type == "updateinit")
            {
                // status carries the warriors to spawn and bposanddmgandres the poscodes to
                // remove; the boss bar is then re-evaluated for whoever now sits at 6.
                UpdateInit(a.status, a.bposanddmgandres);
                isParsing = false;
                ZhandouWujiang zw = GetwujiangByposcode(6);
                if (zw != null)
                {
                    if (zw.isboss)
                    {
                        booshpG.SetActive(true);
                        InitBossSkill();
                    }
                    else
                    {
                        booshpG.SetActive(false);
                    }
                }
                Debug.Log("k333");
            }
            else if (a.type == "dead")
            {
                // A dead action also serves as a command: aposcode 100 and above selects the
                // command and status carries its data. 100 updates the round label; a warrior at
                // aposcode, if any, is still marked dead.
                if (a.aposcode == 100)
                {
                    huiheshu.text = "当前回合数:" + a.status;
                }
                ZhandouWujiangManager zw = GetZDWJMByPoscode(a.aposcode);
                if (zw != null)
                {
                    zw.Dead();
                }
                // 101 hands control to the dialogue: with iszhanyidia the status text is shown,
                // otherwise an empty dialogue. The action is removed here and the method returns
                // with isParsing still set, so the queue waits.
                if (a.aposcode == 101)
                {
                    if (iszhanyidia)
                    {
                        isParsing = true;
                        SGManager._instance.dialogueInter.SetActive(true);
                        SGManager._instance.dialogueInter.GetComponent<UIPanel>().alpha = 1;
                        DialogueManager._instance.SetDialogue(a.status);
                        zdactionList.Remove(zdactionList[0]);
                        return;
                    }
                    else
                    {
                        isParsing = true;
                        SGManager._instance.dialogueInter.SetActive(true);
                        SGManager._instance.dialogueInter.GetComponent<UIPanel>().alpha = 1;
                        DialogueManager._instance.SetDialogue(string.Empty);
                        zdactionList.Remove(zdactionList[0]);
                        return;
                    }
                }
                else if (a.aposcode == 102)
                {
                    // status is ';'-separated with at least six fields, passed by position to
                    // SGManager's warrior, soul and roster updates.
                    string[] strsres = a.status.Split(';');
                    SGManager._instance.WujiangChanges(strsres[4]);
                    SGManager._instance.JianghunChanges(strsres[5]);
                    SGManager._instance.GetMyWujiangs(string.Empty
                        , string.Empty
                        , strsres[0]
                        , string.Empty
                        , strsres[3]
                        , string.Empty
                        , strsres[1]
                        , strsres[2]
                        , string.Empty
                        , string.Empty
                        , string.Empty
                        , string.Empty
                        , string.Empty);
                }
                else if (a.aposcode == 103)
                {
                    // 103 and 104 open the result screen with true and false respectively and
                    // close the dialogue; from then on the guard at the top of this method keeps
                    // the queue still.
                    SGManager._instance.zhandouresult.SetActive(true);
                    ZhandouResultManager._instance.UpdateShow(true, a.status);
                    SGManager._instance.dialogueInter.SetActive(false);
                }
                else if (a.aposcode == 104)
                {
                    SGManager._instance.zhandouresult.SetActive(true);
                    ZhandouResultManager._instance.UpdateShow(false, a.status);
                    SGManager._instance.dialogueInter.SetActive(false);
                }
                else if (a.aposcode == 105)
                {
                    // 105 rebuilds all twelve slots from status, shows the main UI and
                    // re-evaluates the boss bar.
                    UpdateInit(a.status, "1_2_3_4_5_6_7_8_9_10_11_12");
                    allui.SetActive(true);

                    ZhandouWujiang boss = GetwujiangByposcode(6);
                    if (boss != null)
                    {
                        if (boss.isboss)
                        {
                            booshpG.SetActive(true);
                            InitBossSkill();
                        }
                        else
                        {
                            booshpG.SetActive(false);
                        }
                    }
                }
                else if (a.aposcode == 111)
                {
                    //显示发言
                    isParsing = true;
                    
                    // 111 hides the main UI and the UI of the warriors at poscodes 1 to 5, opens
                    // the dialogue at alpha 0 and starts its show animation; the queue stays
                    // paused.
                    allui.SetActive(false);
                    for (int i = 1; i <= 5; i++)
                    {
                        ZhandouWujiangManager zwm = GetZDWJMByPoscode(i);
                        if (zwm != null)
                        {
                            zwm.HiddenUI();
                        }
                    }

                    SGManager._instance.dialogueInter.SetActive(true);
                    SGManager._instance.dialogueInter.GetComponent<UIPanel>().alpha = 0;
                    DialogueManager._instance.Showing();
                    zdactionList.Remove(zdactionList[0]);
                    return;
                }
                else if (a.aposcode == 112)
                {
                    //隐藏发言展示名称
                    isParsing = true;
                    // 112 destroys every warrior at poscodes 1 to 12, hides the dialogue and shows
                    // the banner from status "a=b" as the two lines a and b; the queue stays
                    // paused.
                    string s1 = "1_2_3_4_5_6_7_8_9_10_11_12";
                    string[] strs2 = s1.Split('_');
                    if (s1 != string.Empty)
                    {
                        foreach (string s in strs2)
                        {
                            ZhandouWujiangManager zm = GetZDWJMByPoscode(int.Parse(s));
                            if (zm != null)
                            {
                                wujiangs.Remove(zm);
                                Destroy(zm.atnode);
                                Destroy(zm.gameObject);
                            }
                        }
                    }

                    DialogueManager._instance.Hidding();
                    string[] strss = a.status.Split('=');
                    ShowZhanyiName(strss[0] + '\n' + strss[1]);
                    zdactionList.Remove(zdactionList[0]);
                    return;
                }
                else if (a.aposcode == 113)
                {
                    //弹出2选一
                    isParsing = true;
                    // 113 and 114 open a two-way or three-way choice from '|'-separated options.
                    // Auto mode is switched off first through SetZidong, which toggles it; the
                    // timer still picks option 0 when it runs out.
                    if (SGManager._instance.iszidong)
                    {
                        SetZidong();
                    }
                    Open2x1(a.status);
                    zdactionList.Remove(zdactionList[0]);
                    return;
                }
                else if (a.aposcode == 114)
                {
                    //弹出3选1
                    isParsing = true;
                    if (SGManager._instance.iszidong)
                    {
                        SetZidong();
                    }
                    Open3x1(a.status);
                    zdactionList.Remove(zdactionList[0]);
                    return;
                }
                else if (a.aposcode == 115)
                {
                    //显示名将下章的剧情
                    DialogueManager._instance.GetComponent<UIPanel>().alpha = 0;
                    // 115 hides the dialogue panel, starts the event built from status and sets
                    // SGManager's zhandoutype to "zhuxian"; unlike 116, the queue carries on.
                    ZhanyishijianDia zyd = new ZhanyishijianDia(a.status);
                    ZhanyishijianManager._instance.InitZhandoushijian(zyd);
                    SGManager._instance.zhandoutype = "zhuxian";
                }
                else if (a.aposcode == 116)
                {
                    // 116 closes the dialogue and the battle view, returns to sggame and stops
                    // parsing here.
                    DialogueManager._instance.GetComponent<UIPanel>().alpha=0;
                    DialogueManager._instance.ishiddeing = false;
                    SGManager._instance.dialogueInter.SetActive(false);
                    zdactionList.Remove(zdactionList[0]);
                    SGManager._instance.zhandou.SetActive(false);
                    SGManager._instance.sggame.SetActive(true);
                    SGManager._instance.zhandoutype = "zhuxian";
                    return;
                }
                else if (a.aposcode == 117)
                {//下载预承卡
                    UnityEngine.Debug.Log("dead117");
                    // The 117 payload is "self=enemy", each side a '|'-separated card list. An
                    // empty side leaves its list empty and hides its button, and only SP cards go
                    // to the side rows.
                    string[] strs2 = a.status.Split('=');
                    string[] strs5 = strs2[0].Split('|');
                    string[] strs6 = strs2[1].Split('|');
                    selfcards.Clear();
                    enemycards.Clear();
                    if (strs2[0] != string.Empty)
                    {
                        foreach (string s in strs5)
                        {
                            Debug.Log(s);
                            selfcards.Add(new DantiaoCard(s));
                        }
                    }
                    if (strs2[1] != string.Empty)
                    {
                        foreach (string s in strs6)
                        {
                            enemycards.Add(new DantiaoCard(s));
                        }
                    }

                    if (selfcards.Count > 0)
                    {
                        selfdantiaocardBtn.SetActive(true);
                        UpdateSelfYuchengCard();
                    }
                    else
                    {
                        selfdantiaocardBtn.SetActive(false);
                    }
                    if (enemycards.Count > 0)
                    {
                        enemydantiaocardBtn.SetActive(true);
                        UpdateEnemyYuchengCard();
                    }
                    else
                    {
                        enemydantiaocardBtn.SetActive(false);
                    }
                }
                else if (a.aposcode == 118)
                {
                    // 118, "poscode,pro", changes a warrior's class text and background, mirrors
                    // it on the boss label for poscode 6, and plays a sound.
                    string[] vs = a.status.Split(',');
                    ZhandouWujiangManager wm = GetZDWJMByPoscode(int.Parse(vs[0]));
                    if (wm != null)
                    {
                        wm.zdwj.pro = vs[1];
                        wm.pro.text = vs[1];
                        wm.UpdateProBg();
                        if (vs[0] == "6")
                        {
                            bosspro.text = wm.zdwj.pro;
                        }
                        SoundManager._instance.PlaySound("爆气");
                    }
                }
                else if (a.aposcode == 119)
                {//战斗关回主界面
                    // 119 leaves the battle for the main screen. status is '/'-separated with at
                    // least seven fields: 0 rebuilds the main-screen data, 1 to 4 go to
                    // UpdateInfo, 5 is the integer key of the dialogue to open (null when the key
                    // is absent), and a non-empty 6 is stored as diadelayget.
                    zdactionList.Remove(zdactionList[0]);
                    SGManager._instance.zhandou.SetActive(false);
                    SGManager._instance.sggame.SetActive(true);
                    string[] ssb = a.status.Split('/');
                    string stb = ssb[0];
                    SGZhujiemian szjm = new SGZhujiemian(stb);
                    SGManager._instance.userzhujiemian.UpdateZjm(szjm);
                    SGManager._instance.Updatezhujiemian();
                    
                    Debug.Log(a.status);
                    Debug.Log(ssb.Length);
                    SGManager._instance.UpdateInfo(ssb[1], ssb[2], ssb[3], ssb[4]);

                    SGDiaAndChoose sdc = null;
                    SGManager._instance.zjmdias.TryGetValue(int.Parse(ssb[5]), out sdc);
                    if (SGDiaAndChooseManager._instance.diainter.activeInHierarchy)
                    {
                        SGDiaAndChooseManager._instance.UpdateShow(sdc);
                    }
                    else
                    {
                        SGDiaAndChooseManager._instance.OpenDia(sdc);
                    }
                    if (ssb[6] != string.Empty)
                    {
                        SGGameManager._instance.diadelayget = ssb[6];
                    }
                    return;
                }
                else if (a.aposcode == 120)
                {//玩家最大血量减少战斗中
                    // 120, "poscode,max", lowers the HP ceiling; for example 600 with hp 1000 sets
                    // the ceiling slider to 0.6.
                    string[] vs = a.status.Split(',');
                    ZhandouWujiangManager wm = GetZDWJMByPoscode(int.Parse(vs[0]));
                    if (wm != null)
                    {
                        wm.zdwj.hpmaxnow = int.Parse(vs[1]);
                        wm.hpmaxSlider.value = ((float)wm.zdwj.hpmaxnow) / ((float)wm.zdwj.hp);
                    }
                }
                else if (a.aposcode == 121)
                {
                    string[] vs = a.status.Split(',');
                    ZhandouWujiangManager wm = GetZDWJMByPoscode(int.Parse(vs[0]));
                    if (wm != null)
                    {
                        // 121, "poscode,hp", sets current HP and writes the same ratio to the
                        // slider, hpvalue and hpvaluebuffer; poscode 6 also moves the boss bar.
                        wm.zdwj.hpnow = int.Parse(vs[1]);
                        wm.hpSlider.value = ((float)wm.zdwj.hpnow) / ((float)wm.zdwj.hp);
                        wm.hpvalue = ((float)wm.zdwj.hpnow) / ((float)wm.zdwj.hp);
                        wm.hpvaluebuffer = ((float)wm.zdwj.hpnow) / ((float)wm.zdwj.hp);
                        if (vs[0] == "6")
                        {
                            booshpslider.value = ((float)wm.zdwj.hpnow) / ((float)wm.zdwj.hp);
                        }
                    }
                }
                else if (a.aposcode == 122)
                {//玩家属性变化
                    // 122 holds '_'-separated entries, each starting with a poscode before '+';
                    // the whole entry goes to that warrior's UpdateShuxing.
                    string[] vs = a.status.Split('_');
                    foreach (string ns in vs)
                    {
                        string[] nss = ns.Split('+');
                        ZhandouWujiangManager wm = GetZDWJMByPoscode(int.Parse(nss[0]));
                        if (wm != null)
                        {
                            wm.zdwj.UpdateShuxing(ns);
                        }
                    }
                }
                else if (a.aposcode == 123)
                {//增加通知
                    // 123 adds the status text as a notice.
                    AllSTipManager._intance.Add(a.status);
                }
                else if (a.aposcode == 124)
                {
                    // 124 closes the dialogue without pausing the queue.
                    DialogueManager._instance.GetComponent<UIPanel>().alpha=0;
                    DialogueManager._instance.ishiddeing = false;
                    SGManager._instance.dialogueInter.SetActive(false);
                }
                else if (a.aposcode == 125)
                {
                    // 125 does the banner part of 112 without removing any warriors.
                    isParsing = true;
                    DialogueManager._instance.Hidding();
                    string[] strss = a.status.Split('=');
                    ShowZhanyiName(strss[0] + '\n' + strss[1]);
                    zdactionList.Remove(zdactionList[0]);
                    return;
                }
                // Command codes that reach this point release the queue at once.
                isParsing = false;
                Debug.Log("k3d");
            }
            // Drops the head action and, when isweijiao is above 0, up to that many following
            // actions, stopping early if the queue runs out.
            zdactionList.Remove(zdactionList[0]);
            if (a.isweijiao > 0)
            {
                for (int i = 0; i < a.isweijiao; i++)
                {
                    if (zdactionList.Count > 0)
                    {
                        zdactionList.Remove(zdactionList[0]);
                    }
                }
            }
        }
        else
        {
            // Empty queue: with zhandoutype "over" nothing happens. Otherwise isCanExcute allows
            // one turn hand-off; without it, a pending issendwaitexcuting sends one wait request.
            if (zhandoutype != "over")
            {
                if (isCanExcute)
                {
                    bool huitiao = false;
                    // Cleared first so the hand-off runs once; an automatic send that
                    // SetAction2000 reports as failed sets it again, retrying on the next frame.
                    _instance.isCanExcute = false;
                    if (SGManager._instance.currenTeam != null ||
                        SGManager._instance.currentPvpteam != null)
                    {
                        // Team and pvp-team battles: if nwj is on the viewer's side, the panel is
                        // prepared and, in auto mode, nwj's strategy is sent as
                        // "poscode,,,digit,te,ts". In manual mode, or after a successful send,
                        // WaitExcuting follows at once; for the other side, only WaitExcuting
                        // runs.
                        if (nwj.teamcode == teamcode)
                        {
                            UpdateZhandouUI();
                            if (SGManager._instance.iszidong)
                            {
                                huitiao = SGGameManager._instance.SetAction2000("sendexcute", _instance.nwj.poscode
                                    + ",,," + GetNowWjZidongcelue());
                                if (huitiao)
                                {
                                    _instance.ClearTarget();
                                    _instance.wujianginfoframe.alpha = 0;
                                    _instance.nwj.isActioning = false;
                                    _instance.nwj.sprite2.alpha = 0;

                                    if (SGManager._instance.iszidong)
                                    {
                                        _instance.ShowZidongcelue();
                                    }
                                }
                                else
                                {
                                    isCanExcute = true;
                                }
                            }

                            if (!isCanExcute)
                            {
                                Debug.Log("tmwtexcuting");
                                WaitExcuting();
                            }
                        }
                        else
                        {
                            WaitExcuting();
                        }
                    }
                    else
                    {
                        // Solo siege-style modes follow the same rule as team battles.
                        if (zhandoutype == "pveboss" || zhandoutype == "pvpjd" || 
                        zhandoutype == "pvebagua" || zhandoutype == "pveyuanzheng")
                        {
                            if (nwj.teamcode == teamcode)
                            {
                                UpdateZhandouUI();
                                if (SGManager._instance.iszidong)
                                {
                                    huitiao = SGGameManager._instance.SetAction2000("sendexcute", _instance.nwj.poscode
                                        + ",,," + GetNowWjZidongcelue());
                                    if (huitiao)
                                    {
                                        _instance.ClearTarget();
                                        _instance.wujianginfoframe.alpha = 0;
                                        _instance.nwj.isActioning = false;
                                        _instance.nwj.sprite2.alpha = 0;

                                        if (SGManager._instance.iszidong)
                                        {
                                            _instance.ShowZidongcelue();
                                        }
                                    }
                                    else
                                    {
                                        isCanExcute = true;
                                    }
                                }
                                if (!isCanExcute)
                                {
                                    WaitExcuting();
                                }
                            }
                            else
                            {
                                WaitExcuting();
                            }
                        }
                        else
                        {
                            // The remaining solo modes never call WaitExcuting here: the panel is
                            // prepared and auto mode sends the action. On the first such turn, an
                            // item count of exactly 3 for the named key opens OpenZhiyekezhiInter.
                            if (!isopenzhiyekezhi)
                            {
                                isopenzhiyekezhi = true;
                                if (SGManager._instance.GetDaojuNumByName("引导") == 3)
                                {
                                    SGManager._instance.OpenZhiyekezhiInter();
                                }
                            }

                            UpdateZhandouUI();
                            if (SGManager._instance.iszidong)
                            {
                                huitiao = SGGameManager._instance.SetAction2000("sendexcute", _instance.nwj.poscode
                                + ",,," + GetNowWjZidongcelue());
                                if (huitiao)
                                {
                                    _instance.ClearTarget();
                                    _instance.wujianginfoframe.alpha = 0;
                                    _instance.nwj.isActioning = false;
                                    _instance.nwj.sprite2.alpha = 0;

                                    if (SGManager._instance.iszidong)
                                    {
                                        _instance.ShowZidongcelue();
                                    }
                                }
                                else
                                {
                                    isCanExcute = true;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (issendwaitexcuting)
                    {
                        issendwaitexcuting = false;
                        WaitExcuting();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps the warrior's saved strategy name to a digit: the first listed name gives 0, the second
    /// 2, and anything else 1. Example: the first name with te 1 and ts 0 gives "0,1,0".
    /// </summary>
    public string GetNowWjZidongcelue()
    {
        string s = SGManager._instance.GetZidongcelue(nwj.zdwj.id);
        if (s == "谋略")
        {
            return "0," + te + "," + ts;
        }
        else if (s == "谋略2")
        {
            return "2," + te + "," + ts;
        }
        else
        {
            return "1," + te + "," + ts;
        }
    }

    /// <summary>
    /// Toggles auto mode. If the player is choosing for nwj at that moment, the automatic action is
    /// sent first and the selection UI is closed.
    /// </summary>
    public void SetZidong()
    {

        if (nwj != null && nwj.isActioning)
        {
            SGGameManager._instance.SetAction2000("sendexcute",
                        _instance.nwj.poscode + ",,," + GetNowWjZidongcelue());
            _instance.ClearTarget();
            _instance.wujianginfoframe.alpha = 0;
            _instance.nwj.isActioning = false;
            _instance.nwj.sprite2.alpha = 0;

            if (SGManager._instance.iszidong)
            {
                _instance.ShowZidongcelue();
            }
        }

        // Turning auto mode off always works; turning it on happens only when the item count for
        // the named key is exactly 0, and otherwise the buttons stay as they are.
        if (SGManager._instance.iszidong)
        {
            SGManager._instance.iszidong = false;
            zidongbtn.SetActive(true);
            quxiaozidongbtn.SetActive(false);

            zidongcelue.SetActive(false);
        }
        else if(SGManager._instance.GetDaojuNumByName("自动") == 0)
        {
            SGManager._instance.iszidong = true;
            zidongbtn.SetActive(false);
            quxiaozidongbtn.SetActive(true);
            _instance.ShowZidongcelue();
        }
    }

    /// <summary>
    /// Switches between the two hit speeds by reading the first label: the normal setting is 0.5
    /// and the fast one 0.8.
    /// </summary>
    public void ChangeSpd()
    {
        if (spdl1.text == "正")
        {
            SGManager._instance.zonghitspd = 0.8f;
            spdl1.text = "倍";
            spdl2.text = "速";
        }
        else
        {
            SGManager._instance.zonghitspd = 0.5f;
            spdl1.text = "正";
            spdl2.text = "常";
        }
    }

    /// <summary>
    /// Pauses the queue for f seconds with no animation, and Update releases it afterwards; an f of
    /// 0.5 or more also plays the sound.
    /// </summary>
    public void NoAnimparse(float f = 1f)
    {
        if (f >= 0.5f)
        {
            SoundManager._instance.PlaySound("爆气");
        }
        isNoAnimPasre = true;
        pTime = f;
    }

    /// <summary>
    /// cp shows cpower, which is 0 right after Init.
    /// </summary>
    public void InitUI()
    {
        wujianginfoframe.alpha = 0;
        cp.text = cpower.ToString();
        if (SGManager._instance.iszidong)
        {
            _instance.ShowZidongcelue();
        }
    }

    /// <summary>
    /// Fills the skill panel for nwj, selects a skill, highlights targets and marks nwj as acting.
    /// isres1 true always selects skill1. false re-selects nwj's skill with the same name as
    /// nowskill, or skill1 when nothing was selected; if no name matches, the previous selection
    /// stays.
    /// </summary>
    public void UpdateZhandouUI(bool isres1 = true)
    {
        zidongcelue.SetActive(false);
        wujianginfoframe.alpha = 1f;
        wujiangnamelabel.text = nwj.zdwj.name;
        skill1.text = nwj.zdwj.skill1.skillname;
        // Cooldown rule shared by all four skills: while nowcd is below needcd the name is black
        // and needcd − nowcd is shown, so needcd 3 and nowcd 1 shows 2. A negative nowcd hides the
        // number but keeps the name black.
        if (nwj.zdwj.skill1.nowcd < nwj.zdwj.skill1.needcd)
        {
            if (nwj.zdwj.skill1.nowcd < 0)
            {
                skill1cd.gameObject.SetActive(false);
            }
            else
            {
                skill1cd.gameObject.SetActive(true);
                skill1cd.text = (nwj.zdwj.skill1.needcd - nwj.zdwj.skill1.nowcd) + string.Empty;
            }
            skill1.color = new Color(0f, 0f, 0f);
        }
        else
        {
            skill1cd.gameObject.SetActive(false);
            skill1.color = new Color(1f, 1f, 1f);
        }
        // Passive skills (type "beidong") hide their requirement badge; the others show needcd in
        // it.
        if (nwj.zdwj.skill1.type == "beidong")
        {
            skilclicks[0].moulue.SetActive(false);
        }
        else
        {
            skilclicks[0].moulue.SetActive(true);

            skilclicks[0].needmoulue.text = nwj.zdwj.skill1.needcd + string.Empty;
        }

        // An empty skill2 name shows the locked text in white, with no badge and no cooldown.
        if (nwj.zdwj.skill2.skillname == string.Empty)
        {

            skill2.text = "未解锁";
            skilclicks[1].moulue.SetActive(false);
            skill2cd.gameObject.SetActive(false);
            skill2.color = new Color(1f, 1f, 1f);
        }
        else
        {
            skill2.text = nwj.zdwj.skill2.skillname;
            if (nwj.zdwj.skill2.nowcd < nwj.zdwj.skill2.needcd)
            {
                if (nwj.zdwj.skill2.nowcd < 0)
                {
                    skill2cd.gameObject.SetActive(false);
                }
                else
                {
                    skill2cd.gameObject.SetActive(true);
                    skill2cd.text = (nwj.zdwj.skill2.needcd - nwj.zdwj.skill2.nowcd) + string.Empty;
                }

                skill2.color = new Color(0f, 0f, 0f);
            }
            else
            {
                // A ready active skill2 turns black while the warrior has a buff of the first
                // named type, and a ready passive one with the second named type; skill1 gets no
                // such check.
                if (nwj.zdwj.skill2.type != "beidong")
                {
                    if (nwj.zdwj.GetBuffByType("沉默") != null)
                    {
                        skill2.color = new Color(0f, 0f, 0f);
                    }
                    else
                    {
                        skill2.color = new Color(1f, 1f, 1f);
                    }
                }
                else
                {
                    if (nwj.zdwj.GetBuffByType("重创") != null)
                    {
                        skill2.color = new Color(0f, 0f, 0f);
                    }
                    else
                    {
                        skill2.color = new Color(1f, 1f, 1f);
                    }
                }
                skill2cd.gameObject.SetActive(false);
            }

            if (nwj.zdwj.skill2.type == "beidong")
            {
                skilclicks[1].moulue.SetActive(false);
            }
            else
            {
                skilclicks[1].moulue.SetActive(true);
                skilclicks[1].needmoulue.text = nwj.zdwj.skill2.needcd + string.Empty;
            }
        }

        skill3.text = nwj.zdwj.skill3.skillname;
        if (nwj.zdwj.skill3.nowcd < nwj.zdwj.skill3.needcd)
        {
            if (nwj.zdwj.skill3.nowcd < 0)
            {
                skill3cd.gameObject.SetActive(false);
            }
            else
            {
                skill3cd.gameObject.SetActive(true);
                skill3cd.text = (nwj.zdwj.skill3.needcd - nwj.zdwj.skill3.nowcd) + string.Empty;
            }
            skill3.color = new Color(0f, 0f, 0f);
        }
        else
        {
            skill3cd.gameObject.SetActive(false);
            if (nwj.zdwj.skill3.type != "beidong")
            {
                if (nwj.zdwj.GetBuffByType("沉默") != null)
                {
                    skill3.color = new Color(0f, 0f, 0f);
                }
                else
                {
                    skill3.color = new Color(1f, 1f, 1f);
                }
            }
            else
            {
                if (nwj.zdwj.GetBuffByType("重创") != null)
                {
                    skill3.color = new Color(0f, 0f, 0f);
                }
                else
                {
                    skill3.color = new Color(1f, 1f, 1f);
                }
            }
        }
        if (nwj.zdwj.skill3.type == "beidong")
        {
            skilclicks[2].moulue.SetActive(false);
        }
        else
        {
            skilclicks[2].moulue.SetActive(true);
            skilclicks[2].needmoulue.text = nwj.zdwj.skill3.needcd + string.Empty;
        }

        if (nwj.zdwj.skillsp.skillname == string.Empty)
        {
            skillsp.text = "未解锁";
            skilclicks[3].moulue.SetActive(false);
            skillspcd.gameObject.SetActive(false);
            skillsp.color = new Color(1f, 1f, 1f);
        }
        else
        {
            skillsp.text = nwj.zdwj.skillsp.skillname;
            
            if (nwj.zdwj.skillsp.nowcd < nwj.zdwj.skillsp.needcd)
            {
                if (nwj.zdwj.skillsp.nowcd < 0)
                {
                    skillspcd.gameObject.SetActive(false);
                }
                else
                {
                    skillspcd.gameObject.SetActive(true);
                    skillspcd.text = (nwj.zdwj.skillsp.needcd - nwj.zdwj.skillsp.nowcd) + string.Empty;
                }
                skillsp.color = new Color(0f, 0f, 0f);
            }
            else
            {
                skillspcd.gameObject.SetActive(false);
                if (nwj.zdwj.skillsp.type != "beidong")
                {
                    if (nwj.zdwj.GetBuffByType("沉默") != null)
                    {
                        skillsp.color = new Color(0f, 0f, 0f);
                    }
                    else
                    {
                        skillsp.color = new Color(1f, 1f, 1f);
                    }
                }
                else
                {
                    if (nwj.zdwj.GetBuffByType("重创") != null)
                    {
                        skillsp.color = new Color(0f, 0f, 0f);
                    }
                    else
                    {
                        skillsp.color = new Color(1f, 1f, 1f);
                    }
                }
            }

            if (nwj.zdwj.skillsp.type == "beidong")
            {
                skilclicks[3].moulue.SetActive(false);
            }
            else
            {
                skilclicks[3].moulue.SetActive(true);
                skilclicks[3].needmoulue.text = nwj.zdwj.skillsp.needcd + string.Empty;
            }
        }
        // When skill1 is selected this way, its description popup is closed right after the press.
        if (isres1)
        {
            skilldesc.text = nwj.zdwj.skill1.desc;
            skilldescneedcp.text = nwj.zdwj.skill1.needcp.ToString();
            nowskill = nwj.zdwj.skill1;
            skilclicks[0].OnPress(true);
            CloseNowSkillDesc();
        }
        else
        {
            if (nowskill != null)
            {
                if (nowskill.skillname == nwj.zdwj.skill2.skillname)
                {
                    skilldesc.text = nwj.zdwj.skill2.desc;
                    skilldescneedcp.text = nwj.zdwj.skill2.needcp.ToString();
                    nowskill = nwj.zdwj.skill2;
                    skilclicks[1].OnPress(true);
                }
                else if (nowskill.skillname == nwj.zdwj.skill3.skillname)
                {
                    skilldesc.text = nwj.zdwj.skill3.desc;
                    skilldescneedcp.text = nwj.zdwj.skill3.needcp.ToString();
                    nowskill = nwj.zdwj.skill3;
                    skilclicks[2].OnPress(true);
                }
                else if (nowskill.skillname == nwj.zdwj.skill1.skillname)
                {
                    skilldesc.text = nwj.zdwj.skill1.desc;
                    skilldescneedcp.text = nwj.zdwj.skill1.needcp.ToString();
                    nowskill = nwj.zdwj.skill1;
                    skilclicks[0].OnPress(true);
                }
                else if (nowskill.skillname == nwj.zdwj.skillsp.skillname)
                {
                    skilldesc.text = nwj.zdwj.skillsp.desc;
                    skilldescneedcp.text = nwj.zdwj.skillsp.needcp.ToString();
                    nowskill = nwj.zdwj.skillsp;
                    skilclicks[3].OnPress(true);
                }
            }
            else
            {
                skilldesc.text = nwj.zdwj.skill1.desc;
                skilldescneedcp.text = nwj.zdwj.skill1.needcp.ToString();
                nowskill = nwj.zdwj.skill1;
                skilclicks[0].OnPress(true);
                CloseNowSkillDesc();
            }
        }
        // Targets depend on nowskill, so they are rebuilt after every selection.
        UpdateSkillClick();

        // Marks nwj as awaiting a choice; SetZidong checks this before sending an action on the
        // player's behalf.
        nwj.isActioning = true;
    }

    /// <summary>
    /// True when any dead warrior on the player's side has a skillsp other than the named exempt
    /// one. Pve-like modes treat teamcode below 10 as the side; other modes use nwj's teamcode.
    /// </summary>
    public bool HasTeamMateDead()
    {
        bool tmd = false;
        foreach (ZhandouWujiangManager zm in wujiangs)
        {
            if (zhandoutype == "pve" || zhandoutype == "tve" || zhandoutype == "xieli" || 
                zhandoutype == "pveboss" || zhandoutype == "pvebagua" || zhandoutype == "pveyuanzheng" ||
                zhandoutype == "pvezhanyi")
            {
                if (zm.teamcode < 10 && zm.zdwj.status == "dead")
                {
                    if (zm.zdwj.skillsp.skillname != "太平清领")
                    {
                        tmd = true;
                    }
                }
            }
            else
            {
                if (zm.teamcode == nwj.teamcode && zm.zdwj.status == "dead")
                {
                    if (zm.zdwj.skillsp.skillname != "太平清领")
                    {
                        tmd = true;
                    }
                }
            }
        }
        return tmd;
    }

    

    /// <summary>
    /// Rebuilds target highlights from nowskill.type. Enemy-targeting types pick living enemies,
    /// "fuhuo" picks dead allies except those with the exempt skillsp, and support types pick
    /// living allies. Any other type leaves targetlist as it was.
    /// </summary>
    public void UpdateSkillClick()
    {
        if (nowskill.type == "dantidmg" || nowskill.type == "aoedmg" || nowskill.type == "attack" ||
                nowskill.type == "chaofeng" || nowskill.type == "shuimian")
        {
            ClearTarget();
            foreach (ZhandouWujiangManager zm in wujiangs)
            {
                if (zhandoutype == "pve" || zhandoutype == "tve" || zhandoutype == "xieli" ||
                    zhandoutype == "pveboss" || zhandoutype == "pvebagua" || zhandoutype == "pveyuanzheng" ||
                    zhandoutype == "pvezhanyi")
                {
                    if (zm.teamcode >= 10 && zm.zdwj.status != "dead")
                    {
                        targetlist.Add(zm);
                        zm.OpenCanSelect(string.Empty);
                    }
                }
                else
                {
                    if (zm.teamcode != teamcode && zm.zdwj.status != "dead")
                    {
                        targetlist.Add(zm);
                        zm.OpenCanSelect(string.Empty);
                    }
                }
            }
        }
        else if (nowskill.type == "fuhuo")
        {
            ClearTarget();
            foreach (ZhandouWujiangManager zm in wujiangs)
            {
                if (zhandoutype == "pve" || zhandoutype == "tve" || zhandoutype == "xieli" ||
                    zhandoutype == "pveboss" || zhandoutype == "pvebagua" || zhandoutype == "pveyuanzheng" ||
                    zhandoutype == "pvezhanyi")
                {
                    if (zm.teamcode < 10 && zm.zdwj.status == "dead")
                    {
                        if (zm.zdwj.skillsp.skillname != "太平清领")
                        {
                            targetlist.Add(zm);
                            zm.OpenCanSelect("fuhuo");
                        }
                    }
                }
                else
                {
                    if (zm.teamcode == teamcode && zm.zdwj.status == "dead")
                    {
                        if (zm.zdwj.skillsp.skillname != "太平清领")
                        {
                            targetlist.Add(zm);
                            zm.OpenCanSelect("fuhuo");
                        }
                    }
                }
            }
        }
        else if (nowskill.type == "huifu" || nowskill.type == "latiao" || nowskill.type == "dun" || nowskill.type == "buff" || 
            nowskill.type == "actionnow" || nowskill.type == "dehp")
        {
            ClearTarget();
            foreach (ZhandouWujiangManager zm in wujiangs)
            {
                if (zhandoutype == "pve" || zhandoutype == "tve" || zhandoutype == "xieli" ||
                    zhandoutype == "pveboss" || zhandoutype == "pvebagua" || zhandoutype == "pveyuanzheng" ||
                    zhandoutype == "pvezhanyi")
                {
                    if (zm.teamcode < 10 && zm.zdwj.status != "dead")
                    {
                        targetlist.Add(zm);
                        zm.OpenCanSelect("huifu");
                    }
                }
                else
                {
                    if (zm.teamcode == teamcode && zm.zdwj.status != "dead")
                    {
                        targetlist.Add(zm);
                        zm.OpenCanSelect("huifu");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Dead warriors were opened in "fuhuo" mode, so they are closed in that mode; everyone else is
    /// closed with the empty mode.
    /// </summary>
    public void ClearTarget()
    {
        foreach (ZhandouWujiangManager zm in targetlist)
        {
            if (zm.zdwj.status == "dead")
            {
                zm.CloseCanSelect("fuhuo");
            }
            else
            {
                zm.CloseCanSelect(string.Empty);
            }
        }
        targetlist.Clear();
    }

    /// <summary>
    /// Retreat, like the enemy-info buttons below, is ignored while the friend panel or the enemy
    /// description is open.
    /// </summary>
    public void Chetui()
    {
        if (FriendsManager._instance.IsFriendInterActive())
        {
            return;
        }
        if (enemeyinfoDesc.activeInHierarchy)
        {
            return;
        }
        SGManager._instance.Chetui();
    }

    public void EnemyInfo()
    {
        if (FriendsManager._instance.IsFriendInterActive())
        {
            return;
        }
        if (enemeyinfoDesc.activeInHierarchy)
        {
            return;
        }
        // Toggles the info overlays on all warriors; the boss lookup button appears only when
        // opening and while the boss bar is visible.
        if (isqingbaoopen)
        {
            isqingbaoopen = false;
            foreach (ZhandouWujiangManager zwm in wujiangs)
            {
                zwm.HiddenQingbao();
            }
            lookupbossbtn.SetActive(false);
        }
        else
        {
            isqingbaoopen = true;
            foreach (ZhandouWujiangManager zwm in wujiangs)
            {
                zwm.ShowQingbao();
            }
            if (booshpG.activeInHierarchy)
            {
                lookupbossbtn.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Opens the detailed description panel for one warrior.
    /// </summary>
    public void EnemyInfoByZWM(ZhandouWujiangManager zwm)
    {
        if (FriendsManager._instance.IsFriendInterActive())
        {
            return;
        }
        if (enemeyinfoDesc.activeInHierarchy)
        {
            return;
        }
        enemeyinfoDesc.SetActive(true);
        EnemyInfoDescManager._instance.InitAllWujiang();
        EnemyInfoDescManager._instance.UpdateShow(zwm.zdwj);
    }

    /// <summary>
    /// Restarts the 3 s auto-close; a skill with needcd above 1 gets a green cooldown note in NGUI
    /// colour markup.
    /// </summary>
    public void ShowNowSkillDesc(ZhandouSkill zs)
    {
        skilldesctimer = 0f;
        nowskilldesc.SetActive(true);
        nowskilldescname.text = zs.skillname;
        nowskilldescdesc.text = zs.desc;
        if (zs.needcd > 1)
        {
            nowskilldescdesc.text += "\n[00ff00](冷却" + zs.needcd + "回合)[-]";
        }
        nowskillneedcp.text = zs.needcp + string.Empty;
    }

    public void CloseNowSkillDesc()
    {
        nowskilldesc.SetActive(false);
    }

    public void ShowBossSkillDesc(ZhandouSkill zs)
    {
        bossskilldesc.SetActive(true);
        bossskilldescname.text = zs.skillname;
        bossskilldescdesc.text = zs.desc;
    }

    public void CloseBossSkillDesc()
    {
        bossskilldesc.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the boss skill row for poscode 6 from its non-empty skills, in the order skill1,
    /// skill2, skill3, skillsp; the class label is kept only for the five listed values.
    /// </summary>
    public void InitBossSkill()
    {
        for (int i = bossskillgrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(bossskillgrid.transform.GetChild(i).gameObject);
        }

        ZhandouWujiang wj = GetwujiangByposcode(6);
        if (wj != null)
        {
            bossname.text = wj.name;
            if (wj.pro == "剑" || wj.pro == "枪" || wj.pro == "骑" || wj.pro == "弓" || wj.pro == "策")
            {
                bosspro.text = wj.pro;
            }
            else
            {
                bosspro.text = string.Empty;
            }
            List<ZhandouSkill> zss = new List<ZhandouSkill>();
            if (wj.skill1.skillname != string.Empty)
            {
                zss.Add(wj.skill1);
            }
            if (wj.skill2.skillname != string.Empty)
            {
                zss.Add(wj.skill2);
            }
            if (wj.skill3.skillname != string.Empty)
            {
                zss.Add(wj.skill3);
            }
            if (wj.skillsp.skillname != string.Empty)
            {
                zss.Add(wj.skillsp);
            }
            foreach (ZhandouSkill zs in zss)
            {
                GameObject nt = NGUITools.AddChild(bossskillgrid, bossskillpref);
                nt.GetComponent<BossSkillPref>().UpdateShow(zs);
            }

            bossskillgrid.GetComponent<UIGrid>().repositionNow = true;
        }
    }

    /// <summary>
    /// Refreshes the existing boss skill rows in place, in the same order InitBossSkill uses. Rows
    /// beyond the skill count are left alone and no rows are created.
    /// </summary>
    public void UpdateBossSkill()
    {
        ZhandouWujiang wj = GetwujiangByposcode(6);
        if (wj != null)
        {
            List<ZhandouSkill> zss = new List<ZhandouSkill>();
            if (wj.skill1.skillname != string.Empty)
            {
                zss.Add(wj.skill1);
            }
            if (wj.skill2.skillname != string.Empty)
            {
                zss.Add(wj.skill2);
            }
            if (wj.skill3.skillname != string.Empty)
            {
                zss.Add(wj.skill3);
            }
            if (wj.skillsp.skillname != string.Empty)
            {
                zss.Add(wj.skillsp);
            }
            for (int i = 0; i < bossskillgrid.transform.childCount; i++)
            {
                if (i < zss.Count)
                {
                    BossSkillPref bsp = bossskillgrid.transform.GetChild(i).GetComponent<BossSkillPref>();
                    bsp.UpdateShow(zss[i]);
                }
            }
        }
    }

    /// <summary>
    /// buffsinfo is "poscode|buff|buff..." as in UpdateBuffs; field 0 and empty fields are skipped.
    /// Buffs of the same type merge into one icon with a count, so two of one type and one of
    /// another give two icons, the first labelled 2.
    /// </summary>
    public void UpdateBossBuff(string buffsinfo)
    {
        for (int i = bossbuffgrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(bossbuffgrid.transform.GetChild(i).gameObject);
        }

        Debug.Log(buffsinfo);
        List<Buff> buf1 = new List<Buff>();
        string[] sb = buffsinfo.Split('|');
        if (sb.Length > 1)
        {
            for (int j = 1; j < sb.Length; j++)
            {
                if (sb[j] == string.Empty)
                {
                    continue;
                }
                Buff b = new Buff(sb[j]);
                b.num = 1;
                bool isyoumy = false;
                foreach (Buff b1 in buf1)
                {
                    if (b1.type == b.type)
                    {
                        isyoumy = true;
                        b1.num++;
                        break;
                    }
                }
                if (!isyoumy)
                {
                    buf1.Add(b);
                }
            }
            for (int i = 0; i < buf1.Count; i++)
            {
                Buff v = buf1[i];
                GameObject bg = NGUITools.AddChild(bossbuffgrid, bossbuffpref);
                bg.GetComponent<UISprite>().spriteName = v.icon;
                // Durations of 100 or more show no number.
                if (v.time >= 100)
                {
                    bg.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
                }
                else
                {
                    bg.transform.GetChild(0).GetComponent<UILabel>().text = v.time.ToString();
                }
                if (v.num > 1)
                {
                    bg.transform.GetChild(1).GetComponent<UILabel>().text = string.Empty + v.num;
                }
                else
                {
                    bg.transform.GetChild(1).GetComponent<UILabel>().text = string.Empty;
                }
                // Each icon steps 0.055 world units to the right of its spawn position per index;
                // the third icon sits 0.11 to the right.
                int hj = i;
                float startx = 0f;
                float starty = 0f;
                float jiangeshu = 0.055f;
                bg.transform.position += new Vector3(startx + hj * jiangeshu, starty, 0f);
            }
        }
    }

    /// <summary>
    /// Shows the warrior at poscode 6 in the enemy description; a warrior must sit there.
    /// </summary>
    public void LookUpQingbao()
    {
        EnemyInfoByZWM(GetZDWJMByPoscode(6));
    }

    /// <summary>
    /// Lists the buffs of the warrior at poscode 6 in bufGrid; a warrior must sit there.
    /// </summary>
    public void ShowBuffDesc()
    {
        ZhandouWujiang zw = GetZDWJMByPoscode(6).zdwj;
        for (int i = bufGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(bufGrid.transform.GetChild(i).gameObject);
        }

        foreach (Buff buf in zw.buffs)
        {
            GameObject n = NGUITools.AddChild(bufGrid, bufPref);
            n.GetComponent<EnemyBufPref>().UpdateShow(buf);
        }

        bufGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Starts the roughly 10 s choice timer that Update drains.
    /// </summary>
    public void StartChoose()
    {
        zhandouchoosetimebar.value = 1f;
        isstartzhandouchoose = true;
    }

    /// <summary>
    /// s is '|'-separated and needs at least three options; the slots show them in order and the
    /// timer starts.
    /// </summary>
    public void Open3x1(string s)
    {
        zhandouchoosebg.SetActive(true);
        zhandouchoose3x1g.SetActive(true);
        zhandouchoose2x1g.SetActive(false);

        string[] ss = s.Split('|');
        for (int i = 0; i < 3; i++)
        {
            zhandouchoose3x1[i].UpdateShow(ss[i]);
        }

        StartChoose();
    }

    /// <summary>
    /// s is '|'-separated and needs at least two options; the slots show them in order and the
    /// timer starts.
    /// </summary>
    public void Open2x1(string s)
    {
        zhandouchoosebg.SetActive(true);
        zhandouchoose2x1g.SetActive(true);
        zhandouchoose3x1g.SetActive(false);

        string[] ss = s.Split('|');
        for (int i = 0; i < 2; i++)
        {
            zhandouchoose2x1[i].UpdateShow(ss[i]);
        }

        StartChoose();
    }

    /// <summary>
    /// The self and enemy decks share one grid, so opening one replaces the other.
    /// </summary>
    public void OpenSelfDantiaoCards()
    {
        dantiaocardsInter.SetActive(true);
        for (int i = dantiaocardsgrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(dantiaocardsgrid.transform.GetChild(i).gameObject);
        }

        foreach (DantiaoCard dc in selfcards)
        {
            GameObject n = NGUITools.AddChild(dantiaocardsgrid, dantiaocardspref);
            n.GetComponent<DantiaoCardPref>().Updateshow(dc);
        }

        dantiaocardsgrid.GetComponent<UIGrid>().repositionNow = true;
    }

    public void OpenEnemyDantiaoCards()
    {
        dantiaocardsInter.SetActive(true);
        for (int i = dantiaocardsgrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(dantiaocardsgrid.transform.GetChild(i).gameObject);
        }

        foreach (DantiaoCard dc in enemycards)
        {
            GameObject n = NGUITools.AddChild(dantiaocardsgrid, dantiaocardspref);
            n.GetComponent<DantiaoCardPref>().Updateshow(dc);
        }

        dantiaocardsgrid.GetComponent<UIGrid>().repositionNow = true;
    }

    public void CloseDantiaocards()
    {
        dantiaocardsInter.SetActive(false);
    }

    /// <summary>
    /// Only cards whose ur is "SP" appear in the side row; the enemy row below follows the same
    /// rule.
    /// </summary>
    public void UpdateSelfYuchengCard()
    {
        selfyuchenginter.SetActive(true);
        for (int i = selfyuchenggrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(selfyuchenggrid.transform.GetChild(i).gameObject);
        }

        foreach (DantiaoCard dc in selfcards)
        {
            if (dc.ur == "SP")
            {
                GameObject n = NGUITools.AddChild(selfyuchenggrid, yuchengpref);
                n.GetComponent<dantiaoyuchengpref>().Updateshow(dc);
            }
        }

        selfyuchenggrid.GetComponent<UIGrid>().repositionNow = true;
    }

    public void UpdateEnemyYuchengCard()
    {
        enemyyuchenginter.SetActive(true);
        for (int i = enemyyuchenggrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(enemyyuchenggrid.transform.GetChild(i).gameObject);
        }

        foreach (DantiaoCard dc in enemycards)
        {
            if (dc.ur == "SP")
            {
                GameObject n = NGUITools.AddChild(enemyyuchenggrid, yuchengpref);
                n.GetComponent<dantiaoyuchengpref>().Updateshow(dc);
            }
        }

        enemyyuchenggrid.GetComponent<UIGrid>().repositionNow = true;
    }
}
