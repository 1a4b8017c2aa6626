/*
 * Drives one entry in the list of owned heroes. UpdateShow fills the labels, sprites, stars and
 * expedition bars from a Wujiang and stores it in wj. OnClick then sends a tap to the first
 * visible panel in a fixed order: sortie, alliance, team, pvp adjustment, pvp team, cultivation,
 * and otherwise the hero detail view. The select paths claim the first inactive slot object in a
 * manager's list, fill it, keep it in peiyangwj and set wj.isSelect, and the cancel paths hide
 * that same slot. UpdateShow must therefore run before any click handler, and a cancel needs an
 * earlier successful select.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MyWujiangPref : MonoBehaviour {

    public UILabel lv, jx, wujiangname;

    /// <summary>
    /// Hero shown by this entry. UpdateShow assigns it only after its display steps, and every
    /// click handler reads it.
    /// </summary>
    public Wujiang wj;
    /// <summary>
    /// Slot object taken by the last successful select in the sortie, alliance or cultivation list.
    /// The cancel paths deactivate it, so it stays null until some select finds a free slot.
    /// </summary>
    public GameObject peiyangwj;
    public UISprite selecticon;
    public UISlider yuanzhenghpbar, yuanzhenghpbar2;
    public UILabel tili;
    public string hpbarinfo;
    public UILabel gjlv;
    public UISprite wjicon; //武将图标
    /// <summary>
    /// Star sprites in display order. UpdateShow lights the first wujiang.star of them and dims the
    /// rest, and hides them all during an expedition sortie.
    /// </summary>
    public List<UISprite> star = new List<UISprite>();
    public UISprite beijingcolor;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
    }

    public void UpdateShow(Wujiang wujiang)
    {
        // A null hero hides the entry and returns before wj is reassigned, so wj still holds the
        // previous hero.
        if (wujiang == null)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);

        //武将图标
        wjicon.spriteName = wujiang.GetWJIcon();
        // Background tint by the pro value. A value matching none of these five branches leaves
        // the color that was set before.
        if (wujiang.pro == "剑")
        {
            beijingcolor.color = Color.red;
        }
        else if (wujiang.pro == "枪")
        {
            beijingcolor.color = Color.yellow;
        }
        else if (wujiang.pro == "骑")
        {
            beijingcolor.color = new Color(0.01f, 0, 1);
        }
        else if (wujiang.pro == "弓")
        {
            beijingcolor.color = Color.gray;
        }
        else if (wujiang.pro == "策")
        {
            beijingcolor.color = Color.magenta;
        }
        
        // Expedition layout is used only when the fight type is "yuanzhengfight" and the sortie
        // panel is visible. In every other case the stars are shown and both bars and tili are
        // hidden.
        if (SGManager._instance.zhandoutype == "yuanzhengfight" && SGManager._instance.chuzhan.activeInHierarchy)
        {
            yuanzhenghpbar.gameObject.SetActive(true);
            yuanzhenghpbar2.gameObject.SetActive(true);
            
            if (SGManager._instance.isshangluo)
            {
                tili.gameObject.SetActive(false);
            }
            else
            {
                tili.gameObject.SetActive(false);
            }

            // The record is colon-separated. Fields 1 to 3 are parsed as hp, inhp and maxhp, and
            // an optional field 4 becomes the tili text. Field 0 is not read. A record with fewer
            // than four fields throws IndexOutOfRangeException, and a non-numeric field throws
            // FormatException.
            string yuanzhenghpbuyid = SGManager._instance.GetYuanzhenghpBuyId(wujiang.id);
            string[] arr = yuanzhenghpbuyid.Split(':');
            int hp = int.Parse(arr[1]);
            int inhp = int.Parse(arr[2]);
            int maxhp = int.Parse(arr[3]);
            if (arr.Length>4)
            {
                tili.text = arr[4];
            }
            // Multiplying by 1.0f makes this float division. For a record "x:300:450:600", bar2
            // gets 0.5 and bar gets 0.75; integer division would give 0 for both.
            yuanzhenghpbar2.value = hp * 1.0f / maxhp * 1.0f;
            yuanzhenghpbar.value = inhp * 1.0f / maxhp * 1.0f;

            foreach (UISprite s in star)
            {
                s.gameObject.SetActive(false);
            }
            
            // A hero with no troops left is drawn almost black by tinting the entry's own
            // UISprite, and any positive hp restores white.
            if (hp <= 0)
            {
                GetComponent<UISprite>().color = new Color(0.01f, 0.01f, 0.01f);
            }
            else {
                GetComponent<UISprite>().color = new Color(1, 1, 1);
            }
        }
        else {
            foreach (UISprite s in star)
            {
                s.gameObject.SetActive(true);
            }

            yuanzhenghpbar.gameObject.SetActive(false);
            yuanzhenghpbar2.gameObject.SetActive(false);
            tili.gameObject.SetActive(false);
        }
        // The select marker mirrors isSelect, so the marker survives the list being redrawn.
        if (wujiang.isSelect)
        {
            selecticon.gameObject.SetActive(true);
        }
        else
        {
            selecticon.gameObject.SetActive(false);
        }
        wj = wujiang;

        //高居
        if (wj.gaojuelv > 0)
        {
            gjlv.text = wj.gaojuelv + "";

            if (wj.gaojuelv < 10)
            {
                SGManager.ChangeColor(gjlv, "R");
            }
            else if (wj.gaojuelv < 20)
            {
                SGManager.ChangeColor(gjlv, "SR");
            }
            else if (wj.gaojuelv < 30)
            {
                SGManager.ChangeColor(gjlv, "SSR");
            }
            else
            {
                SGManager.ChangeColor(gjlv, "SP");
            }
        }
        else {
            gjlv.text = "";
        }
        //等级
        lv.text = wujiang.level.ToString();
        //觉醒
        if (wujiang.isJuexing > 0)
        {
            jx.color = new Color(1, 1, 1, 1);
            jx.text = "觉";
        }
        else
        {
            jx.color = new Color(1, 1, 1, 0);
        }

        //武将名称
        wujiangname.text = wujiang.name;
        // The name color follows the hero's ur value through SGManager.ChangeColor.
        SGManager.ChangeColor(wujiangname, wujiang.ur);
        
        //星级
        for (int i = 0; i < star.Count; i++)
        {
            // For example, with star = 3 and five sprites, indices 0–2 show result_star and
            // indices 3–4 show result_star_dim.
            if (i < wujiang.star)
            {
                star[i].spriteName = "result_star";

            }
            else {
                star[i].spriteName = "result_star_dim";
            }
        }
    }

   
    /// <summary>
    /// Scans only the first chuzhanmaxnum entries of the sortie list, which must hold at least that
    /// many. The first inactive slot receives this hero. If every slot is active, nothing changes
    /// and the hero stays unselected.
    /// </summary>
    public void ChuzhanSelect()
    {
        for (int i = 0; i < SGManager._instance.chuzhanmaxnum; i++)
        {
            if (!ChuzhanzhunbeiManager._instance.chuzhanlist[i].activeInHierarchy)
            {
                UnityEngine.Debug.Log(i + "" + wj.name);
                ChuzhanzhunbeiManager._instance.chuzhanlist[i].SetActive(true);
                ChuzhanzhunbeiManager._instance.chuzhanlist[i].GetComponent<ChuzhanShow>().UpdateShow(wj, this);
                peiyangwj = ChuzhanzhunbeiManager._instance.chuzhanlist[i];
                UnityEngine.Debug.Log(peiyangwj);
                wj.isSelect = true;
                selecticon.gameObject.SetActive(true);

                break;
            }

        }
    }

    /// <summary>
    /// Also closes the shuxing panel. peiyangwj must already have been set by ChuzhanSelect.
    /// </summary>
    public void ChuzhanCancel()
    {
        ChuzhanzhunbeiManager._instance.shuxing.SetActive(false);
        peiyangwj.gameObject.SetActive(false);
        wj.isSelect = false;
        selecticon.gameObject.SetActive(false);
    }

    /// <summary>
    /// With ischushi set, slots whose ChuzhanShow.iskong is true are also skipped.
    /// LianmengjudiClick passes true, and OnClick uses the default false.
    /// </summary>
    public void LianmengZhudiSelect(bool ischushi=false)
    {
        if (ischushi)
        {
            for (int i = 0; i < LianmengManager._instance.chuzhanlist.Count; i++)
            {
                if (!LianmengManager._instance.chuzhanlist[i].activeInHierarchy && !LianmengManager._instance.chuzhanlist[i].GetComponent<ChuzhanShow>().iskong)
                {
                    LianmengManager._instance.chuzhanlist[i].SetActive(true);
                    LianmengManager._instance.chuzhanlist[i].GetComponent<ChuzhanShow>().UpdateShow(wj, this);
                    peiyangwj = LianmengManager._instance.chuzhanlist[i];
                    wj.isSelect = true;
                    selecticon.gameObject.SetActive(true);

                    break;
                }

            }
        }
        else
        {
            for (int i = 0; i < LianmengManager._instance.chuzhanlist.Count; i++)
            {
                if (!LianmengManager._instance.chuzhanlist[i].activeInHierarchy)
                {
                    LianmengManager._instance.chuzhanlist[i].SetActive(true);
                    LianmengManager._instance.chuzhanlist[i].GetComponent<ChuzhanShow>().UpdateShow(wj, this);
                    peiyangwj = LianmengManager._instance.chuzhanlist[i];
                    wj.isSelect = true;
                    selecticon.gameObject.SetActive(true);

                    break;
                }

            }
        }
    }

    /// <summary>
    /// Undoes LianmengZhudiSelect by hiding the slot it claimed.
    /// </summary>
    public void LianmengZhudiCancel()
    {
        peiyangwj.gameObject.SetActive(false);
        wj.isSelect = false;
        selecticon.gameObject.SetActive(false);
    }

    /// <summary>
    /// Toggles alliance selection, always using the ischushi variant.
    /// </summary>
    public void LianmengjudiClick()
    {
        if (!wj.isSelect)
        {
            LianmengZhudiSelect(true);
        }
        else
        {
            LianmengZhudiCancel();
        }
    }

    public void OnClick()
    {
        // Taps are ignored while the friends interaction is active.
        if (FriendsManager._instance.IsFriendInterActive()) return;
        UnityEngine.Debug.Log(wj.id);
        if (SGManager._instance.chuzhan.activeInHierarchy)
        {
            if (!wj.isSelect)
            {
                // For an expedition, a hero with hp 0 or less is refused with a tip. When
                // isshangluo is set, field 4 must also be at least needmuti: 1, or 2 when
                // yuanzhengisquanli is set. For example, "1" with quanli is blocked. A record
                // without field 4 skips this check.
                if (SGManager._instance.zhandoutype == "yuanzhengfight")
                {
                    string yuanzhenghpbuyid = SGManager._instance.GetYuanzhenghpBuyId(wj.id);
                    string[] arr = yuanzhenghpbuyid.Split(':');
                    int hp = int.Parse(arr[1]);
                    if (hp <= 0)
                    {
                        AllSTipManager._intance.Add("无法出战兵力为0的将领");
                        return;
                    }
                    if (SGManager._instance.isshangluo)
                    {
                        int needmuti = 1;
                        if (SGManager._instance.yuanzhengisquanli)
                        {
                            needmuti = 2;
                        }
                        if (arr.Length > 4 && int.Parse(arr[4]) < needmuti)
                        {
                            AllSTipManager._intance.Add("此武将行动点不足");
                            return;
                        }
                    }
                }

                ChuzhanSelect();
            }
            else
            {
                // The sortie cancel needs no expedition checks, so a hero can always be taken off.
                ChuzhanCancel();
            }
        }
        else if (SGGameManager._instance.lianmeng.activeInHierarchy)
        {
            if (!wj.isSelect)
            {
                // Uses the non-ischushi variant, which ignores the iskong flag.
                LianmengZhudiSelect();
            }
            else
            {
                LianmengZhudiCancel();
            }
        }
        else if (SGGameManager._instance.team.activeInHierarchy)
        {
            if (!wj.isSelect)
            {
                UnityEngine.Debug.Log("1");
                // Skipped while a request is being sent. The pick goes through TeamManager by
                // wj.id, and this entry becomes SGManager.currentmwjp; isSelect is not changed
                // here.
                if (!SGGameManager._instance.isSending)
                {
                    UnityEngine.Debug.Log("1..");
                    TeamManager._instance.TeamChoose(wj.id);
                    SGManager._instance.currentmwjp = this;
                    UnityEngine.Debug.Log(wj.name);
                }
            }
            else
            {
                UnityEngine.Debug.Log("2");
                if (!SGGameManager._instance.isSending)
                {
                    UnityEngine.Debug.Log("2..");
                    // Cancelling likewise goes through TeamManager, keyed by wj.id, and records
                    // this entry as currentmwjp.
                    TeamManager._instance.TeamChooseCancel(wj.id);
                    SGManager._instance.currentmwjp = this;
                }
            }
        }
        else if (FriendsManager._instance.pvpjianghuntiaozhengInter.activeInHierarchy)
        {
            // The pvp adjustment panel takes the hero directly, with no selection toggle.
            FriendsManager._instance.PvpTzChooseWj(wj);
        }
        else if (SGGameManager._instance.pvpteam.activeInHierarchy)
        {
            if (!wj.isSelect)
            {
                UnityEngine.Debug.Log("1");
                if (!SGGameManager._instance.isSending)
                {
                    UnityEngine.Debug.Log("1..");
                    // The pvp team is keyed by wujiangid rather than id. GetNextPos returning -1
                    // means no free position, so nothing is picked.
                    int choosedpos = SGManager._instance.currentPvpteam.GetNextPos();
                    UnityEngine.Debug.Log(choosedpos);
                    if (choosedpos != -1)
                    {
                        UnityEngine.Debug.Log(wj.name + "--" + wj.wujiangid);
                        PvpTeamManager._instance.PvpPick(wj.wujiangid + "");
                        SGManager._instance.currentmwjp = this;
                    }
                }
            }
            else
            {
                UnityEngine.Debug.Log("2");
                if (!SGGameManager._instance.isSending)
                {
                    UnityEngine.Debug.Log("2..");
                    // Cancelling is sent only if the team reports a current position for this
                    // wujiangid; -1 skips it.
                    int currpos = SGManager._instance.currentPvpteam.GetCurrentPos(wj.wujiangid + "");
                    if (currpos != -1)
                    {
                        PvpTeamManager._instance.PvpPickCancel(wj.wujiangid + "");
                        SGManager._instance.currentmwjp = this;
                    }
                }
            }
        }
        else if (MyWujiangsManager._instance.peiyang.activeInHierarchy)
        {
            // Level-up feeding. Slots start at index 1, so slot 0 is never claimed. The exp label
            // reads "current/needed". The number before the slash gains GetPeiyangExp, the needed
            // part is recomputed from selectedWJ, the predicted level comes from WillLvupNum, and
            // gold rises by exp/4. For example, "100/500" with exp 80 becomes "180/500" and gold
            // rises by 20.
            if (MyWujiangsManager._instance.peiyangType == "shengji")
            {
                if (!wj.isSelect)
                {
                    for (int i = 1; i < MyWujiangsManager._instance.peiyanglist.Count; i++)
                    {
                        if (!MyWujiangsManager._instance.peiyanglist[i].activeInHierarchy)
                        {
                            MyWujiangsManager._instance.peiyanglist[i].SetActive(true);
                            MyWujiangsManager._instance.peiyanglist[i].GetComponent<PeiyangWujiangPref>().UpdateShow(wj, this);
                            peiyangwj = MyWujiangsManager._instance.peiyanglist[i];
                            // The label text itself holds the running total, so each click must
                            // parse the current text before adding.
                            MyWujiangsManager._instance.peiyangexp.text = (int.Parse(MyWujiangsManager._instance.peiyangexp.text.Split('/')[0]) + wj.GetPeiyangExp()) + "/" + SGManager._instance.GetExpByLevel(MyWujiangsManager._instance.selectedWJ.level, MyWujiangsManager._instance.selectedWJ.name);
                            MyWujiangsManager._instance.peiyanglv2.text = "Lv." + MyWujiangsManager._instance.selectedWJ.WillLvupNum(int.Parse(MyWujiangsManager._instance.peiyangexp.text.Split('/')[0]));
                            MyWujiangsManager._instance.peiyangneedgold.text = (wj.GetPeiyangExp() / 4 + int.Parse(MyWujiangsManager._instance.peiyangneedgold.text)) + "";



                            wj.isSelect = true;
                            selecticon.gameObject.SetActive(true);
                            break;

                        }
                    }
                }
                else
                {
                    peiyangwj.SetActive(false);

                    // Reverses the add. C# integer division truncates toward zero, so exp 83 adds
                    // 83/4 = 20 gold and removal subtracts -83/4 = -20, returning the same total.
                    MyWujiangsManager._instance.peiyangexp.text = (int.Parse(MyWujiangsManager._instance.peiyangexp.text.Split('/')[0]) -wj.GetPeiyangExp()) + "/" + SGManager._instance.GetExpByLevel(MyWujiangsManager._instance.selectedWJ.level, MyWujiangsManager._instance.selectedWJ.name);
                    MyWujiangsManager._instance.peiyanglv2.text = "Lv." + MyWujiangsManager._instance.selectedWJ.WillLvupNum(int.Parse(MyWujiangsManager._instance.peiyangexp.text.Split('/')[0]));
                    MyWujiangsManager._instance.peiyangneedgold.text = (-wj.GetPeiyangExp() / 4 + int.Parse(MyWujiangsManager._instance.peiyangneedgold.text)) + "";


                    wj.isSelect = false;
                    selecticon.gameObject.SetActive(false);
                }
            }
            else
            {
                // Star-up material. Only slots 1 up to wj.star can be taken; a 2-star hero may
                // fill slot 1 or 2 only. Gold is overwritten with star × 10000, not added.
                if (!wj.isSelect)
                {
                    for (int i = 1; i < MyWujiangsManager._instance.peiyanglist.Count; i++)
                    {
                        if (i > wj.star)
                        {
                            break;
                        }
                        if (!MyWujiangsManager._instance.peiyanglist[i].activeInHierarchy)
                        {
                            MyWujiangsManager._instance.peiyanglist[i].SetActive(true);
                            MyWujiangsManager._instance.peiyanglist[i].GetComponent<PeiyangWujiangPref>().UpdateShow(wj, this);

                            peiyangwj = MyWujiangsManager._instance.peiyanglist[i];
                            MyWujiangsManager._instance.peiyangneedgold.text = (wj.star * 10000) + "";
                            wj.isSelect = true;
                            selecticon.gameObject.SetActive(true);
                            break;

                        }
                    }
                }
                else
                {
                    // Only hides the slot and clears selection; the gold label is left as it was.
                    peiyangwj.SetActive(false);
                    wj.isSelect = false;
                    selecticon.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // No special panel is open, so the tap shows this hero in the detail view and makes it
            // MyWujiangsManager.selectedWJ.
            MyWujiangsManager._instance.selectedWJname.text = wujiangname.text;
            MyWujiangsManager._instance.wjui.Init(wj, "onlyidle");
            MyWujiangsManager._instance.selectedWJ = wj;

            //培养面板
            MyWujiangsManager._instance.selectWjLv.text = "Lv." + MyWujiangsManager._instance.selectedWJ.level;
            // Tier defaults to 1 when skillsp is empty. Otherwise it is the integer after the
            // first '='; for example, "a=3" gives tier 3. A skillsp with no '=' throws
            // IndexOutOfRangeException.
            int jie = 1;
            if (MyWujiangsManager._instance.selectedWJ.skillsp == "")
            {
                MyWujiangsManager._instance.selectWjjie.text = (jie + 0) + "阶";
            }
            else
            {
                jie = int.Parse(MyWujiangsManager._instance.selectedWJ.skillsp.Split('=')[1]);
                MyWujiangsManager._instance.selectWjjie.text = jie + "阶";
            }
            // The button offers cancel when ischangyong is 1 and the add text otherwise.
            if (MyWujiangsManager._instance.selectedWJ.ischangyong == 1)
            {
                MyWujiangsManager._instance.changyonglb.text = "取消";
            }
            else
            {
                MyWujiangsManager._instance.changyonglb.text = "常用";
            }

            // A hero with an empty zhenying always shows a fragment cap of 0.
            if (MyWujiangsManager._instance.selectedWJ.zhenying != "")
            {
                // Tier 7 needs no more fragments, so the cap shows 0. Any other tier shows 50. The
                // tier is the one read from skillsp above, so an empty skillsp counts as tier 1.
                int maxsuipiannum = jie==7 ? 0 : 50;

                MyWujiangsManager._instance.jinshengspnum.text = "碎片 " + SGManager._instance.GetSuipianById(wj.wujiangid.ToString()).num + "/" + maxsuipiannum;
            }
            else
            {
                MyWujiangsManager._instance.jinshengspnum.text = "碎片 " + SGManager._instance.GetSuipianById(wj.wujiangid.ToString()).num + "/0";
            }
            // At tier 7 the advance button switches to the memory-recycling label.
            if (jie == 7)
            {
                MyWujiangsManager._instance.jinshengorjiyilabel.text = "回收记忆";
            }
            else
            {
                MyWujiangsManager._instance.jinshengorjiyilabel.text = "晋升";
            }

        }
    }

}
