/*
 * Builds the pre-battle roster screen and sends the chosen lineup onward. Updateshow and
 * UpdateShowByPro sort the shared SGManager wujiangs list, may reverse it, filter it by
 * SGManager.xiandingchuzhan and a pro key, and hand the result to SGManager.JiazaiWujiangsStart to
 * fill the grid. Picks held in chuzhanlist slots through their ChuzhanShow components are restored
 * by calling OnClick on grid items, or by writing straight into a free slot. Chuzheng and Shoubei
 * read those slots and build a comma-joined id string with a prefix set by SGManager.zhandoutype.
 * They clear each isSelect flag they read and pass the string to SGGameManager.
 */
using UnityEngine;

using System.Collections.Generic;
using LitJson;

public class ChuzhanzhunbeiManager : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so the most recently woken instance wins. Updateshow reaches chuzhanlist
    /// through this reference and not through this.
    /// </summary>
    public static ChuzhanzhunbeiManager _instance;

    public UILabel lv;
    public UILabel lvmax;
    public UILabel exp;
    public UILabel str;
    public UILabel hp;
    public UILabel def;
    public UILabel spd;
    public UILabel crt;
    public UILabel crtd;
    public UILabel hit;
    public UILabel resist;
    public UILabel strlevel;
    public UILabel hplevel;
    public UILabel deflevel;
    public UILabel spdlevel;
    public UILabel crtlevel;
    public UILabel skill1name;
    public UILabel skill1level;
    public UILabel skill2name;
    public UILabel skill2level;
    public UILabel skill3name;
    public UILabel skill3level;
    public UILabel skillspname;
    public UILabel skillsplevel;
    public GameObject grid;
    public GameObject pref;
    public GameObject shuxing;
    public UILabel needjl;
    public GameObject chuzhanbtn;
    public GameObject shoubeibtn;

    /// <summary>
    /// Slot objects, read in list order. Their order sets the order of ids in the strings that
    /// Chuzheng and Shoubei build. Most loops call GetComponent&lt;ChuzhanShow&gt;() and use the
    /// result without a null check, so they rely on every slot carrying that component. Updateshow
    /// treats an inactive slot as free.
    /// </summary>
    public List<GameObject> chuzhanlist = new List<GameObject>();
    /// <summary>
    /// Frame objects. Updateshow activates those whose index is below SGManager.chuzhanmaxnum and
    /// hides the rest.
    /// </summary>
    public List<GameObject> chuzhanframelist = new List<GameObject>();
    public List<MyWujiangPref> mwjs = new List<MyWujiangPref>();

    public int maxchuzhannum = 5;
    /// <summary>
    /// Ids recorded by SetLastWjids just before a battle is launched. Updateshow replays them in
    /// "zhandou" mode, but only while isneedjuli stays true.
    /// </summary>
    public List<string> lastwjids = new List<string>();


    /// <summary>
    /// Awake.
    /// </summary>
    void Awake() {
        _instance = this;
    }
    /// <summary>
    /// Start.
    /// </summary>
    void Start() {

    }

    /// <summary>
    /// Update.
    /// </summary>
    void Update() {

    }

    void OnEnable() {
        // Clears c.wj on every slot that has a ChuzhanShow before the rebuild. Without this, stale
        // slot contents would survive until Updateshow replays selections.
        foreach (GameObject g in chuzhanlist) {
            ChuzhanShow c = g.GetComponent<ChuzhanShow>();
            if (c != null) {
                c.wj = null;
            }
        }
        // Uses the defaults: no reversal and an empty pro. This takes the
        // xiandingchuzhan-or-everything branch of Updateshow.
        Updateshow();
    }
    void OnDisable() {

    }

    /// <summary>
    /// Daoxu this instance.
    /// </summary>
    public void Daoxu() {
        // Ids are copied out first because UpdateShowByPro deactivates every slot and rebuilds the
        // grid. The slots' contents cannot be read reliably after that call.
        List<string> ids = new List<string>();
        foreach (GameObject g in chuzhanlist) {
            ChuzhanShow c = g.GetComponent<ChuzhanShow>();
            if (c.wj != null) {
                Debug.Log(c.wj.name + " " + c.wj.id);
                ids.Add(c.wj.id);
            }
        }
        // The "倒" key re-sorts with that value and then reverses SGManager.wujiangs, so the grid
        // shows the opposite order.
        UpdateShowByPro("倒");
        // Replays OnClick on each captured id's new grid item, in slot order. For example, slots
        // holding "a" then "b" replay a first, then b. An id with no item in the rebuilt grid is
        // skipped.
        foreach (string id in ids) {
            MyWujiangPref m = GetPrefByWujiangId(id);
            Debug.Log(id + " ");
            if (m != null) {
                Debug.Log(id + " --");
                m.OnClick();
            }
        }
    }
    /// <summary>
    /// Jian this instance.
    /// </summary>
    public void Jian() {
        // Same capture, rebuild and replay pattern as Daoxu, with the "剑" key. Because that key
        // filters the grid, earlier picks whose pro does not match find no grid item and are not
        // replayed.
        List<string> ids = new List<string>();
        foreach (GameObject g in chuzhanlist) {
            ChuzhanShow c = g.GetComponent<ChuzhanShow>();
            if (c.wj != null) {
                ids.Add(c.wj.id);
            }
        }
        // The filter runs inside UpdateShowByPro. Only generals whose pro equals this key reach
        // the grid.
        UpdateShowByPro("剑");
        foreach (string id in ids) {
            MyWujiangPref m = GetPrefByWujiangId(id);
            if (m != null) {
                m.OnClick();
            }
        }
    }
    /// <summary>
    /// Qiang this instance.
    /// </summary>
    public void Qiang() {
        // Same capture and replay as Jian, filtering with the "枪" key.
        List<string> ids = new List<string>();
        foreach (GameObject g in chuzhanlist) {
            ChuzhanShow c = g.GetComponent<ChuzhanShow>();
            if (c.wj != null) {
                ids.Add(c.wj.id);
            }
        }
        UpdateShowByPro("枪");
        foreach (string id in ids) {
            MyWujiangPref m = GetPrefByWujiangId(id);
            if (m != null) {
                m.OnClick();
            }
        }
    }
    /// <summary>
    /// Qi this instance.
    /// </summary>
    public void Qi() {
        // Same capture and replay as Jian, filtering with the "骑" key.
        List<string> ids = new List<string>();
        foreach (GameObject g in chuzhanlist) {
            ChuzhanShow c = g.GetComponent<ChuzhanShow>();
            if (c.wj != null) {
                ids.Add(c.wj.id);
            }
        }
        UpdateShowByPro("骑");
        foreach (string id in ids) {
            MyWujiangPref m = GetPrefByWujiangId(id);
            if (m != null) {
                m.OnClick();
            }
        }
    }
    /// <summary>
    /// Gong this instance.
    /// </summary>
    public void Gong() {
        // Same capture and replay as Jian, filtering with the "弓" key.
        List<string> ids = new List<string>();
        foreach (GameObject g in chuzhanlist) {
            ChuzhanShow c = g.GetComponent<ChuzhanShow>();
            if (c.wj != null) {
                ids.Add(c.wj.id);
            }
        }
        UpdateShowByPro("弓");
        foreach (string id in ids) {
            MyWujiangPref m = GetPrefByWujiangId(id);
            if (m != null) {
                m.OnClick();
            }
        }
    }
    /// <summary>
    /// Ce this instance.
    /// </summary>
    public void Ce() {
        // Same capture and replay as Jian, filtering with the "策" key.
        List<string> ids = new List<string>();
        foreach (GameObject g in chuzhanlist) {
            ChuzhanShow c = g.GetComponent<ChuzhanShow>();
            if (c.wj != null) {
                ids.Add(c.wj.id);
            }
        }
        UpdateShowByPro("策");
        foreach (string id in ids) {
            MyWujiangPref m = GetPrefByWujiangId(id);
            if (m != null) {
                m.OnClick();
            }
        }
    }

    /// <summary>
    /// Updates the show by pro.
    /// </summary>
    /// <param name="pro">Pro.</param>
    public void UpdateShowByPro(string pro = "") {
        // Hides every slot and the detail panel before rebuilding. Callers that want picks kept
        // must read the slots before calling this, as the class-key methods do.
        for (int i = 0; i < chuzhanlist.Count; i++) {
            chuzhanlist[i].SetActive(false);
        }
        shuxing.SetActive(false);

        // The pro value also goes to the sort. An empty string gives the default sort order.
        SGManager._instance.WujiangListSort(SGManager._instance.wujiangs, string.Empty, true, pro);
        // The reversed copy replaces SGManager.wujiangs itself. Any later reader of that list,
        // including a following Updateshow, starts from the reversed order.
        if (pro == "倒") {
            List<Wujiang> reversedlist = new List<Wujiang>();
            for (int i = SGManager._instance.wujiangs.Count - 1; i >= 0; i--) {
                reversedlist.Add(SGManager._instance.wujiangs[i]);
            }
            SGManager._instance.wujiangs = reversedlist;
        }

        List<Wujiang> optilist2 = new List<Wujiang>();
        // With no key or the reverse key, a non-empty xiandingchuzhan limits the list to its ids.
        // Ids are compared as strings through wujiangid + string.Empty, so a wujiangid of 12
        // matches an entry "12".
        if (pro == string.Empty || pro == "倒") {
            if (SGManager._instance.xiandingchuzhan.Count > 0) {
                foreach (Wujiang w in SGManager._instance.wujiangs) {
                    Debug.Log(w.name + "-" + w.wujiangid);
                    if (SGManager._instance.xiandingchuzhan.Contains(w.wujiangid + string.Empty)) {
                        Debug.Log(w.name + "--" + w.wujiangid);
                        optilist2.Add(w);
                    }
                }
            } else {
                // Assigns SGManager's list itself, not a copy, so the loader receives the shared
                // list object.
                optilist2 = SGManager._instance.wujiangs;
            }
        } else {
            // With a class filter, an empty xiandingchuzhan offers every general, as the
            // unfiltered branch does.
            foreach (Wujiang w in SGManager._instance.wujiangs) {
                if (SGManager._instance.xiandingchuzhan.Count == 0 || SGManager._instance.xiandingchuzhan.Contains(w.wujiangid + string.Empty)) {
                    // A pro value outside the five keys matches none of these tests. Every general
                    // that passes the xiandingchuzhan check is then added.
                    if (pro == "剑") {
                        if (w.pro != "剑") continue;
                    } else if (pro == "枪") {
                        if (w.pro != "枪") continue;
                    } else if (pro == "骑") {
                        if (w.pro != "骑") continue;
                    } else if (pro == "弓") {
                        if (w.pro != "弓") continue;
                    } else if (pro == "策") {
                        if (w.pro != "策") continue;
                    }
                    Debug.Log("chuzhan--" + w.name);
                    optilist2.Add(w);
                }
            }
        }

        //载入武将
        if (SGManager._instance.zhandoutype == "gongdajudian" || SGManager._instance.zhandoutype == "gongdajudianzhushuai"
            || SGManager._instance.zhandoutype == "tiaozhanboss") {
            // The loader's mode string depends on zhandoutype. Both alliance-style types and
            // "tiaozhanboss" share "lianmeng". Any type not listed gets an empty mode.
            SGManager._instance.JiazaiWujiangsStart(grid, optilist2, "lianmeng");
        } else if (SGManager._instance.zhandoutype == "baguazhenfight") {
            SGManager._instance.JiazaiWujiangsStart(grid, optilist2, "baguafight");
        } else if (SGManager._instance.zhandoutype == "yuanzhengfight") {
            SGManager._instance.JiazaiWujiangsStart(grid, optilist2, "yuanzhengfight");
        } else if (SGManager._instance.zhandoutype == "sgtaskfight" || SGManager._instance.zhandoutype == "sgtaskfightzx") {
            Debug.Log(1111);
            SGManager._instance.JiazaiWujiangsStart(grid, optilist2, "sgtaskfight");
        } else {
            SGManager._instance.JiazaiWujiangsStart(grid, optilist2, string.Empty);
        }
    }

    /// <summary>
    /// Updateshow this instance.
    /// </summary>
    /// <param name="isdaoxu">If set to <c>true</c> isdaoxu.</param>
    /// <param name="pro">Pro.</param>
    public void Updateshow(bool isdaoxu = false, string pro = "") {
        Debug.Log(SGManager._instance.zhandoutype);

        // The two zhanyi types and the two sgtaskfight types keep whatever chuzhanmaxnum already
        // holds. "gongdazhudi" forces 4. All other types use 5, except in "shoubei" preparation,
        // which keeps the existing value.
        if (SGManager._instance.zhandoutype == "zhanyi" || SGManager._instance.zhandoutype == "zhanyishijianfight"
            || SGManager._instance.zhandoutype == "sgtaskfight" || SGManager._instance.zhandoutype == "sgtaskfightzx") {

        } else if (SGManager._instance.zhandoutype == "gongdazhudi") {
            SGManager._instance.chuzhanmaxnum = 4;
        } else {
            if (SGManager._instance.zhunbeiType == "shoubei") {
            } else {
                SGManager._instance.chuzhanmaxnum = 5;
            }
        }
        Debug.Log(SGManager._instance.chuzhanmaxnum);

        // Example: with chuzhanmaxnum 4 and five frames, indices 0 to 3 are shown and index 4 is
        // hidden.
        for (int i = 0; i < chuzhanframelist.Count; i++) {
            Debug.Log("cz:" + i);
            if (i < SGManager._instance.chuzhanmaxnum) {
                Debug.Log("czt:" + i);
                chuzhanframelist[i].SetActive(true);
            } else {
                Debug.Log("czf:" + i);
                chuzhanframelist[i].SetActive(false);
            }
        }

        for (int i = 0; i < chuzhanlist.Count; i++) {
            chuzhanlist[i].SetActive(false);
        }
        shuxing.SetActive(false);

        // Always sorts with an empty pro. Class filtering in this method happens only in the pro
        // branch below.
        SGManager._instance.WujiangListSort(SGManager._instance.wujiangs, string.Empty, true, string.Empty);
        // Reversal builds a new list and stores it back into SGManager.wujiangs, as in
        // UpdateShowByPro.
        if (isdaoxu) {
            List<Wujiang> reversedlist = new List<Wujiang>();
            for (int i = SGManager._instance.wujiangs.Count - 1; i >= 0; i--) {
                reversedlist.Add(SGManager._instance.wujiangs[i]);
            }
            SGManager._instance.wujiangs = reversedlist;
        }

        List<Wujiang> optilist2 = new List<Wujiang>();
        // In this method a non-empty pro keeps only ids in xiandingchuzhan. An empty
        // xiandingchuzhan therefore yields no entries here, unlike UpdateShowByPro.
        if (pro == string.Empty) {
            if (SGManager._instance.xiandingchuzhan.Count > 0) {
                foreach (Wujiang w in SGManager._instance.wujiangs) {
                    Debug.Log(w.name + "-" + w.wujiangid);
                    if (SGManager._instance.xiandingchuzhan.Contains(w.wujiangid + string.Empty)) {
                        Debug.Log(w.name + "--" + w.wujiangid);
                        optilist2.Add(w);
                    }
                }
            } else {
                optilist2 = SGManager._instance.wujiangs;
            }

        } else {
            foreach (Wujiang w in SGManager._instance.wujiangs) {
                if (SGManager._instance.xiandingchuzhan.Contains(w.wujiangid + string.Empty)) {
                    if (pro == "剑") {
                        if (w.pro != "剑") continue;
                    } else if (pro == "枪") {
                        if (w.pro != "枪") continue;
                    } else if (pro == "骑") {
                        if (w.pro != "骑") continue;
                    } else if (pro == "弓") {
                        if (w.pro != "弓") continue;
                    } else if (pro == "策") {
                        if (w.pro != "策") continue;
                    }
                    Debug.Log("chuzhan--" + w.name);
                    optilist2.Add(w);
                }
            }
        }

        //载入武将
        Debug.Log(SGManager._instance.zhandoutype);
        // isneedjuli becomes false for the four special loader modes. That later zeroes the needjl
        // label, except in baguazhenfight, and skips the lastwjids replay.
        bool isneedjuli = true;
        if (SGManager._instance.zhandoutype == "gongdajudian" || SGManager._instance.zhandoutype == "gongdajudianzhushuai"
            || SGManager._instance.zhandoutype == "tiaozhanboss") {
            isneedjuli = false;
            SGManager._instance.JiazaiWujiangsStart(grid, optilist2, "lianmeng");
        } else if (SGManager._instance.zhandoutype == "baguazhenfight") {
            isneedjuli = false;
            SGManager._instance.JiazaiWujiangsStart(grid, optilist2, "baguafight");
        } else if (SGManager._instance.zhandoutype == "yuanzhengfight") {
            isneedjuli = false;
            SGManager._instance.JiazaiWujiangsStart(grid, optilist2, "yuanzhengfight");
        } else if (SGManager._instance.zhandoutype == "sgtaskfight" || SGManager._instance.zhandoutype == "sgtaskfightzx") {
            isneedjuli = false;
            Debug.Log(1111);
            SGManager._instance.JiazaiWujiangsStart(grid, optilist2, "sgtaskfight");
        } else {
            SGManager._instance.JiazaiWujiangsStart(grid, optilist2, string.Empty);
        }

        //距离显示
        string[] tempstr = SGManager._instance.needjlinfo.Split(',');
        // Every branch of the chain below assigns the label. The final value is set by
        // zhandoutype.
        needjl.text = "0";
        if (SGManager._instance.GetZhangjieIndex() < 100) {
            needjl.text = "20";
        }
        // Traced values: "jianghun" gives 30. "baguazhenfight" and "zhanyi" give 5.
        // "yuanzhengzhudi", "gongdazhudi" and "gongdajudian" give 0. Every other type, such as
        // "zhuxian", gives 20.
        if (SGManager._instance.zhandoutype == "jianghun") {
            needjl.text = "30";
        } else if (SGManager._instance.zhandoutype == "baguazhenfight") {
            needjl.text = "5";
        } else if (SGManager._instance.zhandoutype == "yuanzhengzhudi") {
            needjl.text = "0";
        } else if (SGManager._instance.zhandoutype == "gongdazhudi") {
            needjl.text = "0";
        } else if (SGManager._instance.zhandoutype == "gongdajudian") {
            needjl.text = "0";
        } else if (SGManager._instance.zhandoutype == "zhanyi") {
            needjl.text = "5";
        } else {
            needjl.text = "20";
        }

        // baguazhenfight keeps its 5 even though isneedjuli is false. Types such as
        // "yuanzhengfight" or "tiaozhanboss" end at 0.
        if (!isneedjuli && SGManager._instance.zhandoutype != "baguazhenfight") {
            needjl.text = "0";
        }
        //如果是出战准备
        if (SGManager._instance.zhunbeiType == "zhandou") {
            // Battle preparation shows the launch button and hides the defence button. The else
            // branch does the reverse.
            chuzhanbtn.SetActive(true);
            shoubeibtn.SetActive(false);
            // Replays the previous lineup only for modes where isneedjuli stayed true. An id that
            // SGManager no longer resolves is dropped.
            if (lastwjids.Count > 0) {
                if (isneedjuli) {
                    foreach (string wjid in lastwjids) {
                        Wujiang wj = SGManager._instance.GetWujiangById(wjid);
                        if (wj != null) {
                            MyWujiangPref m = GetPrefByWujiangId(wjid);
                            if (m != null) {
                                m.OnClick();
                            } else {
                                // With no grid item, the general goes into the first inactive
                                // slot, and isSelect is set so Chuzheng includes it. All slots
                                // were deactivated earlier in this method. If none is free, the id
                                // is dropped.
                                for (int i = 0; i < ChuzhanzhunbeiManager._instance.chuzhanlist.Count; i++) {
                                    if (!ChuzhanzhunbeiManager._instance.chuzhanlist[i].activeInHierarchy) {
                                        ChuzhanzhunbeiManager._instance.chuzhanlist[i].SetActive(true);
                                        ChuzhanzhunbeiManager._instance.chuzhanlist[i].GetComponent<ChuzhanShow>().UpdateShow(wj, null);
                                        wj.isSelect = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        } else {
            // Defence mode restores the lineup from userziyuan.shoubei, the comma list that
            // Shoubei sends. Only a non-empty list is processed.
            chuzhanbtn.SetActive(false);
            shoubeibtn.SetActive(true);
            Userziyuan userziyuantemp = SGManager._instance.userziyuan;

            if (userziyuantemp.shoubei != string.Empty) {
                string[] shoubeistr = userziyuantemp.shoubei.Split(',');
                int tempi = 0;
                foreach (string str in shoubeistr) {
                    // tempi counts only ids that resolve to a general. Processing stops once that
                    // count reaches the number of slots. For example, "3,4" with five slots
                    // restores both.
                    if (tempi >= chuzhanlist.Count) {
                        break;
                    }
                    Wujiang wj = SGManager._instance.GetWujiangById(str);
                    if (wj != null) {
                        MyWujiangPref m = GetPrefByWujiangId(str);
                        if (m != null) {
                            m.OnClick();
                        } else {
                            for (int i = 0; i < ChuzhanzhunbeiManager._instance.chuzhanlist.Count; i++) {
                                if (!ChuzhanzhunbeiManager._instance.chuzhanlist[i].activeInHierarchy) {
                                    ChuzhanzhunbeiManager._instance.chuzhanlist[i].SetActive(true);
                                    ChuzhanzhunbeiManager._instance.chuzhanlist[i].GetComponent<ChuzhanShow>().UpdateShow(wj, null);
                                    wj.isSelect = true;
                                    break;
                                }
                            }
                        }
                        // The increment sits inside the found-general check, so unresolved entries
                        // do not use up a slot.
                        tempi++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Gets the pref by wujiang identifier.
    /// </summary>
    /// <returns>The pref by wujiang identifier.</returns>
    /// <param name="id">Identifier.</param>
    public MyWujiangPref GetPrefByWujiangId(string id) {
        // Linear search over the UIGrid children. Each child must carry a MyWujiangPref whose wj
        // is set. It returns the first child whose wj.id equals id, or null when none matches.
        foreach (Transform child in grid.GetComponent<UIGrid>().GetChildList()) {
            if (child.GetComponent<MyWujiangPref>().wj.id == id) {
                return child.GetComponent<MyWujiangPref>();
            }
        }
        return null;
    }

    /// <summary>
    /// Shows the shuxing.
    /// </summary>
    /// <param name="wj">Wj.</param>
    public void ShowShuxing(Wujiang wj) {
        // Activates the panel before filling it, so the labels being written belong to a visible
        // panel.
        shuxing.SetActive(true);
        UpdateShowWujiangQingbao(wj);
    }

    /// <summary>
    /// Updates the show wujiang qingbao.
    /// </summary>
    /// <param name="wj">Wj.</param>
    public void UpdateShowWujiangQingbao(Wujiang wj) {
        // Fills every detail label from wj. The SGManager helpers supply the derived values.
        lv.text = wj.level + "";
        // Level cap derived from star count. For example, star 3 gives 3*5+10 = 25.
        lvmax.text = (wj.star * 5 + 10) + "";
        // Shown as current exp over the requirement from GetExpByLevel for this level and name.
        exp.text = wj.exp + "/" + SGManager._instance.GetExpByLevel(wj.level, wj.name);
        // When pjstr is non-empty, the stored pj strings are used for four grades. Otherwise each
        // grade is computed through GetSLevel. The crt grade is always computed.
        if (wj.pjstr != string.Empty) {
            SGManager.ChangeSlevelColor(strlevel, wj.pjstr);
            SGManager.ChangeSlevelColor(hplevel, wj.pjhp);
            SGManager.ChangeSlevelColor(deflevel, wj.pjdef);
            SGManager.ChangeSlevelColor(spdlevel, wj.pjspd);
        } else {
            SGManager.ChangeSlevelColor(strlevel, SGManager._instance.GetSLevel(wj, "str", wj.str, wj.level, wj.star));
            SGManager.ChangeSlevelColor(hplevel, SGManager._instance.GetSLevel(wj, "hp", wj.hp, wj.level, wj.star));
            SGManager.ChangeSlevelColor(deflevel, SGManager._instance.GetSLevel(wj, "def", wj.def, wj.level, wj.star));
            SGManager.ChangeSlevelColor(spdlevel, SGManager._instance.GetSLevel(wj, "spd", wj.spd, wj.level, wj.star));
        }
        SGManager.ChangeSlevelColor(crtlevel, SGManager._instance.GetSLevel(wj, "crt", wj.crt, wj.level, wj.star));
        // The bonus suffix appears only when the jh value is positive. For example, str 120 with
        // jhstr 15 shows "120+15", and jhstr 0 shows "120".
        str.text = wj.str.ToString() + (wj.jhstr > 0 ? "+" + wj.jhstr : string.Empty);
        hp.text = wj.hp.ToString() + (wj.jhhp > 0 ? "+" + wj.jhhp : string.Empty);
        def.text = wj.def.ToString() + (wj.jhdef > 0 ? "+" + wj.jhdef : string.Empty);
        // The spd and percentage bonuses are rounded with Mathf.RoundToInt. For example, crt 10
        // with jhcrt 2.6 shows "10%+3%", and with no bonus it shows "10%".
        spd.text = wj.spd.ToString() + (wj.jhspd > 0 ? "+" + Mathf.RoundToInt(wj.jhspd) : string.Empty);
        crt.text = wj.crt.ToString() + (wj.jhcrt > 0 ? "%+" + Mathf.RoundToInt(wj.jhcrt) + "%" : "%");
        crtd.text = wj.crtd.ToString() + (wj.jhcrtd > 0 ? "%+" + Mathf.RoundToInt(wj.jhcrtd) + "%" : "%");
        hit.text = wj.hit.ToString() + (wj.jhhit > 0 ? "%+" + Mathf.RoundToInt(wj.jhhit) + "%" : "%");
        resist.text = wj.resist.ToString() + (wj.jhresist > 0 ? "%+" + Mathf.RoundToInt(wj.jhresist) + "%" : "%");

        // Skill strings are split on '=' into a name and a level. Index 1 requires an '=' to be
        // present. skill1 and skill3 are always read this way.
        skill1name.text = wj.skill1.Split('=')[0];
        skill1level.text = wj.skill1.Split('=')[1];
        if (wj.skill2 != string.Empty) {
            // skill2 shows its name and level only when isJuexing is at least 1. skillsp needs at
            // least 2. Below those values the name shows "未解锁" and the level is blank. An empty
            // skill string blanks both labels.
            if (wj.isJuexing >= 1) {
                skill2name.text = wj.skill2.Split('=')[0];
                skill2level.text = wj.skill2.Split('=')[1];
            } else {
                skill2name.text = "未解锁";
                skill2level.text = string.Empty;
            }
        } else {
            skill2name.text = string.Empty;
            skill2level.text = string.Empty;
        }
        skill3name.text = wj.skill3.Split('=')[0];
        skill3level.text = wj.skill3.Split('=')[1];
        if (wj.skillsp != string.Empty) {
            if (wj.isJuexing >= 2) {
                skillspname.text = wj.skillsp.Split('=')[0];
                skillsplevel.text = wj.skillsp.Split('=')[1];
            } else {
                skillspname.text = "未解锁";
                skillsplevel.text = string.Empty;
            }
        } else {
            skillspname.text = string.Empty;
            skillsplevel.text = string.Empty;
        }
    }

    /// <summary>
    /// Shoubei this instance.
    /// </summary>
    public void Shoubei() {
        // Writes one leading comma per slot so that positions survive. For example, slot 0 holding
        // selected id 7, slot 1 empty and slot 2 holding an unselected id gives ",7,,".
        string waiquanjiemihoushoubeiwujiangs = string.Empty;
        foreach (GameObject g in chuzhanlist) {
            ChuzhanShow c = g.GetComponent<ChuzhanShow>();
            if (c.wj != null) {
                if (c.wj.isSelect) {
                    // Clears isSelect while reading, so a later read of the same slots finds
                    // nothing selected.
                    waiquanjiemihoushoubeiwujiangs = waiquanjiemihoushoubeiwujiangs + "," + c.wj.id;
                    c.wj.isSelect = false;
                } else {
                    waiquanjiemihoushoubeiwujiangs += ",";
                }
            } else {
                waiquanjiemihoushoubeiwujiangs += ",";
            }
        }
        // The lineup leaves through SetAction2000 with the "shoubei" action. Updateshow later
        // reads the stored userziyuan.shoubei back.
        SGGameManager._instance.SetAction2000("shoubei", waiquanjiemihoushoubeiwujiangs);
    }

    /// <summary>
    /// Sets the last wjids.
    /// </summary>
    public void SetLastWjids() {
        // Must run before the Chuzheng build loops, because those loops clear isSelect. Called
        // afterwards, it would record nothing.
        lastwjids.Clear();
        foreach (GameObject g in chuzhanlist) {
            ChuzhanShow c = g.GetComponent<ChuzhanShow>();
            if (c.wj != null) {
                if (c.wj.isSelect) {
                    lastwjids.Add(c.wj.id);
                }
            }
        }
    }

    /// <summary>
    /// Chuzheng this instance.
    /// </summary>
    public void Chuzheng() {
        // xiandingchuzhan is emptied on every call, even when a branch below returns early for
        // lack of junliang.
        SGManager._instance.xiandingchuzhan.Clear();
        Debug.Log(SGManager._instance.zhandoutype);
        Userziyuan userziyuantemp = SGManager._instance.userziyuan;

        if (SGManager._instance.zhandoutype == "zhuxian") {
            Debug.Log(2);
            // zhuxian needs junliang of at least 20. Otherwise it shows a tip and calls Cancel.
            if (userziyuantemp.junliang < 20) {
                AllSTipManager._intance.Add("粮草不足");
                Cancel();
                return;
            }
            SetLastWjids();

            // Payload shape is nandu text, "|", tiaozhan count, "|", piannow, ",", zhangjienow,
            // then ",id" for each selected slot. For example, nandu "1", count 2, pian 3, zhangjie
            // 4 and ids 10 and 11 give "1|2|3,4,10,11".
            string nandustr = string.Empty + SGGameManager._instance.nandu.text + "|" + ZhuxianGuanqiaDescManager._instance.GetTiaozhanNum();
            string waiquanjiemihoushoubeiwujiangs = nandustr + "|" + SGManager._instance.piannow + "," + SGManager._instance.zhangjienow;
            foreach (GameObject g in chuzhanlist) {
                ChuzhanShow c = g.GetComponent<ChuzhanShow>();
                if (c.wj != null) {
                    Debug.Log(c.wj.name + " " + c.wj.isSelect);
                    // Only selected slots contribute an id. An occupied slot with isSelect false
                    // is left out, and unlike Shoubei no empty position is kept.
                    if (c.wj.isSelect) {
                        waiquanjiemihoushoubeiwujiangs = waiquanjiemihoushoubeiwujiangs + "," + c.wj.id;
                        c.wj.isSelect = false;
                    }
                } else {
                    Debug.Log("null");
                }
            }
            // zhuxian, juexing, jianghun, gongdazhudi and guoguanzhanjiang launch through
            // ChuzhengGo. The other types go through SetAction2000 with an action name.
            SGGameManager._instance.ChuzhengGo(waiquanjiemihoushoubeiwujiangs);

        } else if (SGManager._instance.zhandoutype == "zhanyi") {
            // zhanyi needs junliang of at least 5. Its payload is "nandu,piannow,zhangjienow"
            // followed by ",id" entries.
            if (userziyuantemp.junliang < 5) {
                AllSTipManager._intance.Add("粮草不足");
                Cancel();
                return;
            }
            SetLastWjids();

            string nandustr = string.Empty + SGGameManager._instance.zynandul.text;
            string waiquanjiemihoushoubeiwujiangs = nandustr + "," + SGManager._instance.piannow + "," + SGManager._instance.zhangjienow;
            foreach (GameObject g in chuzhanlist) {
                ChuzhanShow c = g.GetComponent<ChuzhanShow>();
                if (c.wj != null) {
                    if (c.wj.isSelect) {
                        waiquanjiemihoushoubeiwujiangs = waiquanjiemihoushoubeiwujiangs + "," + c.wj.id;
                        c.wj.isSelect = false;
                    }
                }
            }

            SGGameManager._instance.SetAction2000("zhanyifight", waiquanjiemihoushoubeiwujiangs);

        } else if (SGManager._instance.zhandoutype == "zhanyishijianfight") {
            // No junliang check here. The prefix is ZhanyishijianManager's clicktype.
            SetLastWjids();

            string typestr = ZhanyishijianManager._instance.clicktype;

            string waiquanjiemihoushoubeiwujiangs = typestr;
            foreach (GameObject g in chuzhanlist) {
                ChuzhanShow c = g.GetComponent<ChuzhanShow>();
                if (c.wj != null) {
                    if (c.wj.isSelect) {
                        waiquanjiemihoushoubeiwujiangs = waiquanjiemihoushoubeiwujiangs + "," + c.wj.id;
                        c.wj.isSelect = false;
                    }
                }
            }

            SGGameManager._instance.SetAction2000("zhanyishijianfight", waiquanjiemihoushoubeiwujiangs);

        } else if (SGManager._instance.zhandoutype == "sgtaskfight") {
            // Fixed prefix. This branch and sgtaskfightzx skip SetLastWjids, so lastwjids keeps
            // its earlier value.
            string waiquanjiemihoushoubeiwujiangs = "000004";
            foreach (GameObject g in chuzhanlist) {
                ChuzhanShow c = g.GetComponent<ChuzhanShow>();
                if (c.wj != null) {
                    if (c.wj.isSelect) {
                        waiquanjiemihoushoubeiwujiangs = waiquanjiemihoushoubeiwujiangs + "," + c.wj.id;
                        c.wj.isSelect = false;
                    }
                }
            }

            SGGameManager._instance.SetAction2000("sgtaskfight", waiquanjiemihoushoubeiwujiangs);

        } else if (SGManager._instance.zhandoutype == "sgtaskfightzx") {
            // Prefix joins currentnpcid and sgzxzhandouid with an underscore, for example "8_2",
            // followed by ",id" entries.
            string waiquanjiemihoushoubeiwujiangs = SGManager._instance.currentnpcid + "_" + SGManager._instance.sgzxzhandouid;
            foreach (GameObject g in chuzhanlist) {
                ChuzhanShow c = g.GetComponent<ChuzhanShow>();
                if (c.wj != null) {
                    if (c.wj.isSelect) {
                        waiquanjiemihoushoubeiwujiangs = waiquanjiemihoushoubeiwujiangs + "," + c.wj.id;
                        c.wj.isSelect = false;
                    }
                }
            }

            SGGameManager._instance.SetAction2000("sgtaskfightzx", waiquanjiemihoushoubeiwujiangs);

        } else if (SGManager._instance.zhandoutype == "juexing") {
            Debug.Log(3);
            if (userziyuantemp.junliang < 20) {
                AllSTipManager._intance.Add("粮草不足");
                Cancel();
                return;
            }
            SetLastWjids();

            // Same 20 junliang rule as zhuxian. The prefix is "jx" glued to piannow, for example
            // "jx3,4,10".
            string waiquanjiemihoushoubeiwujiangs = "jx" + SGManager._instance.piannow + "," + SGManager._instance.zhangjienow;
            foreach (GameObject g in chuzhanlist) {
                ChuzhanShow c = g.GetComponent<ChuzhanShow>();
                if (c.wj != null) {
                    if (c.wj.isSelect) {
                        waiquanjiemihoushoubeiwujiangs = waiquanjiemihoushoubeiwujiangs + "," + c.wj.id;
                        c.wj.isSelect = false;
                    }
                }
            }

            SGGameManager._instance.ChuzhengGo(waiquanjiemihoushoubeiwujiangs);

        } else if (SGManager._instance.zhandoutype == "jianghun") {
            Debug.Log(4);
            if (userziyuantemp.junliang < 20) {
                AllSTipManager._intance.Add("粮草不足");
                Cancel();
                return;
            }
            SetLastWjids();

            // Same as juexing but with an "jh" prefix, for example "jh3,4,10".
            string waiquanjiemihoushoubeiwujiangs = "jh" + SGManager._instance.piannow + "," + SGManager._instance.zhangjienow;
            foreach (GameObject g in chuzhanlist) {
                ChuzhanShow c = g.GetComponent<ChuzhanShow>();
                if (c.wj != null) {
                    if (c.wj.isSelect) {
                        waiquanjiemihoushoubeiwujiangs = waiquanjiemihoushoubeiwujiangs + "," + c.wj.id;
                        c.wj.isSelect = false;
                    }
                }
            }

            SGGameManager._instance.ChuzhengGo(waiquanjiemihoushoubeiwujiangs);

        } else if (SGManager._instance.zhandoutype == "gongdazhudi") {
            Debug.Log(5);
            SetLastWjids();

            // The "zdzd," prefix replaces "zd," when iszhudizidong is set. For example, targetid 9
            // gives "zdzd,9,10".
            string waiquanjiemihoushoubeiwujiangs = "zd," + SGManager._instance.targetid;
            if (SGManager._instance.iszhudizidong) {
                waiquanjiemihoushoubeiwujiangs = "zdzd," + SGManager._instance.targetid;
            }
            foreach (GameObject g in chuzhanlist) {
                ChuzhanShow c = g.GetComponent<ChuzhanShow>();
                if (c.wj != null) {
                    if (c.wj.isSelect) {
                        waiquanjiemihoushoubeiwujiangs = waiquanjiemihoushoubeiwujiangs + "," + c.wj.id;
                        c.wj.isSelect = false;
                    }
                }
            }

            SGGameManager._instance.ChuzhengGo(waiquanjiemihoushoubeiwujiangs);

        } else if (SGManager._instance.zhandoutype == "gongdajudian") {
            Debug.Log(5);
            SetLastWjids();

            // Same "jd,targetid" payload as the zhushuai branch. Only the SetAction2000 action
            // name differs.
            string waiquanjiemihoushoubeiwujiangs = "jd," + SGManager._instance.targetid;
            foreach (GameObject g in chuzhanlist) {
                ChuzhanShow c = g.GetComponent<ChuzhanShow>();
                if (c.wj != null) {
                    if (c.wj.isSelect) {
                        waiquanjiemihoushoubeiwujiangs = waiquanjiemihoushoubeiwujiangs + "," + c.wj.id;
                        c.wj.isSelect = false;
                    }
                }
            }

            SGGameManager._instance.SetAction2000("gongdajudiangongda", waiquanjiemihoushoubeiwujiangs);

        } else if (SGManager._instance.zhandoutype == "gongdajudianzhushuai") {
            Debug.Log(5);
            SetLastWjids();

            // Payload shape is identical to gongdajudian. The action is "gongdajudianzhushuai".
            string waiquanjiemihoushoubeiwujiangs = "jd," + SGManager._instance.targetid;
            foreach (GameObject g in chuzhanlist) {
                ChuzhanShow c = g.GetComponent<ChuzhanShow>();
                if (c.wj != null) {
                    if (c.wj.isSelect) {
                        waiquanjiemihoushoubeiwujiangs = waiquanjiemihoushoubeiwujiangs + "," + c.wj.id;
                        c.wj.isSelect = false;
                    }
                }
            }

            SGGameManager._instance.SetAction2000("gongdajudianzhushuai", waiquanjiemihoushoubeiwujiangs);

        } else if (SGManager._instance.zhandoutype == "tiaozhanboss") {
            SetLastWjids();

            // The prefix already ends with a comma, and each id adds another. Ids 5 and 6 give
            // "jd,,5,6".
            string waiquanjiemihoushoubeiwujiangs = "jd,";
            foreach (GameObject g in chuzhanlist) {
                ChuzhanShow c = g.GetComponent<ChuzhanShow>();
                if (c.wj != null) {
                    if (c.wj.isSelect) {
                        waiquanjiemihoushoubeiwujiangs = waiquanjiemihoushoubeiwujiangs + "," + c.wj.id;
                        c.wj.isSelect = false;
                    }
                }
            }

            SGGameManager._instance.SetAction2000("tiaozhanboss", waiquanjiemihoushoubeiwujiangs);

        } else if (SGManager._instance.zhandoutype == "baguazhenfight") {
            SetLastWjids();

            // The payload starts with targetid alone, for example "9,10,11".
            string waiquanjiemihoushoubeiwujiangs = string.Empty + SGManager._instance.targetid;
            foreach (GameObject g in chuzhanlist) {
                ChuzhanShow c = g.GetComponent<ChuzhanShow>();
                if (c.wj != null) {
                    if (c.wj.isSelect) {
                        waiquanjiemihoushoubeiwujiangs = waiquanjiemihoushoubeiwujiangs + "," + c.wj.id;
                        c.wj.isSelect = false;
                    }
                }
            }

            SGGameManager._instance.SetAction2000("baguazhenfight", waiquanjiemihoushoubeiwujiangs);

        } else if (SGManager._instance.zhandoutype == "yuanzhengfight") {
            SetLastWjids();

            // isshangluo picks the action name, "yuanzhengfight" or "shangluofight". Both branches
            // build "targetid,normal", or "targetid,quanli" when yuanzhengisquanli is set, and
            // then append the ids.
            if(!SGManager._instance.isshangluo){
                string yuanzhengfightstr = string.Empty + SGManager._instance.targetid + ",normal";
                if (SGManager._instance.yuanzhengisquanli) {
                    yuanzhengfightstr = string.Empty + SGManager._instance.targetid + ",quanli";
                }
                foreach (GameObject g in chuzhanlist) {
                    ChuzhanShow c = g.GetComponent<ChuzhanShow>();
                    if (c.wj != null) {
                        if (c.wj.isSelect) {
                            yuanzhengfightstr = yuanzhengfightstr + "," + c.wj.id;
                            c.wj.isSelect = false;
                        }
                    }
                }
                SGGameManager._instance.SetAction2000("yuanzhengfight", yuanzhengfightstr);
            }else{
                string yuanzhengfightstr = string.Empty + SGManager._instance.targetid + ",normal";
                if (SGManager._instance.yuanzhengisquanli) {
                    yuanzhengfightstr = string.Empty + SGManager._instance.targetid + ",quanli";
                }
                foreach (GameObject g in chuzhanlist) {
                    ChuzhanShow c = g.GetComponent<ChuzhanShow>();
                    if (c.wj != null) {
                        if (c.wj.isSelect) {
                            yuanzhengfightstr = yuanzhengfightstr + "," + c.wj.id;
                            c.wj.isSelect = false;
                        }
                    }
                }
                // Same payload as the branch above. Only the action name differs.
                SGGameManager._instance.SetAction2000("shangluofight", yuanzhengfightstr);
            }
        } else if (SGManager._instance.zhandoutype == "guoguanzhanjiang") {
            Debug.Log(6);

            // Prefix "gg," plus ",id" entries gives "gg,,10". A zhandoutype matching no branch
            // sends nothing, and only xiandingchuzhan is cleared.
            string waiquanjiemihoushoubeiwujiangs = "gg,";
            foreach (GameObject g in chuzhanlist) {
                ChuzhanShow c = g.GetComponent<ChuzhanShow>();
                if (c.wj != null) {
                    if (c.wj.isSelect) {
                        waiquanjiemihoushoubeiwujiangs = waiquanjiemihoushoubeiwujiangs + "," + c.wj.id;
                        c.wj.isSelect = false;
                    }
                }
            }

            SGGameManager._instance.ChuzhengGo(waiquanjiemihoushoubeiwujiangs);
        }
    }

    /// <summary>
    /// Cancel this instance.
    /// </summary>
    public void Cancel() {
        // Backing out is refused in "sgtaskfight" with a tip. All other types delegate to
        // SGManager.ChuzhanCancel, including the low-junliang exits in Chuzheng.
        if (SGManager._instance.zhandoutype == "sgtaskfight") {
            AllSTipManager._intance.Add("现在不能退缩!");
            return;
        }
        SGManager._instance.ChuzhanCancel();
    }
}
