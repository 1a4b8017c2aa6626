/*
 * Runs the general (wujiang) management screens: the roster, the detail and intel page, soul-gem
 * (jianghun) equip, enhance and recycle, level-up and star-up cultivation, awakening, profession
 * specialisation, exclusive level, material synthesis and equipment. Click handlers mostly toggle
 * panels and refill UILabels from the fields selectedWJ, selectedJH and selectEquip, or send a
 * command plus a delimited payload through SGGameManager.SetAction2000. Server replies come back
 * through methods such as OpenEquipInter, GaojieJuexing and InitJianghunye, which split text on
 * '|', '=' and ','. Mode strings (jianghunType, peiyangType, zhiyezhuanjingtype, nowjuexingtype,
 * hechengtype) are shared state that decides which branch later refreshes take. Soul-gem grids
 * fill in batches driven from Update, and several running totals live in label text that is parsed
 * back with int.Parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MyWujiangsManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake and read by other scripts. The most recently awoken instance wins, and
    /// callers that run before any Awake see null.
    /// </summary>
    public static MyWujiangsManager _instance;
    public UILabel jianghunnum, wujiangnum;
    public GameObject main, xiangxi, qingbao, jianghun, juexing, peiyang, jianghunqianghua, equip;
    /// <summary>
    /// wujiangsele/wjscrow and suipiansele/suipianscrow are switched as pairs by Wujiang() and
    /// Suipian(), so the roster and the fragment list are never both active after either call.
    /// </summary>
    public GameObject wujiangsele, suipiansele, equipbtn;//武将碎片选择
    public UILabel selectedSPname, spnum;
    /// <summary>
    /// Fragment chosen in the fragment list. SuipianZhaomu reads its wujiangid, so it must be set
    /// before recruiting.
    /// </summary>
    public Suipian seletedSP;
    public UILabel selectedWJname, selectWjLv, selectWjjie;
    /// <summary>
    /// Nearly every handler dereferences this without a null check. It must be assigned before any
    /// detail, cultivation, equipment or awakening panel is opened.
    /// </summary>
    public Wujiang selectedWJ;
    /// <summary>
    /// Gem being enhanced, refined or sealed. Batch loading and UpdateQHJianghuns leave this gem
    /// out of the fodder list so it cannot be fed to itself.
    /// </summary>
    public Jianghun selectedJH;
    public UILabel yuhungold, peiyanggold, jinshengspnum, jinshengspnumqingbao, zhujiangjixiaoguo, zhujiangjifanwei, skillpointnum;
    public UILabel truelv, power, str, hp, def, spd, crt, crtd, hit, resist, skill1name, skill1level, skill2name, skill2level, skill3name, skill3level, skillspname, skillsplevel, skilldesclevel, skilldescnp, skilldesc, skilldesc2, skilldesc3, skilldesc4, skilldesc5, zhenying, zhiye,
        lv, lvmax, exp, //升级经验
        wjqbname, wjqbur, strlevel, hplevel, deflevel, spdlevel, crtlevel;
    //将魂界面
    public UILabel jhintername, jhstr, jhdef, jhhp, jhspd, jhcrt, jhcrtd, jhhit, jhresist, jh4jiantao;
    public GameObject jianghungrid, jianghunpref;
    /// <summary>
    /// Six slot views indexed 0 to 5. UpdateShowWujiangJianghun pairs each one with the same index
    /// of wj.jianghunlist, so the list needs at least six entries.
    /// </summary>
    public List<JianghunEquipPref> jheplist = new List<JianghunEquipPref>();
    public List<Jianghun> showlist = new List<Jianghun>();
    public GameObject jianghunzhengligrid, jianghunzhenglipref;//整理界面的grid
    //文字版详细界面
    public UILabel juexingxiaoguo, cailiao1, cailiao2, cailiao3, cailiao4;
    public UILabel ncailiao1, ncailiao2, ncailiao3, ncailiao4;
    //吞噬
    public List<GameObject> peiyanglist = new List<GameObject>();
    public GameObject peiyangGrid, peiyangpref;
    //当前性变
    public UILabel juexinglv, juexingjindu, nextxiaoguo, dangqianshuxing, dangqianlv, needcailiao1, needcailiao2, needcailiao1num, needcailiao2num, needjuexinggold, dangqianxiaoguo, needjiangling;
    public UISlider juexingjincheng;
    //材料合成
    public GameObject cailiaohechengG;
    public UILabel cailiaohechengnum, cailiaohecheng1, cailiaohecheng2, needmoney, ncailiaohecheng1, ncailiaohecheng2;
    //专属职业
    public GameObject zhiyezhuanjing;
    public UILabel zhuanjingzhiye, zhiyezhuanjing1, zhiyezhuanjing2, zhiyezhuanjing3, zhiyezhuanjing4, currentzhuanjing, currentzhuanjinglv, zhuanjingcurrentxiaoguo, zhuanjingnextxiaoguo, zhuanjingneedcailiao1, zhuanjingneedcailiao2, zhuanjingneedcailiaonum1, zhuanjingneedcailiaonum2, zhuanjingneedgold, zhuanjingneedcailiao3, zhuanjingneedcailiaonum3, zhiyelv, zhiyeexp, qianzhitiaojian;
    public GameObject zhiyezhuanjing4g;
    /// <summary>
    /// Picks which option set UpdateShowZhiyeInter builds: "jichu" gives attack, defence and
    /// command, and "zhuanjing" gives speed, leader and the profession's own finisher.
    /// </summary>
    public string zhiyezhuanjingtype = "jichu";//如果正在转职/jichu表示基础职业0，zhuanjing表示专精
    /// <summary>
    /// Remembers the option last shown by UpdateCurrenZhuanjing, so a refresh keeps the same
    /// choice. Entering either mode resets it to "" so that mode's default is used.
    /// </summary>
    public string morenzhiyezhuanjing = "";
    //觉醒
    public GameObject juexingqian;
    //培养
    public UILabel shengxingxiaoguo, peiyangexp, peiyanglv, peiyanglv2, peiyangneedgold;
    /// <summary>
    /// "shengji" makes PeiyangClick send a level-up. Any other value is handled as star-up, which
    /// needs exactly star selected generals.
    /// </summary>
    public string peiyangType = "shengji";//shengji,shengxing

    //将魂强化
    public UILabel jianghunqianghuaorhuishou, jianghunqianghuatype, jhqhlv1, jhqhlv2, jhqhexpn, jhqhexp, jhqhmpro, jhqhmpron, jhqhmprow, tianjiafushuxing, jhqhnm;
    public GameObject jianghunqh, jianghunhs;
    public UILabel getmoney, hsnum, canhunnum, jinhunnum, yuanhunnum, jiehunnum;
    public GameObject jhqhGrid, jhqhPref;
    public GameObject jhzlGrid/*左侧整理界面*/, jhzlPref;
    /// <summary>
    /// jhqhpros and jhqhprons are parallel rows of property names and values. Both must have at
    /// least as many entries as there are non-zero sub-properties, up to four.
    /// </summary>
    public List<UILabel> jhqhpros = new List<UILabel>();
    public List<UILabel> jhqhprons = new List<UILabel>();
    /// <summary>
    /// The code sets "equip", "qianghua" and "huishou". This value decides which grid a refresh
    /// targets and which gems batch loading skips.
    /// </summary>
    public string jianghunType = "qianghua";//qianghua or huishou
    public GameObject urType, proType;
    //觉醒
    public GameObject gaojiejuexing;
    public UILabel zhuanshulv, zhuanshustrhp, zhuanshuyuanzhenglv, lv10xiaoguo, lv20xiaoguo, lv30xiaoguo, lv40xiaoguo, zhuanshulvupneedcailiao, zhuanshulvupneedcailiaonum, zhuanshulvupneedgold;

    public GameObject wuqi, fangju;
    public EquipingEquipManager wq, fj;


    public GameObject equipgrid, equippref;
    public Equip selectEquip;
    public UILabel equiporxiexia, equipinterwjname;
    public GameObject equipzhengliGrid, equipzhenglipref;

    public GameObject helpdesc;

    //武将界面切换
    public WujiangUIPref wjui;

    //加载
    public bool isjiazai = false;
    /// <summary>
    /// jzGrid, jzpref and jzlist are set by Luxijiazai and consumed later by Luxijiazai2, so one
    /// load in progress is tied to one grid at a time.
    /// </summary>
    public GameObject jzGrid, jzpref;
    public List<Jianghun> jzlist = new List<Jianghun>();
    /// <summary>
    /// Seconds since the last batch. Update resets it after each half-second step.
    /// </summary>
    public float jiazaiTimer = 0;
    /// <summary>
    /// perjiazaiNum is the batch size. jiazaiIndex is the batch being loaded: Luxijiazai loads
    /// batch 0 itself, and Update advances the index before each later batch.
    /// </summary>
    public int perjiazaiNum = 40, jiazaiIndex;

    public UILabel shengxingorshengji;
    public GameObject skilldesctable, skilldescpref;

    public GameObject suipianscrow, wjscrow, huishoujiyi;
    public UILabel jinshengorjiyilabel;
    public UILabel changyonglb;

    public GameObject jinshengdesc;

    //附魂特效Gird
    public GameObject fuyutexiaointer, fuyutexiaogrid, fuyutexiaopref;
    public GameObject fengyinbtn, fuyubtn;

    //性变相关
    public string nowur = "";
    /// <summary>
    /// Awakening attribute last viewed. UpdateShowWujiangjuexing reopens that attribute's handler
    /// after a refresh.
    /// </summary>
    public string nowjuexingtype = "tong";//tong,su,gong,shou
    /// <summary>
    /// Last synthesis recipe. OnClickCailiaoHecheng and UpdateShowWujiangjuexing replay the
    /// matching OnClickHC* handler, and "" falls back to the low-to-mid dragon scale recipe.
    /// </summary>
    public string hechengtype = "";//gz,gg,hz,hg,fz,fg,lz,lg
    /// <summary>
    /// Lock markers on the star-up view. The loops touch indices 0 to 2, so at least three entries
    /// are required.
    /// </summary>
    public List<GameObject> shengxingsuos = new List<GameObject>();

    //初始化系统
    void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Batch loading runs only while a Luxijiazai load is active. Luxijiazai2 turns the flag
        // off once the list is exhausted.
        if (isjiazai)
        {
            jiazaiTimer += Time.deltaTime;
            if (jiazaiTimer > 0.5f)
            {
                jiazaiTimer = 0;
                // The index is advanced before loading because Luxijiazai already built batch 0
                // synchronously. Each tick therefore adds the next perjiazaiNum items.
                jiazaiIndex++;
                Luxijiazai2();
            }
        }
    }

    /// <summary>
    /// Rebuilds the equipment filter menu for one category. An unrecognised category leaves the
    /// menu empty, because the old children are still destroyed.
    /// </summary>
    public void UpdateZhengli(string s)
    {
        List<string> shows = new List<string>();
        if (s == "品级")
        {
            shows.Add("王");
            shows.Add("侯");
            shows.Add("将");
        }
        else if (s == "种类")
        {
            shows.Add("武器");
            shows.Add("防具");
        }
        else if (s == "特效")
        {
            shows.Add("破剑");
            shows.Add("破枪");
            shows.Add("破骑");
            shows.Add("破策");
            shows.Add("破阵");
            shows.Add("攻心");
            shows.Add("御剑");
            shows.Add("御枪");
            shows.Add("御骑");
            shows.Add("御策");
            shows.Add("整军");
            shows.Add("极略一");
            shows.Add("极略二");
            shows.Add("极略三");
            shows.Add("极略四");
            shows.Add("集中一");
            shows.Add("集中二");
            shows.Add("集中三");
            shows.Add("识破");
            shows.Add("坚毅");
            shows.Add("隐忍");
            shows.Add("骁勇");
            shows.Add("百战");
            shows.Add("反击");
            shows.Add("协击");
        }
        // Children are destroyed from the last index down. Unity defers Destroy until the end of
        // the frame, so the grid is laid out again on its own next update via repositionNow.
        for (int i = equipzhengliGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(equipzhengliGrid.transform.GetChild(i).gameObject);
        }
        foreach (string str in shows)
        {
            GameObject go = NGUITools.AddChild(equipzhengliGrid, equipzhenglipref);
            go.GetComponent<EquipzhengliPref>().UpdateShow(str);
        }
        equipzhengliGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    public void OnClickEquipPinji()
    {
        UpdateZhengli("品级");
    }

    public void OnClickEquipType()
    {
        UpdateZhengli("种类");
    }

    public void OnClickEquipTexiao()
    {
        UpdateZhengli("特效");
    }
    //分解装备
    public void FenjieEquip()
    {
        // Closes the confirm dialog and the info panel before sending, so the list can be
        // refreshed from the reply without stale dialogs on top.
        EquipDescManager._instance.CloseFenjie();
        SGManager._instance.equipinfodesc.SetActive(false);
        SGGameManager._instance.SetAction2000("fenjieequip", selectEquip.id);
    }
    //强化装备
    public void QianghuaEquip()
    {
        EquipDescManager._instance.CloseQianghua();
        SGGameManager._instance.SetAction2000("qianghuaequip", selectEquip.id);
    }
    //打开确定界面，装备/卸下确认界面
    public void OpenEquipOrXiexiaTip()
    {
        // The button label doubles as the mode flag: "装备" means the selected equip is free to
        // wear, and any other text is treated as unequip.
        if (equiporxiexia.text == "装备")
        {
            EquipDescManager._instance.OpenequipingTip();
        }
        else
        {
            EquipDescManager._instance.OpenxiexiaTip();
        }
    }
    //装备装备
    public void EquipingEquip()
    {
        if (equiporxiexia.text == "装备")
        {
            EquipDescManager._instance.CloseEquiping();
            SGManager._instance.equipinfodesc.SetActive(false);
            // Wearing needs both ids as "equipId,wujiangId". Unequipping below sends only the
            // equip id.
            SGGameManager._instance.SetAction2000("equipingequip", selectEquip.id + "," + selectedWJ.id);
        }
        else
        {
            EquipDescManager._instance.CloseXiexia();
            SGManager._instance.equipinfodesc.SetActive(false);
            SGGameManager._instance.SetAction2000("xiexiaequip", selectEquip.id);
        }
    }

    //查看所有装备
    public void OnClickZhuangbei()
    {
        SGGameManager._instance.SetAction2000("openequip", "");
    }
    //更新所有装备按职位筛选
    public void UpdateEquipsByZhengliType(string s)
    {
        for (int i = equipgrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(equipgrid.transform.GetChild(i).gameObject);
        }
        foreach (Equip e in SGManager._instance.equips)
        {
            if (e.equipid != "")
            {
                continue;
            }
            else
            {
                if (!e.isCanEquip(selectedWJ.pro)) { continue; }
                // Each category test applies only when s belongs to that group. A value in no
                // group, such as "", passes every test and lists all usable items. For example,
                // "侯" keeps only items whose ur is "侯".
                if (s == "王" || s == "侯" || s == "将")
                {
                    if (s != e.ur)
                    {
                        continue;
                    }
                }
                if (s == "武器" || s == "防具")
                {
                    if (s != e.type)
                    {
                        continue;
                    }
                }
                // The three special-effect groups each keep only items for which HasTexiao(s) is
                // true. They are separate checks with the same effect, one per name set.
                if (s == "追击" || s == "破阵" || s == "破剑" || s == "破枪" || s == "破骑" || s == "破弓" || s == "破策" || s == "极略一" || s == "极略二" || s == "极略三" || s == "极略四" || s == "集中一" || s == "集中二" || s == "集中三")
                {
                    if (!e.HasTexiao(s))
                    {
                        continue;
                    }
                }
                if (s == "整军" || s == "整军一" || s == "整军二" || s == "整军三" || s == "整军四" || s == "御剑" || s == "御枪" || s == "御骑" || s == "御弓" || s == "御策")
                {
                    if (!e.HasTexiao(s))
                    {
                        continue;
                    }
                }
                if (s == "识破" || s == "坚毅" || s == "隐忍" || s == "骁勇" || s == "百战" || s == "反击" || s == "协击" || s == "攻心")
                {
                    if (!e.HasTexiao(s))
                    {
                        continue;
                    }
                }
                GameObject go = NGUITools.AddChild(equipgrid, equippref);
                go.GetComponent<EquipPref>().UpdateShow(e);
            }
        }
        equipgrid.GetComponent<UIGrid>().repositionNow = true;
    }

    //打开装备界面
    public void OpenEquipInter(string info)
    {
        SGManager._instance.equips.Clear();
        if (info != "")
        {
            string[] ss = info.Split('|');
            foreach (string str in ss)
            {
                SGManager._instance.equips.Add(new Equip(str));
            }
        }
        // Switches the detail page to the equipment tab by hiding the intel, gem and awakening
        // tabs.
        qingbao.SetActive(false);
        jianghun.SetActive(false);
        juexing.SetActive(false);
        equip.SetActive(true);
        for (int i = equipgrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(equipgrid.transform.GetChild(i).gameObject);
        }
        // Same listing rule as UpdateEquipsByZhengliType without a category: only unworn items
        // usable by the selected general's profession.
        foreach (Equip e in SGManager._instance.equips)
        {
            if (e.equipid != "")
            {
                continue;
            }
            else
            {
                if (!e.isCanEquip(selectedWJ.pro))
                {
                    continue;
                }
                GameObject go = NGUITools.AddChild(equipgrid, equippref);
                go.GetComponent<EquipPref>().UpdateShow(e);
            }
        }
        equipgrid.GetComponent<UIGrid>().repositionNow = true;
        equipinterwjname.text = selectedWJ.name;
        // The weapon and armour slots are shown only when the id lookup returns an item. An empty
        // slot hides its widget instead of showing stale data.
        Equip ee = SGManager._instance.GetEquipById(selectedWJ.wuqiid);
        if (ee != null)
        {
            wuqi.SetActive(true);
            wq.UpdateShow(ee);
        }
        else
        {
            wuqi.SetActive(false);
        }
        ee = SGManager._instance.GetEquipById(selectedWJ.fangjuid);
        if (ee != null)
        {
            fangju.SetActive(true);
            fj.UpdateShow(ee);
        }
        else
        {
            fangju.SetActive(false);
        }
    }

    //计算专属升级金币
    public int LvupzhuanshuNeedGold(int zhuanshulv)
    {
        int need = 0;
        if (zhuanshulv < 10)//十级以内
        {
            need = (zhuanshulv + 1) * 10000;
        }
        else if (zhuanshulv < 20)//10-19
        {
            need = (zhuanshulv - 10) * 15000 + 120000;
        }
        else if (zhuanshulv < 30)//20-29
        {
            need = (zhuanshulv - 20) * 20000 + 270000;
        }
        else if (zhuanshulv < 40)//30-39
        {
            need = (zhuanshulv - 30) * 25000 + 470000;
        }
        return need;
    }

    public void OnClickGaojiejuexing()
    {
        SGGameManager._instance.SetAction2000("getzhuanshuinfo", selectedWJ.id);
    }

    //专属等级提升
    public void Gaojiejuexinglvup()
    {
        SGGameManager._instance.SetAction2000("zhuanshulevelup", selectedWJ.id);
    }

    //打开专属界面
    public void GaojieJuexing(string info)
    {
        // Hides the two sibling sub-panels so that only the exclusive-level panel is showing.
        cailiaohechengG.SetActive(false);
        zhiyezhuanjing.SetActive(false);
        gaojiejuexing.SetActive(true);
        UpdateGaojieJuexing(info);
    }

    public void OnClickShangluoXiaoguo()
    {
        SGGameManager._instance.SetAction2000("getzhuanshushangluoinfo", selectedWJ.id);
    }
    public void OnClickYuanzhengXiaoguo()
    {
        SGGameManager._instance.SetAction2000("getzhuanshuyuanzhenginfo", selectedWJ.id);
    }

    /// <summary>
    /// Expects "e10=e20=e30=e40|level". The first segment must split into at least four
    /// '='-separated effect texts, or indexing throws.
    /// </summary>
    public void UpdateShangluoOrYuanzhengXiaoguo(string info)
    {
        string[] ss = info.Split('|');
        string[] sss = ss[0].Split('=');
        lv10xiaoguo.text = sss[0];
        lv20xiaoguo.text = sss[1];
        lv30xiaoguo.text = sss[2];
        lv40xiaoguo.text = sss[3];
        zhuanshuyuanzhenglv.text = ss[1];
    }

    //更新专属界面
    public void UpdateGaojieJuexing(string info)
    {
        Debug.Log(info);
        string[] ss = info.Split('|');
        zhuanshulv.text = "Lv." + ss[0];
        zhuanshustrhp.text = "攻击:+" + float.Parse(ss[1]) / 10f + "%  兵力:+" + float.Parse(ss[2]) / 10f + "%";
        zhuanshuyuanzhenglv.text = "远征等级:+" + ss[3];
        string[] sss = ss[4].Split('=');
        lv10xiaoguo.text = sss[0];
        lv20xiaoguo.text = sss[1];
        lv30xiaoguo.text = sss[2];
        lv40xiaoguo.text = sss[3];
        // The level picks the material tier and colour: below 10 uses 将魄 and SR, 10 to 19 uses 王魄
        // and SSR, and 20 and above uses "帝魄*" plus the profession and SP. Each count label shows
        // "needed/owned".
        int nowlv = int.Parse(ss[0]);
        //更新升级所需材料
        if (nowlv < 10)
        {
            SGManager.ChangeColor(zhuanshulv, "SR");
            zhuanshulvupneedcailiao.text = "将魄";
            SGManager.ChangeColor(zhuanshulvupneedcailiao, "SR");
            zhuanshulvupneedcailiaonum.text = NeedJiangpo(nowlv) + "/" + SGManager._instance.GetDaojuNumByName(zhuanshulvupneedcailiao.text);
        }
        else if (nowlv < 20)
        {
            SGManager.ChangeColor(zhuanshulv, "SSR");
            zhuanshulvupneedcailiao.text = "王魄";
            SGManager.ChangeColor(zhuanshulvupneedcailiao, "SSR");
            zhuanshulvupneedcailiaonum.text = NeedWangpo(nowlv) + "/" + SGManager._instance.GetDaojuNumByName(zhuanshulvupneedcailiao.text);
        }
        else
        {
            SGManager.ChangeColor(zhuanshulv, "SP");
            zhuanshulvupneedcailiao.text = "帝魄*" + selectedWJ.pro;
            SGManager.ChangeColor(zhuanshulvupneedcailiao, "SP");
            zhuanshulvupneedcailiaonum.text = NeedDipo(nowlv) + "/" + SGManager._instance.GetDaojuNumByName(zhuanshulvupneedcailiao.text);
        }
        zhuanshulvupneedgold.text = LvupzhuanshuNeedGold(nowlv) + "";
    }
    //计算将魄
    public int NeedJiangpo(int zhuanshulv)//0-9
    {
        int num = 0;
        if (zhuanshulv < 10)
        {
            string s = "10,10,10,10,15,20,20,25,30,50";
            string[] ss = s.Split(',');
            num = int.Parse(ss[zhuanshulv]);
        }
        return num;
    }
    //计算王魄
    public int NeedWangpo(int zhuanshulv)//10-19
    {
        int num = 0;
        if (zhuanshulv < 20 && zhuanshulv >= 10)
        {
            string s = "10,10,15,15,20,25,25,30,40,50";
            string[] ss = s.Split(',');
            num = int.Parse(ss[zhuanshulv - 10]);
        }
        return num;
    }
    //计算帝魄
    public int NeedDipo(int zhuanshulv)//20-39
    {
        int num = 0;
        if (zhuanshulv < 40 && zhuanshulv >= 20)
        {
            string s = "10,20,20,20,30,30,40,40,40,50,50,50,50,60,70,80,90,120,180,300";
            string[] ss = s.Split(',');
            num = int.Parse(ss[zhuanshulv - 20]);
        }
        return num;
    }

    /// <summary>
    /// Loads one batch into jzGrid covering indices jiazaiIndex*perjiazaiNum up to the smaller of
    /// the list end and the next batch start. With 95 items and a batch size of 40, index 1 loads
    /// 40 to 79 and index 2 loads 80 to 94.
    /// </summary>
    public void Luxijiazai2()
    {
        for (int i = jiazaiIndex * perjiazaiNum; i < (jzlist.Count < (jiazaiIndex + 1) * perjiazaiNum ? jzlist.Count : (jiazaiIndex + 1) * perjiazaiNum); i++)
        {
            // isSelect is cleared for every item in the range, including skipped ones, so
            // selections from an earlier visit do not carry over.
            jzlist[i].isSelect = false;
            // In equip mode, worn gems are hidden. In enhance or recycle mode, worn gems and the
            // gem being enhanced are hidden, so neither can be chosen as fodder or scrap.
            if ((jianghunType == "equip" && jzlist[i].equipid != "") || ((jianghunType == "qianghua" || jianghunType == "huishou") && (jzlist[i].equipid != "" || jzlist[i] == selectedJH)))
            {
                continue;
            }
            // Checked before each add. If loading is off, the method returns without repositioning
            // the grid.
            if (!isjiazai)
            {
                return;
            }
            GameObject go = NGUITools.AddChild(jzGrid, jzpref);
            go.transform.position += Vector3.left;
            go.GetComponent<JianghunEquipPref>().UpdateShow(jzlist[i]);
        }
        // Loading stops only when the list is shorter than the end of this batch. An 80-item list
        // with batch size 40 therefore runs one extra, empty tick at index 2 before stopping.
        if (jzlist.Count < (jiazaiIndex + 1) * perjiazaiNum) { isjiazai = false; }
        jzGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    //隐藏武将界面
    public void MyWujiangsBack()
    {
        if (huishoujiyi.activeInHierarchy)
        {
            return;
        }
        SGManager._instance.sggame.SetActive(true);
        SGManager._instance.mywujiangs.SetActive(false);
        if (SGManager._instance.GetDaojuNumByName("引导") == 5)
        {
            SGManager._instance.YindaoSwitch();
        }
    }
    public void OnClickPeiyangBack()
    {
        // Resetting the mode here means the next cultivation visit starts in level-up mode unless
        // OnClickPeiyang switches it.
        peiyangType = "shengji";
        peiyang.SetActive(false);
        main.SetActive(true);
        UpdateMywujiang();
    }
    /// <summary>
    /// Returns the list to the roster view (not fragments) and shows the count against a 400 cap
    /// before SGManager redraws the roster.
    /// </summary>
    public void UpdateMywujiang()
    {
        wujiangsele.SetActive(true);
        suipiansele.SetActive(false);
        wjscrow.SetActive(true);
        suipianscrow.SetActive(false);
        wujiangnum.text = SGManager._instance.wujiangs.Count + "/400";
        SGManager._instance.UpdateShowMywujiangs("", "");
    }
    public void OnClickXiangxiBack()
    {
        // Back is ignored while the saved-gem-set window or a FriendsManager panel is open, so the
        // detail page cannot close underneath them.
        if (SGManager._instance.jianghunyeinter.activeInHierarchy) { return; }
        if (FriendsManager._instance.IsFriendInterActive()) { return; }
        xiangxi.SetActive(false);
        main.SetActive(true);
        UpdateMywujiang();
    }
    /// <summary>
    /// Opens the detail page on the intel tab. The equipment button appears only once the account
    /// level (userziyuan.lv) reaches 60.
    /// </summary>
    public void OnClickXiangxi()
    {
        if (SGManager._instance.jianghunyeinter.activeInHierarchy) { return; }
        if (FriendsManager._instance.IsFriendInterActive()) { return; }
        if (huishoujiyi.activeInHierarchy) { return; }
        main.SetActive(false);
        xiangxi.SetActive(true);
        qingbao.SetActive(true);
        jianghun.SetActive(false);
        juexing.SetActive(false);
        equip.SetActive(false);
        UpdateShowWujiangQingbao(selectedWJ);
        if (SGManager._instance.userziyuan.lv >= 60)
        {
            equipbtn.SetActive(true);
        }
        else
        {
            equipbtn.SetActive(false);
        }
    }
    public void OnClickPeiyang()
    {
        if (huishoujiyi.activeInHierarchy)
        {
            return;
        }
        main.SetActive(false);
        peiyang.SetActive(true);
        // The level cap is star*5+10, so a 3-star general caps at 25. At the cap the page opens
        // straight in star-up mode, and isfgrid false skips building the level-up fodder grid
        // because Shengxing builds the star-up one. A 6-star general caps at 40, which is
        // excluded, so it stays in level-up.
        if (selectedWJ.level == selectedWJ.star * 5 + 10 && selectedWJ.level != 40)
        {
            UpdateShowPeiyangshengji(selectedWJ, "", false);
            Shengxing();
        }
        else
        {
            UpdateShowPeiyangshengji(selectedWJ, "");
        }
    }
    /// <summary>
    /// Switching to the gem tab sets jianghunType to "equip" first, because
    /// UpdateShowWujiangJianghun routes its list by that mode.
    /// </summary>
    public void OnClickJianghun()
    {
        if (SGManager._instance.jianghunyeinter.activeInHierarchy) { return; }
        if (huishoujiyi.activeInHierarchy) { return; }
        jianghunType = "equip";
        main.SetActive(false);
        xiangxi.SetActive(true);
        qingbao.SetActive(false);
        jianghun.SetActive(true);
        juexing.SetActive(false);
        equip.SetActive(false);
        UpdateShowWujiangJianghun(selectedWJ);
        if (SGManager._instance.userziyuan.lv >= 60)
        {
            equipbtn.SetActive(true);
        }
        else
        {
            equipbtn.SetActive(false);
        }
    }
    public void OnClickQingbaoJianghun()
    {
        if (FriendsManager._instance.IsFriendInterActive()) { return; }
        jianghunType = "equip";
        qingbao.SetActive(false);
        juexing.SetActive(false);
        jianghun.SetActive(true);
        equip.SetActive(false);
        UpdateShowWujiangJianghun(selectedWJ);
    }
    public void OnClickJuexing()
    {
        if (SGManager._instance.jianghunyeinter.activeInHierarchy) { return; }
        if (FriendsManager._instance.IsFriendInterActive()) { return; }
        // A general with no faction (empty zhenying) cannot awaken, and the tab is left unchanged.
        if (selectedWJ.zhenying == "")
        {
            AllSTipManager._intance.Add("此武将无法觉醒");
            return;
        }
        qingbao.SetActive(false);
        jianghun.SetActive(false);
        juexing.SetActive(true);
        equip.SetActive(false);
        UpdateShowWujiangjuexing(selectedWJ);
    }
    public void Shengji()
    {
        peiyangType = "shengji";
        UpdateShowPeiyangshengji(selectedWJ, nowur);
    }
    /// <summary>
    /// For stars below 6, the text shows the next cap as star*5+15, so a 2-star general at cap 20
    /// shows 25.
    /// </summary>
    public void ShengxingUpdateshow(string ur = "")
    {
        if (selectedWJ.star == 6)
        {
            shengxingxiaoguo.text = "已经达到星级上限";
        }
        else
        {
            shengxingxiaoguo.text = "等级上限将提升为" + (selectedWJ.star * 5 + 15);
        }
        // Marker m is shown while m < 5-star. A 3-star general shows markers 0 and 1, a 2-star
        // shows all three, and 5 or more stars shows none.
        for (int m = 0; m < 3; m++)
        {
            if (m < 5 - selectedWJ.star)
            {
                shengxingsuos[m].SetActive(true);
            }
            else
            {
                shengxingsuos[m].SetActive(false);
            }
        }
        shengxingorshengji.text = "升星";
        peiyangexp.text = selectedWJ.exp + "/" + SGManager._instance.GetExpByLevel(selectedWJ.level, selectedWJ.name);
        peiyanglv2.text = "";
        // The roster is sorted with the selected general's name as a key, then loaded into the
        // cultivation grid in "shengxing" mode.
        SGManager._instance.WujiangListSort(SGManager._instance.wujiangs, selectedWJ.name);
        SGManager._instance.JiazaiWujiangsStart(peiyangGrid, SGManager._instance.wujiangs, "shengxing");
    }
    /// <summary>
    /// Star-up is allowed only when level equals the cap star*5+10. Otherwise a tip names the level
    /// required.
    /// </summary>
    public void Shengxing()
    {
        if (selectedWJ.level == selectedWJ.star * 5 + 10)
        {
            // Calls OnClick on every active fodder slot from index 1 before the target is redrawn
            // and the mode switches to star-up.
            for (int i = 1; i < peiyanglist.Count; i++)
            {
                if (peiyanglist[i].activeInHierarchy)
                {
                    peiyanglist[i].GetComponent<PeiyangWujiangPref>().OnClick();
                }
            }
            peiyanglist[0].GetComponent<PeiyangWujiangPref>().UpdateShow(selectedWJ);
            peiyangType = "shengxing";
            ShengxingUpdateshow();
        }
        else
        {
            AllSTipManager._intance.Add("需要达到" + (selectedWJ.star * 5 + 10) + "级");
        }
    }
    /// <summary>
    /// Same steps as Shengxing without the level check. It is reached through UpdateShowPYSJSSR
    /// while already in star-up mode.
    /// </summary>
    public void ShengxingUpdate2()
    {
        for (int i = 1; i < peiyanglist.Count; i++)
        {
            if (peiyanglist[i].activeInHierarchy)
            {
                peiyanglist[i].GetComponent<PeiyangWujiangPref>().OnClick();
            }
        }
        peiyanglist[0].GetComponent<PeiyangWujiangPref>().UpdateShow(selectedWJ);
        peiyangType = "shengxing";
        ShengxingUpdateshow();
    }
    /// <summary>
    /// Clears the selection flag on every gem so enhance or recycle picks do not leak into the
    /// equip view, then refreshes the gem tab with a full sort and list reload.
    /// </summary>
    public void QianghuaBack()
    {
        foreach (Jianghun jh in SGManager._instance.jianghuns)
        {
            jh.isSelect = false;
        }
        jianghunType = "equip";
        xiangxi.SetActive(true);
        jianghunqianghua.SetActive(false);
        UpdateShowWujiangJianghun(selectedWJ, false);
        if (SGManager._instance.userziyuan.lv >= 60)
        {
            equipbtn.SetActive(true);
        }
        else
        {
            equipbtn.SetActive(false);
        }
    }

    public void HuishouBack()
    {
        foreach (Jianghun jh in SGManager._instance.jianghuns)
        {
            jh.isSelect = false;
        }
        jianghunType = "equip";
        xiangxi.SetActive(true);
        jianghunqianghua.SetActive(false);
        UpdateShowWujiangJianghun(selectedWJ, false);
        if (SGManager._instance.userziyuan.lv >= 60)
        {
            equipbtn.SetActive(true);
        }
        else
        {
            equipbtn.SetActive(false);
        }
    }

    //将魂成长
    public void Jinglian()
    {
        FriendsManager._instance.currentjlpref = null;
        FriendsManager._instance.jingliantype = "chengzhang";
        FriendsManager._instance.jinglianInter.SetActive(true);
        FriendsManager._instance.biangengqueren.SetActive(false);
        FriendsManager._instance.InitOldJinglian(selectedJH);
        FriendsManager._instance.InitNewJinglian(null);
        FriendsManager._instance.jingliansurebtn.SetActive(false);
        FriendsManager._instance.jinglianneedGold.text = "0";
        FriendsManager._instance.chengzhangsp.gameObject.SetActive(true);
        FriendsManager._instance.biangengsp.gameObject.SetActive(false);
        FriendsManager._instance.zengfusp.gameObject.SetActive(false);
    }
    //将魂强化界面
    public void Qianghua()
    {
        // The info panel's first button label picks the action: "强化" opens enhance, "重铸" opens
        // recast, and any other text shows a not-yet-open tip.
        if (JianghunInfoManager._instance.btn1t.text == "强化")
        {
            jianghunType = "qianghua";
            xiangxi.SetActive(false);
            jianghunqianghua.SetActive(true);
            jianghunqh.SetActive(true);
            jianghunhs.SetActive(false);
            jianghunnum.text = SGManager._instance.jianghuns.Count + "/2000";
            //绘制文字界面
            UpdateShowQianghuaJianghun(selectedJH);
            yuhungold.text = SGManager._instance.userziyuan.gold.ToString();
            // Seal and infuse buttons exist only for 6-star gems in positions 1, 3 or 5. IsSp
            // picks which of the two appears, and every other gem hides both.
            if (selectedJH.star == 6 && (selectedJH.pos == 1 || selectedJH.pos == 3 || selectedJH.pos == 5))
            {
                if (selectedJH.IsSp())
                {
                    fengyinbtn.SetActive(true);
                    fuyubtn.SetActive(false);
                }
                else
                {
                    fengyinbtn.SetActive(false);
                    fuyubtn.SetActive(true);
                }
            }
            else
            {
                fengyinbtn.SetActive(false);
                fuyubtn.SetActive(false);
            }
        }
        else if (JianghunInfoManager._instance.btn1t.text == "重铸")
        {
            FriendsManager._instance.chongzhuineter.SetActive(true);
            FriendsManager._instance.InitOldChongzhu(selectedJH);
            FriendsManager._instance.InitNewChongzhu(null);
            FriendsManager._instance.chongzhusurebtn.SetActive(false);
            bool issp = selectedJH.IsSp();
            // Recast shows "needed/owned" for 劫魂 (50 when IsSp, otherwise 10), for 10 of the
            // type-and-position stone named "原石*type*pos", and for 10 plain 原石.
            if (issp) { FriendsManager._instance.needjiehun.text = "50/" + SGManager._instance.GetDaojuNumByName("劫魂"); }
            else { FriendsManager._instance.needjiehun.text = "10/" + SGManager._instance.GetDaojuNumByName("劫魂"); }
            string ss = "原石*" + selectedJH.type + "*" + selectedJH.GetPosStr();
            FriendsManager._instance.yuanshitype.text = "需要" + ss;
            FriendsManager._instance.needyuanshinum.text = "10/" + SGManager._instance.GetDaojuNumByName(ss);
            FriendsManager._instance.needyuanshinum2.text = "10/" + SGManager._instance.GetDaojuNumByName("原石");
        }
        else
        {
            AllSTipManager._intance.Add("该功能暂未开放");
        }
    }
    //将魂回收界面
    public void Huishou()
    {
        if (FriendsManager._instance.IsFriendInterActive()) { return; }
        if (SGManager._instance.jianghunyeinter.activeInHierarchy) { return; }
        jianghunType = "huishou";
        xiangxi.SetActive(false);
        jianghunqianghua.SetActive(true);
        jianghunqh.SetActive(false);
        jianghunhs.SetActive(true);
        jianghunnum.text = SGManager._instance.jianghuns.Count + "/2000";
        jianghunqianghuaorhuishou.text = "将魂回收";
        hsnum.text = "0";
        getmoney.text = "0";
        canhunnum.text = "0";
        jinhunnum.text = "0";
        yuanhunnum.text = "0";
        jiehunnum.text = "0";
        SGManager._instance.JianghunListSort(SGManager._instance.jianghuns);
        UpdateJianghuns(SGManager._instance.jianghuns);
        yuhungold.text = SGManager._instance.userziyuan.gold.ToString();
    }
    //更新将魂强化界面的武将
    public void UpdateShowQianghuaJianghun(Jianghun jh, bool isback = false)
    {
        jianghunqianghuaorhuishou.text = "将魂强化";
        jianghunqianghuatype.text = jh.type;
        jhqhlv1.text = jh.level.ToString();
        jhqhlv2.text = "";
        jhqhexpn.text = jh.exp.ToString();
        jhqhexp.text = jh.GetLevelupExp().ToString();
        jhqhmpro.text = jh.mpro;
        jhqhmpron.text = jh.GetPro("m");
        jhqhmprow.text = "";

        //开始更新副属性,副属性一定至少有一个
        int num = 0;
        // Non-zero sub-properties are packed into the top rows in order 1 to 4. If only pro2 and
        // pro4 are set, they fill rows 0 and 1.
        if (jh.pro1n > 0)
        {
            jhqhpros[num].text = jh.pro1;
            jhqhprons[num].text = jh.GetPro("1");
            num++;
        }
        if (jh.pro2n > 0)
        {
            jhqhpros[num].text = jh.pro2;
            jhqhprons[num].text = jh.GetPro("2");
            num++;
        }
        if (jh.pro3n > 0)
        {
            jhqhpros[num].text = jh.pro3;
            jhqhprons[num].text = jh.GetPro("3");
            num++;
        }
        if (jh.pro4n > 0)
        {
            jhqhpros[num].text = jh.pro4;
            jhqhprons[num].text = jh.GetPro("4");
            num++;
        }
        // Rows past the packed ones are blanked so text from a previously shown gem does not
        // remain.
        for (int i = num; i < jhqhpros.Count; i++)
        {
            jhqhpros[i].text = "";
            jhqhprons[i].text = "";
        }

        jhqhnm.text = jh.GetLevelupNeedGold() + "";
        tianjiafushuxing.text = "";

        // isback is true when called from a cancel, where the list order is kept and only the
        // header is reset.
        if (!isback)
        {
            SGManager._instance.JianghunListSort(SGManager._instance.jianghuns);
        }
    }
    /// <summary>
    /// Stores the rarity filter, then redraws either the level-up view for the general in slot 0 or
    /// the star-up view. In star-up mode the SSR variant is the one of the four that also calls
    /// ShengxingUpdate2.
    /// </summary>
    public void UpdateShowPYSJSSR()
    {
        nowur = "SSR";
        if (peiyangType == "shengji")
        {
            UpdateShowPeiyangshengji(peiyanglist[0].GetComponent<PeiyangWujiangPref>().wj, "SSR");
        }
        else
        {
            ShengxingUpdateshow("SSR");
            ShengxingUpdate2();
        }
    }
    public void UpdateShowPYSJSR()
    {
        nowur = "SR";
        if (peiyangType == "shengji")
        {
            UpdateShowPeiyangshengji(peiyanglist[0].GetComponent<PeiyangWujiangPref>().wj, "SR");
        }
        else
        {
            ShengxingUpdateshow("SR");
        }

    }
    public void UpdateShowPYSJR()
    {
        nowur = "R";
        if (peiyangType == "shengji")
        {
            UpdateShowPeiyangshengji(peiyanglist[0].GetComponent<PeiyangWujiangPref>().wj, "R");
        }
        else
        {
            ShengxingUpdateshow("R");
        }

    }
    public void UpdateShowPYSJN()
    {
        nowur = "N";
        if (peiyangType == "shengji")
        {
            UpdateShowPeiyangshengji(peiyanglist[0].GetComponent<PeiyangWujiangPref>().wj, "N");
        }
        else
        {
            ShengxingUpdateshow("N");
        }

    }
    //更新培养升级的武将
    public void UpdateShowPeiyangshengji(Wujiang wj, string ur = "", bool isfgrid = true)
    {
        for (int m = 0; m < 3; m++)
        {
            shengxingsuos[m].SetActive(false);
        }
        shengxingorshengji.text = "升级";
        peiyanggold.text = SGManager._instance.userziyuan.gold.ToString();
        shengxingxiaoguo.text = "";
        peiyanglist[0].SetActive(true);
        peiyanglist[0].GetComponent<PeiyangWujiangPref>().UpdateShow(wj);
        for (int i = 1; i < peiyanglist.Count; i++)
        {
            peiyanglist[i].SetActive(false);
        }
        //更新
        peiyangexp.text = wj.exp + "/" + SGManager._instance.GetExpByLevel(wj.level, wj.name);
        peiyanglv.text = "Lv." + wj.level;
        peiyanglv2.text = "";
        peiyangneedgold.text = "0";
        if (isfgrid)
        {
            SGManager._instance.WujiangListSort(SGManager._instance.wujiangs, wj.name);
            SGManager._instance.JiazaiWujiangsStart(peiyangGrid, SGManager._instance.wujiangs, "shengji");
        }
    }

    //更新职业界面
    public void UpdateShowZhiyeInter()
    {
        zhuanjingzhiye.text = selectedWJ.pro + "职";
        if (zhiyezhuanjingtype == "jichu")
        {
            zhiyezhuanjing1.text = selectedWJ.pro + "职进攻";
            zhiyezhuanjing2.text = selectedWJ.pro + "职守备";
            zhiyezhuanjing3.text = selectedWJ.pro + "职统帅";
            if (morenzhiyezhuanjing == "")
            {
                UpdateCurrenZhuanjing(selectedWJ.pro + "职进攻");
            }
            else
            {
                UpdateCurrenZhuanjing(morenzhiyezhuanjing);
            }
        }
        else if (zhiyezhuanjingtype == "zhuanjing")
        {
            zhiyezhuanjing1.text = selectedWJ.pro + "职迅捷";
            zhiyezhuanjing2.text = selectedWJ.pro + "职领袖";
            if (selectedWJ.pro == "剑")
            {
                zhiyezhuanjing3.text = "正面交锋";
            }
            else if (selectedWJ.pro == "枪")
            {
                zhiyezhuanjing3.text = "背水一战";
            }
            else if (selectedWJ.pro == "骑")
            {
                zhiyezhuanjing3.text = "集团冲锋";
            }
            else if (selectedWJ.pro == "弓")
            {
                zhiyezhuanjing3.text = "先发制人";
            }
            else if (selectedWJ.pro == "策")
            {
                zhiyezhuanjing3.text = "运筹帷幄";
            }
            if (morenzhiyezhuanjing == "")
            {
                UpdateCurrenZhuanjing(selectedWJ.pro + "职领袖");
            }
            else
            {
                UpdateCurrenZhuanjing(morenzhiyezhuanjing);
            }
        }
    }
    //点击进入专职界面
    public void OnClickZhiyeZhuanjing()
    {
        zhiyezhuanjingtype = "zhuanjing";
        morenzhiyezhuanjing = "";
        cailiaohechengG.SetActive(false);
        gaojiejuexing.SetActive(false);
        zhiyezhuanjing.SetActive(true);
        UpdateShowZhiyeInter();
    }
    public void OnClickZhiyeJichu()
    {
        zhiyezhuanjingtype = "jichu";
        morenzhiyezhuanjing = "";
        cailiaohechengG.SetActive(false);
        gaojiejuexing.SetActive(false);
        zhiyezhuanjing.SetActive(true);
        UpdateShowZhiyeInter();
    }
    //更新当前专精界面
    public void UpdateCurrenZhuanjing(string czj)
    {
        morenzhiyezhuanjing = czj;
        currentzhuanjing.text = czj;
        currentzhuanjinglv.text = "Lv." + SGManager._instance.GetDaojuNumByName(czj);
        zhuanjingcurrentxiaoguo.text = GetZhuanjingXiaoguoByZhuanjingNameAndLv(selectedWJ.pro, czj, SGManager._instance.GetDaojuNumByName(czj));
        zhuanjingnextxiaoguo.text = GetZhuanjingXiaoguoByZhuanjingNameAndLv(selectedWJ.pro, czj, SGManager._instance.GetDaojuNumByName(czj) + 1);
        //下一级升级材料
        zhuanjingneedcailiao1.text = GetZJCailiao1ByProNamAndLv(selectedWJ.pro, czj, SGManager._instance.GetDaojuNumByName(czj), false);
        zhuanjingneedcailiao2.text = GetZJCailiao2ByProNamAndLv(selectedWJ.pro, czj, SGManager._instance.GetDaojuNumByName(czj), false);
        zhuanjingneedcailiaonum1.text = GetZJCailiao1ByProNamAndLv(selectedWJ.pro, czj, SGManager._instance.GetDaojuNumByName(czj), true) + "/" + GetZJNum1ByProNamAndLv(selectedWJ.pro, czj, SGManager._instance.GetDaojuNumByName(czj));
        zhuanjingneedcailiaonum2.text = GetZJCailiao2ByProNamAndLv(selectedWJ.pro, czj, SGManager._instance.GetDaojuNumByName(czj), true) + "/" + GetZJNum2ByProNamAndLv(selectedWJ.pro, czj, SGManager._instance.GetDaojuNumByName(czj));
        zhuanjingneedgold.text = SGManager._instance.userziyuan.rongyu + "/" + GetZJNeedRongyuByProNamAndLv(selectedWJ.pro, czj, SGManager._instance.GetDaojuNumByName(czj));
    }
    /// <summary>
    /// Honour to raise an option from lv. Attack costs lv*15+10, defence and command cost lv*10+5,
    /// and any other option costs lv*40+25, so at lv 3 these are 55, 35 and 145.
    /// </summary>
    public int GetZJNeedRongyuByProNamAndLv(string pro, string n, int lv)
    {
        int num = 0;
        if (n == pro + "职进攻")
        {
            //10 25 40 55 70 85 100 115 130 145
            num = lv * 15 + 10;
        }
        else if (n == pro + "职守备" || n == pro + "职统帅")
        {
            num = lv * 10 + 5;
        }
        else
        {
            num = lv * 40 + 25;
        }
        return num;
    }
    /// <summary>
    /// Gold by level in bands. For basic options, lv 2 gives 5000, lv 5 gives 15000, lv 12 gives
    /// 150000 and lv 16 gives 390000. For other options, lv 0 gives 10000, lv 2 gives 30000, lv 5
    /// gives 100000 and lv 8 gives 400000.
    /// </summary>
    public int GetZJNeedGoldByProNamAndLv(string pro, string n, int lv)
    {
        int num = 0;
        if (n == pro + "职进攻" || n == pro + "职守备" || n == pro + "职统帅")
        {
            if (lv < 4)
            {
                num = lv * 2 * 1000 + 1000;
            }
            else if (lv < 7)
            {
                num = (lv - 4) * 5 * 1000 + 10000;
            }
            else if (lv < 11)
            {
                num = (lv - 7) * 15 * 1000 + 30000;
            }
            else if (lv < 15)
            {
                num = (lv - 11) * 50 * 1000 + 100000;
            }
            else
            {
                num = (lv - 15) * 90 * 1000 + 300000;
            }
        }
        else
        {
            if (lv == 0)
            {
                num = 10 * 1000;
            }
            else if (lv < 4)
            {
                num = lv * 10 * 1000 + 10000;
            }
            else if (lv < 7)
            {
                num = (lv - 4) * 50 * 1000 + 50000;
            }
            else
            {
                num = (lv - 7) * 200 * 1000 + 200000;
            }
        }
        return num;
    }
    /// <summary>
    /// First material count. For basic options, lv 2 gives 7, lv 5 gives 10, lv 8 gives 20, lv 12
    /// gives 20 and lv 16 gives 7. For other options, lv 0 gives 1, lv 2 gives 30, lv 5 gives 40
    /// and lv 8 gives 15.
    /// </summary>
    public int GetZJNum1ByProNamAndLv(string pro, string n, int lv)
    {
        int num = 0;
        if (n == pro + "职进攻" || n == pro + "职守备" || n == pro + "职统帅")
        {
            if (lv < 4)
            {
                num = lv * 2 + 3;
            }
            else if (lv < 7)
            {
                num = (lv - 4) * 5 + 5;
            }
            else if (lv < 11)
            {
                num = (lv - 7) * 10 + 10;
            }
            else if (lv < 15)
            {
                num = (lv - 11) * 10 + 10;
            }
            else
            {
                num = (lv - 15) * 2 + 5;
            }
        }
        else
        {
            if (lv == 0)
            {
                num = 1;
            }
            else if (lv < 4)
            {
                num = lv * 10 + 10;
            }
            else if (lv < 7)
            {
                num = (lv - 4) * 10 + 30;
            }
            else
            {
                num = (lv - 7) * 5 + 10;
            }
        }
        return num;
    }
    /// <summary>
    /// Second material count, using the same bands as GetZJNum1ByProNamAndLv except that basic
    /// options below lv 4 and other options at lv 0 need none (0), so those steps require only the
    /// first material.
    /// </summary>
    public int GetZJNum2ByProNamAndLv(string pro, string n, int lv)
    {
        int num = 0;
        if (n == pro + "职进攻" || n == pro + "职守备" || n == pro + "职统帅")
        {
            if (lv < 4)
            {
                num = 0;
            }
            else if (lv < 7)
            {
                num = (lv - 4) * 5 + 5;
            }
            else if (lv < 11)
            {
                num = (lv - 7) * 10 + 10;
            }
            else if (lv < 15)
            {
                num = (lv - 11) * 10 + 10;
            }
            else
            {
                num = (lv - 15) * 2 + 5;
            }
        }
        else
        {
            if (lv == 0)
            {
                num = 0;
            }
            else if (lv < 4)
            {
                num = lv * 10 + 10;
            }
            else if (lv < 7)
            {
                num = (lv - 4) * 10 + 30;
            }
            else
            {
                num = (lv - 7) * 5 + 10;
            }
        }
        return num;
    }
    /// <summary>
    /// Names the first material for the next step, or, when isgetnownum is true, returns how many
    /// are owned. The profession picks the family: 剑 gives 龙鳞, 枪 gives 龟壳, 骑 gives 虎爪, and both 弓
    /// and 策 give 凤羽.
    /// </summary>
    public string GetZJCailiao1ByProNamAndLv(string pro, string n, int lv, bool isgetnownum = false)
    {
        string s = "";
        string type = "";
        int myp = 1;
        string num = "";
        if (pro == "剑")
        {
            type = "龙鳞";
        }
        else if (pro == "枪")
        {
            type = "龟壳";
        }
        else if (pro == "骑")
        {
            type = "虎爪";
        }
        else if (pro == "弓")
        {
            type = "凤羽";
        }
        else if (pro == "策")
        {
            type = "凤羽";
        }

        // myp is the tier from 1 to 5. Basic options move up at lv 4, 7, 11 and 15. Other options
        // start at tier 4 for lv 0, then use tier 3 below lv 4, tier 4 below lv 7 and tier 5 after
        // that.
        if (n == pro + "职进攻" || n == pro + "职守备" || n == pro + "职统帅")
        {
            if (lv < 4)
            {
                myp = 1;
            }
            else if (lv < 7)
            {
                myp = 2;
            }
            else if (lv < 11)
            {
                myp = 3;
            }
            else if (lv < 15)
            {
                myp = 4;
            }
            else
            {
                myp = 5;
            }
        }
        else
        {
            if (lv == 0)
            {
                myp = 4;
            }
            else if (lv < 4)
            {
                myp = 3;
            }
            else if (lv < 7)
            {
                myp = 4;
            }
            else
            {
                myp = 5;
            }
        }
        Debug.Log(n + ".." + pro + "职进攻.." + myp + ".." + lv);
        // Tiers 1 to 3 are named "family*低级/中级/高级". Tiers 4 and 5 use the family's beast with 之心
        // or 之魂, so 骑 at an advanced lv 0 yields "白虎之心".
        if (myp <= 3)
        {
            num = myp == 1 ? "*低级" : myp == 2 ? "*中级" : "*高级";
            s = type + num;
        }
        else if (myp <= 5)
        {
            string beast = "";
            if (type == "龙鳞")
            {
                beast = "青龙";
            }
            else if (type == "龟壳")
            {
                beast = "玄武";
            }
            else if (type == "虎爪")
            {
                beast = "白虎";
            }
            else
            {
                beast = "朱雀";
            }
            num = myp == 4 ? "之心" : "之魂";
            s = beast + num;
        }
        // Owned counts for tiers 1 to 4 come from userziyuan fields, while tier 5 is looked up by
        // name. A profession outside the five leaves type empty, so the count stays 0.
        Userziyuan u = SGManager._instance.userziyuan;
        int nownum = 0;
        if (type == "龙鳞")
        {
            if (myp == 1)
            {
                nownum = u.longlind;
            }
            else if (myp == 2)
            {
                nownum = u.longlinz;
            }
            else if (myp == 3)
            {
                nownum = u.longling;
            }
            else if (myp == 4)
            {
                nownum = u.qinglongxin;
            }
            else if (myp == 5)
            {
                nownum = SGManager._instance.GetDaojuNumByName("青龙之魂");
            }
        }
        else if (type == "虎爪")
        {
            if (myp == 1)
            {
                nownum = u.huzhaod;
            }
            else if (myp == 2)
            {
                nownum = u.huzhaoz;
            }
            else if (myp == 3)
            {
                nownum = u.huzhaog;
            }
            else if (myp == 4)
            {
                nownum = u.baihuxin;
            }
            else if (myp == 5)
            {
                nownum = SGManager._instance.GetDaojuNumByName("白虎之魂");
            }
        }
        else if (type == "凤羽")
        {
            if (myp == 1)
            {
                nownum = u.fengyud;
            }
            else if (myp == 2)
            {
                nownum = u.fengyuz;
            }
            else if (myp == 3)
            {
                nownum = u.fengyug;
            }
            else if (myp == 4)
            {
                nownum = u.zhuquexin;
            }
            else if (myp == 5)
            {
                nownum = SGManager._instance.GetDaojuNumByName("朱雀之魂");
            }
        }
        else if (type == "龟壳")
        {
            if (myp == 1)
            {
                nownum = u.guiked;
            }
            else if (myp == 2)
            {
                nownum = u.guikez;
            }
            else if (myp == 3)
            {
                nownum = u.guikeg;
            }
            else if (myp == 4)
            {
                nownum = u.xuanwuxin;
            }
            else if (myp == 5)
            {
                nownum = SGManager._instance.GetDaojuNumByName("玄武之魂");
            }
        }
        if (isgetnownum)
        {
            return nownum + "";
        }
        else
        {
            return s;
        }
    }
    /// <summary>
    /// Same scheme as GetZJCailiao1ByProNamAndLv with a second family: 剑 gives 凤羽, 枪 gives 虎爪, 骑
    /// gives 龙鳞, 弓 gives 龟壳 and 策 gives 龙鳞. Advanced options have no lv 0 special case, so they
    /// start at tier 3.
    /// </summary>
    public string GetZJCailiao2ByProNamAndLv(string pro, string n, int lv, bool isgetnownum = false)
    {
        string s = "";
        string type = "";
        int myp = 1;
        string num = "";
        if (pro == "剑")
        {
            type = "凤羽";
        }
        else if (pro == "枪")
        {
            type = "虎爪";
        }
        else if (pro == "骑")
        {
            type = "龙鳞";
        }
        else if (pro == "弓")
        {
            type = "龟壳";
        }
        else if (pro == "策")
        {
            type = "龙鳞";
        }

        // For 剑 on an advanced option at lv 5, the tier is 4 and the result is "朱雀之心".
        if (n == pro + "职进攻" || n == pro + "职守备" || n == pro + "职统帅")
        {
            if (lv < 4)
            {
                myp = 1;
            }
            else if (lv < 7)
            {
                myp = 2;
            }
            else if (lv < 11)
            {
                myp = 3;
            }
            else if (lv < 15)
            {
                myp = 4;
            }
            else
            {
                myp = 5;
            }
        }
        else
        {
            if (lv < 4)
            {
                myp = 3;
            }
            else if (lv < 7)
            {
                myp = 4;
            }
            else
            {
                myp = 5;
            }
        }
        if (myp <= 3)
        {
            num = myp == 1 ? "*低级" : myp == 2 ? "*中级" : "*高级";
            s = type + num;
        }
        else if (myp <= 5)
        {
            string beast = "";
            if (type == "龙鳞")
            {
                beast = "青龙";
            }
            else if (type == "龟壳")
            {
                beast = "玄武";
            }
            else if (type == "虎爪")
            {
                beast = "白虎";
            }
            else
            {
                beast = "朱雀";
            }
            num = myp == 4 ? "之心" : "之魂";
            s = beast + num;
        }
        Userziyuan u = SGManager._instance.userziyuan;
        int nownum = 0;
        if (type == "龙鳞")
        {
            if (myp == 1)
            {
                nownum = u.longlind;
            }
            else if (myp == 2)
            {
                nownum = u.longlinz;
            }
            else if (myp == 3)
            {
                nownum = u.longling;
            }
            else if (myp == 4)
            {
                nownum = u.qinglongxin;
            }
            else if (myp == 5)
            {
                nownum = SGManager._instance.GetDaojuNumByName("青龙之魂");
            }
        }
        else if (type == "虎爪")
        {
            if (myp == 1)
            {
                nownum = u.huzhaod;
            }
            else if (myp == 2)
            {
                nownum = u.huzhaoz;
            }
            else if (myp == 3)
            {
                nownum = u.huzhaog;
            }
            else if (myp == 4)
            {
                nownum = u.baihuxin;
            }
            else if (myp == 5)
            {
                nownum = SGManager._instance.GetDaojuNumByName("白虎之魂");
            }
        }
        else if (type == "凤羽")
        {
            if (myp == 1)
            {
                nownum = u.fengyud;
            }
            else if (myp == 2)
            {
                nownum = u.fengyuz;
            }
            else if (myp == 3)
            {
                nownum = u.fengyug;
            }
            else if (myp == 4)
            {
                nownum = u.zhuquexin;
            }
            else if (myp == 5)
            {
                nownum = SGManager._instance.GetDaojuNumByName("朱雀之魂");
            }
        }
        else if (type == "龟壳")
        {
            if (myp == 1)
            {
                nownum = u.guiked;
            }
            else if (myp == 2)
            {
                nownum = u.guikez;
            }
            else if (myp == 3)
            {
                nownum = u.guikeg;
            }
            else if (myp == 4)
            {
                nownum = u.xuanwuxin;
            }
            else if (myp == 5)
            {
                nownum = SGManager._instance.GetDaojuNumByName("玄武之魂");
            }
        }
        if (isgetnownum)
        {
            return nownum + "";
        }
        else
        {
            return s;
        }
    }
    /// <summary>
    /// Builds the effect text for an option at lv, with the number from
    /// GetZhuanjingNumByProNameAndLv. For example, 枪职领袖 at lv 3 reads "所有枪职攻击提升7％".
    /// </summary>
    public string GetZhuanjingXiaoguoByZhuanjingNameAndLv(string pro, string n, int lv)
    {
        string s = "";
        if (n == pro + "职进攻")
        {
            s = "所有" + pro + "职攻击提升" + GetZhuanjingNumByProNameAndLv(pro, n, lv) + "％";
        }
        else if (n == pro + "职守备")
        {
            s = "所有" + pro + "职防御提升" + GetZhuanjingNumByProNameAndLv(pro, n, lv) + "％";
        }
        else if (n == pro + "职统帅")
        {
            s = "所有" + pro + "职士兵提升" + GetZhuanjingNumByProNameAndLv(pro, n, lv) + "％";
        }
        else if (n == pro + "职领袖")
        {
            s = "所有"+pro+"职攻击提升"+GetZhuanjingNumByProNameAndLv(pro, n, lv)+"％";
        }
        else if (n == pro + "职迅捷")
        {
            s = "所有"+pro+"职速度提升"+GetZhuanjingNumByProNameAndLv(pro, n, lv)+"％";
        }
        else if (n == "正面交锋")
        {
            s = "所有剑职暴击伤害增加" + GetZhuanjingNumByProNameAndLv(pro, n, lv) + "%";
        }
        else if (n == "背水一战")
        {
            s = "所有枪职暴击伤害增加" + GetZhuanjingNumByProNameAndLv(pro, n, lv) + "%";
        }
        else if (n == "集团冲锋")
        {
            s = "所有骑职暴击伤害增加" + GetZhuanjingNumByProNameAndLv(pro, n, lv) + "%";
        }
        else if (n == "先发制人")
        {
            s = "所有弓职暴击伤害增加" + GetZhuanjingNumByProNameAndLv(pro, n, lv) + "%";
        }
        else if (n == "运筹帷幄")
        {
            s = "所有策职暴击伤害增加" + GetZhuanjingNumByProNameAndLv(pro, n, lv) + "%";
        }
        // Beyond the top level the text becomes "无": above 20 for basic options and above 10 for
        // all others. This is why the next-level line reads "无" at the maximum.
        if (n == pro + "职进攻" || n == pro + "职守备" || n == pro + "职统帅")
        {
            if (lv > 20)
            {
                s = "无";
            }
        }
        else if (lv > 10)
        {
            s = "无";
        }
        return s;
    }
    public void OnClickZhuanjing1()
    {
        UpdateCurrenZhuanjing(zhiyezhuanjing1.text);
    }
    public void OnClickZhuanjing2()
    {
        UpdateCurrenZhuanjing(zhiyezhuanjing2.text);
    }
    public void OnClickZhuanjing3()
    {
        UpdateCurrenZhuanjing(zhiyezhuanjing3.text);
    }
    //专精升级按钮
    public void OnClickZhuanjingLvUp()
    {
        // Payload "optionName,profession"; the option name is read back from the label set by
        // UpdateCurrenZhuanjing.
        SGGameManager._instance.SetAction2000("zhuanjingshengji", currentzhuanjing.text + "," + selectedWJ.pro);
    }

    /// <summary>
    /// Basic options and speed give lv directly. Leader gives lv+4 for lv 1 to 5 (1 gives 5, 5
    /// gives 9), then (lv-6)*2+11 for lv 6 to 9 (6 gives 11, 9 gives 17), then 20 at lv 10.
    /// </summary>
    public int GetZhuanjingNumByProNameAndLv(string pro, string n, int lv)
    {
        int num = 0;
        if (n == pro + "职进攻" || n == pro + "职守备" || n == pro + "职统帅" || n == pro + "职迅捷")
        {
            num = lv;
        }
        else if (n == pro + "职领袖")
        {
            if (lv == 0)
            {
                num = 0;
            }
            else if (lv <= 5)
            {
                num = (lv - 1) + 5;
            }
            else if (lv <= 9)
            {
                num = (lv - 6) * 2 + 11;
            }
            else if (lv == 10)
            {
                num = 20;
            }
        }
        else
        {
            if (lv == 0)
            {
                num = 0;
            }
            else if (lv <= 5)
            {
                num = (lv - 1) * 2 + 5;
            }
            else if (lv <= 9)
            {
                num = (lv - 5) * 3 + 13;
            }
            else if (lv == 10)
            {
                num = 30;
            }
        }
        return num;
    }
    /// <summary>
    /// Opens synthesis and replays the last recipe so its names and owned counts are current. ""
    /// and "lz" both map to dragon scale low-to-mid.
    /// </summary>
    public void OnClickCailiaoHecheng()
    {
        gaojiejuexing.SetActive(false);
        cailiaohechengG.SetActive(true);
        zhiyezhuanjing.SetActive(false);
        if (hechengtype == "")
        {
            OnClickHCLonglinzhongji();
        }
        else if (hechengtype == "gz")
        {
            OnClickHCGuikezhongji();
        }
        else if (hechengtype == "gg")
        {
            OnClickHCGuikegaoji();
        }
        else if (hechengtype == "hz")
        {
            OnClickHCHuzhaozhongji();
        }
        else if (hechengtype == "hg")
        {
            OnClickHCHuzhaogaoji();
        }
        else if (hechengtype == "fz")
        {
            OnClickHCFengyuzhongji();
        }
        else if (hechengtype == "fg")
        {
            OnClickHCFengyugaoji();
        }
        else if (hechengtype == "lz")
        {
            OnClickHCLonglinzhongji();
        }
        else if (hechengtype == "lg")
        {
            OnClickHCLonglingaoji();
        }
    }
    /// <summary>
    /// When the synthesis panel is showing, its recipe is refreshed first; all three sub-panels are
    /// then hidden at the end regardless.
    /// </summary>
    public void UpdateShowWujiangjuexing(Wujiang wj)
    {
        if (cailiaohechengG.activeInHierarchy)
        {
            if (hechengtype == "")
            {
                OnClickHCLonglinzhongji();
            }
            else if (hechengtype == "gz")
            {
                OnClickHCGuikezhongji();
            }
            else if (hechengtype == "gg")
            {
                OnClickHCGuikegaoji();
            }
            else if (hechengtype == "hz")
            {
                OnClickHCHuzhaozhongji();
            }
            else if (hechengtype == "hg")
            {
                OnClickHCHuzhaogaoji();
            }
            else if (hechengtype == "fz")
            {
                OnClickHCFengyuzhongji();
            }
            else if (hechengtype == "fg")
            {
                OnClickHCFengyugaoji();
            }
            else if (hechengtype == "lz")
            {
                OnClickHCLonglinzhongji();
            }
            else if (hechengtype == "lg")
            {
                OnClickHCLonglingaoji();
            }
        }
        juexinglv.text = "Lv." + wj.isJuexing;
        // juexinginfo has eight '='-separated fields. Odd indices 1, 3, 5 and 7 are the 统, 速, 攻
        // and 守 levels, and the even index before each holds that attribute's required-general
        // text.
        string[] ss = wj.juexinginfo.Split('=');
        Debug.Log(wj.juexinginfo + "|" + wj.name);
        int nownum = int.Parse(ss[1]) + int.Parse(ss[3]) + int.Parse(ss[5]) + int.Parse(ss[7]);
        // The progress target depends on the awakening stage: 2 at stage 0, 21 at stage 1 and 40
        // at stage 2, with 0 after that. The slider is always the sum over 40, so a sum of 10
        // fills a quarter.
        juexingjindu.text = nownum + "/" + (wj.isJuexing == 0 ? 2 : wj.isJuexing == 1 ? 21 : wj.isJuexing == 2 ? 40 : 0);
        //更新下一级效果
        nextxiaoguo.text = wj.isJuexing == 0 ? "解锁技能2" : wj.isJuexing == 1 ? "解锁天赋" : wj.isJuexing == 2 ? "全属性提升5%" : "";
        juexingjincheng.value = nownum / 40f;
        if (nowjuexingtype == "tong") { OnClickTong(); }
        else if (nowjuexingtype == "su") { OnClickSu(); }
        else if (nowjuexingtype == "gong") { OnClickGong(); }
        else if (nowjuexingtype == "shou") { OnClickShou(); }
        //根据需要材料个数是否为空，隐藏对应的控件
        if (needcailiao1.text == "") { needcailiao1num.text = ""; }
        if (needcailiao2.text == "") { needcailiao2num.text = ""; }
        cailiaohechengG.SetActive(false);
        gaojiejuexing.SetActive(false);
        zhiyezhuanjing.SetActive(false);
    }

    public void OnClickHCGuikezhongji()
    {
        hechengtype = "gz";
        // Each recipe passes target name, source name, their owned counts, gold for one craft
        // (1200 for low-to-mid, 12000 for mid-to-high) and a starting quantity of 1.
        JuexingHecheng("龟壳*中级", "龟壳*低级", SGManager._instance.userziyuan.guikez, SGManager._instance.userziyuan.guiked, 1200, 1);
    }
    public void OnClickHCGuikegaoji()
    {
        hechengtype = "gg";
        JuexingHecheng("龟壳*高级", "龟壳*中级", SGManager._instance.userziyuan.guikeg, SGManager._instance.userziyuan.guikez, 12000, 1);
    }
    public void OnClickHCHuzhaozhongji()
    {
        hechengtype = "hz";
        JuexingHecheng("虎爪*中级", "虎爪*低级", SGManager._instance.userziyuan.huzhaoz, SGManager._instance.userziyuan.huzhaod, 1200, 1);
    }
    public void OnClickHCHuzhaogaoji()
    {
        hechengtype = "hg";
        JuexingHecheng("虎爪*高级", "虎爪*中级", SGManager._instance.userziyuan.huzhaog, SGManager._instance.userziyuan.huzhaoz, 12000, 1);
    }
    public void OnClickHCFengyuzhongji()
    {
        hechengtype = "fz";
        JuexingHecheng("凤羽*中级", "凤羽*低级", SGManager._instance.userziyuan.fengyuz, SGManager._instance.userziyuan.fengyud, 1200, 1);
    }
    public void OnClickHCFengyugaoji()
    {
        hechengtype = "fg";
        JuexingHecheng("凤羽*高级", "凤羽*中级", SGManager._instance.userziyuan.fengyug, SGManager._instance.userziyuan.fengyuz, 12000, 1);
    }
    public void OnClickHCLonglinzhongji()
    {
        hechengtype = "lz";
        JuexingHecheng("龙鳞*中级", "龙鳞*低级", SGManager._instance.userziyuan.longlinz, SGManager._instance.userziyuan.longlind, 1200, 1);
    }
    public void OnClickHCLonglingaoji()
    {
        hechengtype = "lg";
        JuexingHecheng("龙鳞*高级", "龙鳞*中级", SGManager._instance.userziyuan.longling, SGManager._instance.userziyuan.longlinz, 12000, 1);
    }
    #region 材料合成使用的函数
    /// <summary>
    /// Recovers the unit price as total/quantity, then multiplies by quantity+1. From 2400 at
    /// quantity 2 this gives 1200*3 = 3600. Both labels must hold plain integers.
    /// </summary>
    public void AddNum()
    {
        needmoney.text = int.Parse(needmoney.text) / int.Parse(cailiaohechengnum.text) * (int.Parse(cailiaohechengnum.text) + 1) + "";
        cailiaohechengnum.text = (int.Parse(cailiaohechengnum.text) + 1) + "";
    }
    /// <summary>
    /// The quantity never drops below 1, which keeps the divisor used for the unit price non-zero.
    /// </summary>
    public void DelNum()
    {
        if (int.Parse(cailiaohechengnum.text) > 1)
        {
            needmoney.text = int.Parse(needmoney.text) / int.Parse(cailiaohechengnum.text) * (int.Parse(cailiaohechengnum.text) - 1) + "";
            cailiaohechengnum.text = (int.Parse(cailiaohechengnum.text) - 1) + "";
        }
    }
    //传入高级材料，低级材料
    public void JuexingHecheng(string c2, string c1, int c2n, int c1n, int nm, int num)
    {
        cailiaohecheng2.text = c2;
        cailiaohecheng1.text = c1;
        ncailiaohecheng2.text = "" + c2n;
        ncailiaohecheng1.text = "" + c1n;
        needmoney.text = nm + "";
        cailiaohechengnum.text = num + "";
    }
    #endregion
    //显示武将详细使用的函数

    public void UpdateShowWujiangQingbao(Wujiang wj)
    {
        wjqbname.text = wj.name;
        power.text = wj.zhandouli + "";
        string[] ss = wj.zhenying.Split(',');
        zhenying.text = ss.Length == 1 ? ss[0] : ss.Length == 2 ? ss[0] + " " + ss[1] : ss.Length == 3 ? ss[0] + " " + ss[1] + " " + ss[2] : "";
        zhiye.text = wj.pro;
        wjqbur.text = wj.ur;
        SGManager.ChangeColor(wjqbur, wj.ur, true);
        lv.text = wj.level.ToString();
        truelv.text = wj.GetTureLv().ToString();
        lvmax.text = (wj.star * 5 + 10).ToString();
        exp.text = wj.exp + "/" + SGManager._instance.GetExpByLevel(wj.level, wj.name);
        // Stored grades (pj*) are used when pjstr is non-empty; otherwise each grade is computed
        // from the stat, level and star. The crit grade is computed in both cases.
        if (selectedWJ.pjstr != "")
        {
            SGManager.ChangeSlevelColor(strlevel, selectedWJ.pjstr);
            SGManager.ChangeSlevelColor(hplevel, selectedWJ.pjhp);
            SGManager.ChangeSlevelColor(deflevel, selectedWJ.pjdef);
            SGManager.ChangeSlevelColor(spdlevel, selectedWJ.pjspd);
        }
        else
        {
            SGManager.ChangeSlevelColor(strlevel, SGManager._instance.GetSLevel(selectedWJ, "str", wj.str, wj.level, wj.star));
            SGManager.ChangeSlevelColor(hplevel, SGManager._instance.GetSLevel(selectedWJ, "hp", wj.hp, wj.level, wj.star));
            SGManager.ChangeSlevelColor(deflevel, SGManager._instance.GetSLevel(selectedWJ, "def", wj.def, wj.level, wj.star));
            SGManager.ChangeSlevelColor(spdlevel, SGManager._instance.GetSLevel(selectedWJ, "spd", wj.spd, wj.level, wj.star));
        }
        SGManager.ChangeSlevelColor(crtlevel, SGManager._instance.GetSLevel(selectedWJ, "crt", wj.crt, wj.level, wj.star));
        // Gem bonuses are appended in NGUI green colour tags ([00FF00]...[-]) only when positive.
        // Crit, hit and resist show the combined total instead, and turn red at 100 or more.
        str.text = wj.str + "[00FF00]" + (wj.jhstr > 0 ? "+" + wj.jhstr : "") + "[-]";
        hp.text = wj.hp + "[00FF00]" + (wj.jhhp > 0 ? "+" + wj.jhhp : "") + "[-]";
        def.text = wj.def + "[00FF00]" + (wj.jhdef > 0 ? "+" + wj.jhdef : "") + "[-]";
        spd.text = wj.spd + "[00FF00]" + (wj.jhspd > 0 ? "+" + Mathf.RoundToInt(wj.jhspd) : "") + "[-]";
        crt.text = (wj.crt + wj.jhcrt) + "%";
        if (wj.crt + wj.jhcrt >= 100)
        {
            crt.text = "[FF0000]" + crt.text + "[-]";
        }
        crtd.text = wj.crtd + "%[00FF00]" + (wj.jhcrtd > 0 ? "+" + Mathf.RoundToInt(wj.jhcrtd) + "%" : "") + "[-]";
        hit.text = (wj.hit + wj.jhhit) + "%";
        if (wj.hit + wj.jhhit >= 100)
        {
            hit.text = "[FF0000]" + hit.text+ "[-]";
        }
        resist.text = (wj.resist + wj.jhresist) + "%";
        if (wj.resist + wj.jhresist >= 100)
        {
            resist.text = "[FF0000]" + resist.text + "[-]";
        }

        // Skill strings start with "name=level", so skill1, skill3 and a non-empty skill2 or
        // skillsp need at least two '='-separated fields.
        skill1name.text = wj.skill1.Split('=')[0];
        skill1level.text = wj.skill1.Split('=')[1];
        // skill2 is revealed from awakening stage 1 and skillsp from stage 2. Before that the name
        // reads "未解锁", which is non-empty, so the click handlers still accept it.
        if (wj.skill2 != "")
        {
            if (wj.isJuexing >= 1)
            {
                skill2name.text = wj.skill2.Split('=')[0];
                skill2level.text = wj.skill2.Split('=')[1];
            }
            else
            {
                skill2name.text = "未解锁";
                skill2level.text = "";
            }
        }
        else
        {
            skill2name.text = "";
            skill2level.text = "";
        }

        skill3name.text = wj.skill3.Split('=')[0];
        skill3level.text = wj.skill3.Split('=')[1];
        if (wj.skillsp != "")
        {
            if (wj.isJuexing >= 2)
            {
                skillspname.text = wj.skillsp.Split('=')[0];
                skillsplevel.text = wj.skillsp.Split('=')[1];
            }
            else
            {
                skillspname.text = "未解锁";
                skillsplevel.text = "";
            }
        }
        else
        {
            skillspname.text = "";
            skillsplevel.text = "";
        }
        SkillClick(1);

        //根据武将是否为无阵营来更新按钮
        if (selectedWJ.zhenying != "")
        {
            // Maps the special skill's level to its detail field: (level+1)/2+1, so level 7 reads
            // field 5 and level 1 reads field 2. The field is given to ZhandouSkill with a leading
            // "+".
            int spn = int.Parse(selectedWJ.skillsp.Split('=')[1]);//同武将等级
            spn = (spn + 1) / 2 + 1;
            ZhandouSkill zd = new ZhandouSkill("+" + selectedWJ.skillsp.Split('=')[spn], false);
            if (SGManager.HasTheBeidongXiaoguoType("主将技", zd))
            {
                // The leader-skill effect is split on '>': part 0 is the stat, part 1 the
                // percentage, and the first character of part 2 is shown as the range.
                string[] ss1 = SGManager.GetTheBeidongXiaoguoType("主将技", zd).Split('>');
                zhujiangjifanwei.gameObject.SetActive(true);
                zhujiangjifanwei.text = ss1[2][0] + "";
                zhujiangjixiaoguo.text = ss1[0] + "+" + ss1[1] + "%";
            }
            else
            {
                zhujiangjifanwei.gameObject.SetActive(false);
                zhujiangjixiaoguo.text = "无";
            }
        }
        else { zhujiangjifanwei.gameObject.SetActive(false); zhujiangjixiaoguo.text = "无"; }
        //更新技能点
        if (selectedWJ.zhenying != "")
        {
            int spn = int.Parse(selectedWJ.skillsp.Split('=')[1]);//同武将等级
            // Promotion needs 50 fragments until the special skill reaches level 7, after which
            // the requirement shows as 0. Faction-less generals show /0 as well.
            int need = spn == 7 ? 0 : 50;
            jinshengspnumqingbao.text = "碎片 " + SGManager._instance.GetSuipianById(selectedWJ.wujiangid + "").num + "/" + need;
        }
        else { jinshengspnumqingbao.text = "碎片 " + SGManager._instance.GetSuipianById(selectedWJ.wujiangid + "").num + "/0"; }
        skillpointnum.text = "技能点:" + SGManager._instance.GetSkillpointById(selectedWJ.wujiangid + "");
    }

    //更新将魂界面
    public void UpdateShowWujiangJianghun(Wujiang wj, bool isback = false)
    {
        jhintername.text = wj.name;
        jhstr.text = wj.jhstr > 0 ? "+" + wj.jhstr : "0";
        jhdef.text = wj.jhdef > 0 ? "+" + wj.jhdef : "0";
        jhhp.text = wj.jhhp > 0 ? "+" + wj.jhhp : "0";
        jhspd.text = wj.jhspd > 0 ? "+" + Mathf.RoundToInt(wj.jhspd) : "0";
        jhcrt.text = wj.jhcrt > 0 ? "+" + Mathf.RoundToInt(wj.jhcrt) + "%" : "0%";
        jhcrtd.text = wj.jhcrtd > 0 ? "+" + Mathf.RoundToInt(wj.jhcrtd) + "%" : "0%";
        jhhit.text = wj.jhhit > 0 ? "+" + Mathf.RoundToInt(wj.jhhit) + "%" : "0%";
        jhresist.text = wj.jhresist > 0 ? "+" + Mathf.RoundToInt(wj.jhresist) + "%" : "0%";
        jh4jiantao.text = wj.jianghun;
        for (int i = 0; i < 6; i++)
        {
            if (wj.jianghunlist[i] != null)
            {
                jheplist[i].gameObject.SetActive(true);
                jheplist[i].UpdateShow(wj.jianghunlist[i], true);
            }
            else
            {
                jheplist[i].gameObject.SetActive(false);
            }
        }
        // isback is true when returning from enhance or recycle without needing a re-sort, so the
        // gem list is kept as it was.
        if (!isback)
        {
            SGManager._instance.JianghunListSort(SGManager._instance.jianghuns);
            UpdateJianghuns(SGManager._instance.jianghuns);
        }
    }

    /// <summary>
    /// Immediate, unbatched rebuild of the enhance grid using the same skip rule as enhance mode:
    /// worn gems and the gem being enhanced are omitted.
    /// </summary>
    public void UpdateQHJianghuns(List<Jianghun> list)
    {
        for (int i = jhqhGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(jhqhGrid.transform.GetChild(i).gameObject);
        }
        foreach (Jianghun jh in list)
        {
            jh.isSelect = false;
            if ((jh.equipid != "" || jh == selectedJH))
            {
                continue;
            }
            GameObject go = NGUITools.AddChild(jhqhGrid, jhqhPref);
            go.GetComponent<JianghunEquipPref>().UpdateShow(jh);
        }
        jhqhGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Routes the load to the equip grid or the shared enhance/recycle grid by jianghunType. Any
    /// other mode value loads nothing.
    /// </summary>
    public void UpdateJianghuns(List<Jianghun> list)
    {
        if (jianghunType == "equip")
        {
            SGManager._instance.JiazaiJianghunStart(jianghungrid, list, jianghunType);
        }
        else if (jianghunType == "qianghua")
        {
            SGManager._instance.JiazaiJianghunStart(jhqhGrid, list, jianghunType);
        }
        else if (jianghunType == "huishou")
        {
            SGManager._instance.JiazaiJianghunStart(jhqhGrid, list, jianghunType);
        }
    }
    //初始化加载
    public void Luxijiazai(GameObject gri, GameObject pre, List<Jianghun> list)
    {
        jiazaiIndex = 0;
        isjiazai = false;
        jiazaiTimer = 0;
        for (int i = gri.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(gri.transform.GetChild(i).gameObject);
        }
        isjiazai = true;
        jzGrid = gri;
        jzpref = pre;
        jzlist = list;
        // Same range and skip rules as Luxijiazai2, repeated here so the first page appears
        // without waiting half a second.
        for (int i = jiazaiIndex * perjiazaiNum; i < (list.Count < (jiazaiIndex + 1) * perjiazaiNum ? list.Count : (jiazaiIndex + 1) * perjiazaiNum); i++)
        {
            list[i].isSelect = false;
            if ((jianghunType == "equip" && list[i].equipid != "") || ((jianghunType == "qianghua" || jianghunType == "huishou") && (list[i].equipid != "" || list[i] == selectedJH)))
            {
                continue;
            }
            GameObject go = NGUITools.AddChild(gri, pre);
            go.transform.position += Vector3.left;
            go.GetComponent<JianghunEquipPref>().UpdateShow(list[i]);
        }
        gri.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Rebuilds the skill description table for skill 1, 2, 3 or 4 (special). Each field after the
    /// level is '+'-separated, with part 2 the description, part 3 the cooldown and part 4 the
    /// per-level summary.
    /// </summary>
    public void SkillClick(int num)
    {
        //页面未载入完成时屏蔽事件
        if (!SGManager._instance.mywujiangs.activeInHierarchy)
        {
            return;
        }
        string skillinfo = "";
        if (num == 1)
        {
            skillinfo = selectedWJ.skill1;
        }
        else if (num == 2)
        {
            skillinfo = selectedWJ.skill2;
        }
        else if (num == 3)
        {
            skillinfo = selectedWJ.skill3;
        }
        else if (num == 4)
        {
            skillinfo = selectedWJ.skillsp;
        }
        Debug.Log(skillinfo);
        Wujiang wj = selectedWJ;
        //清空表格中原来的物体
        for (int i = skilldesctable.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(skilldesctable.transform.GetChild(i).gameObject);
        }

        string[] s = skillinfo.Split('=');
        skilldesclevel.text = "Lv." + s[1];
        int nowlv = int.Parse(skillinfo.Split('=')[1]);
        List<string> ss = new List<string>();
        // The special skill's level is halved and rounded up: level 5 becomes 3. Its detail then
        // comes from field nowlv+1, here field 4.
        if (num >= 4)
        {
            nowlv = (nowlv + 1) / 2;
        }
        Debug.Log(skillinfo);
        string skilldesc = skillinfo.Split('=')[nowlv + 1].Split('+')[2];
        ss.Add(skilldesc);
        // A cooldown of "0" adds no cooldown line. The empty string added after it becomes a
        // spacer row in the table.
        if (skillinfo.Split('=')[nowlv + 1].Split('+')[3] != "0")
        {
            string skilldesc1 = "[00FF00]（冷却" + skillinfo.Split('=')[nowlv + 1].Split('+')[3] + "回合）[-]    ";
            ss.Add(skilldesc1);
        }
        ss.Add("");

        if (num < 4)
        {
            // Lists fields 3 onward. Normal skills label field i as level i-1. Special skills
            // label it 2i-3, so fields 3 and 4 read as levels 3 and 5. The entry where i-1 equals
            // nowlv is highlighted in green.
            for (int i = 3; i < s.Length; i++)
            {
                string str = (i - 1) + "级 " + skillinfo.Split('=')[i].Split('+')[4];
                if (i - 1 == nowlv)
                {
                    str = "[00FF00]" + str + "[-]";
                }
                ss.Add(str);
            }
        }
        else
        {
            for (int i = 3; i < s.Length; i++)
            {
                string str = (i + (i - 3)) + "级 " + skillinfo.Split('=')[i].Split('+')[4];
                if (i - 1 == nowlv)
                {
                    str = "[00FF00]" + str + "[-]";
                }
                ss.Add(str);
            }

        }
        foreach (string str in ss)
        {
            GameObject go = NGUITools.AddChild(skilldesctable, skilldescpref);
            go.GetComponent<skilldescTablepref>().UpdateShow(str);
        }
        skilldesctable.GetComponent<UITable>().repositionNow = true;
    }
    public void Skill1Click()
    {
        SkillClick(1);
    }
    public void Skill2Click()
    {
        // An empty name means the general has no second skill, so the click is ignored.
        if (skill2name.text == "") { return; }
        SkillClick(2);
    }
    public void Skill3Click()
    {
        SkillClick(3);
    }
    public void SkillspClick()
    {
        if (skillspname.text == "") { return; }
        SkillClick(4);
    }

    //将魂整理界面
    public void DestroyJianghunZhengli()
    {
        for (int i = jianghunzhengligrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(jianghunzhengligrid.transform.GetChild(i).gameObject);
        }
    }
    public void DestroyJianghunZhengli2()
    {
        for (int i = jhzlGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(jhzlGrid.transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// In equip mode the gem-type filter fills the right-hand menu; in enhance and recycle modes
    /// the same entries go to the left menu through JianghunZhonglei2. JianghunWeizhi and
    /// JianghunPaixu split the same way.
    /// </summary>
    public void JianghunZhonglei()
    {
        if (jianghunType == "equip")
        {
            DestroyJianghunZhengli();
            string[] strs = SGManager._instance.jianghuntypeinfo.Split(',');
            foreach (string str in strs)
            {
                GameObject go = NGUITools.AddChild(jianghunzhengligrid, jianghunzhenglipref);
                go.transform.GetChild(0).GetComponent<UILabel>().text = str;
            }
            jianghunzhengligrid.GetComponent<UIGrid>().repositionNow = true;
        }
        else if (jianghunType == "qianghua")
        {
            JianghunZhonglei2();
        }
        else if (jianghunType == "huishou")
        {
            JianghunZhonglei2();
        }
    }
    public void JianghunWeizhi()
    {
        if (jianghunType == "equip")
        {
            DestroyJianghunZhengli();
            string strs = "一,二,三,四,五,六";
            string[] ss = strs.Split(',');
            foreach (string s in ss)
            {
                GameObject go = NGUITools.AddChild(jianghunzhengligrid, jianghunzhenglipref);
                go.transform.GetChild(0).GetComponent<UILabel>().text = s;
            }
            jianghunzhengligrid.GetComponent<UIGrid>().repositionNow = true;
        }
        else if (jianghunType == "qianghua")
        {
            JianghunWeizhi2();
        }
        else if (jianghunType == "huishou")
        {
            JianghunWeizhi2();
        }
    }
    public void JianghunPaixu()
    {
        if (jianghunType == "equip")
        {
            DestroyJianghunZhengli();
            // The equip-mode sort list ends with "重铸", which the enhance and recycle version below
            // does not include.
            string strs = "攻击,攻击加成,防御,防御加成,兵力,兵力加成,暴击,暴击伤害,谋略命中,谋略抵抗,速度,重铸";
            string[] ss = strs.Split(',');
            foreach (string s in ss)
            {
                GameObject go = NGUITools.AddChild(jianghunzhengligrid, jianghunzhenglipref);
                go.transform.GetChild(0).GetComponent<UILabel>().text = s;
            }
            jianghunzhengligrid.GetComponent<UIGrid>().repositionNow = true;
        }
        else if (jianghunType == "qianghua")
        {
            JianghunPaixu2();
        }
        else if (jianghunType == "huishou")
        {
            JianghunPaixu2();
        }
    }
    public void JianghunZhonglei2()
    {
        DestroyJianghunZhengli2();
        string[] strs = SGManager._instance.jianghuntypeinfo.Split(',');
        foreach (string str in strs)
        {
            GameObject go = NGUITools.AddChild(jhzlGrid, jhzlPref);
            go.transform.GetChild(0).GetComponent<UILabel>().text = str;
        }
        jhzlGrid.GetComponent<UIGrid>().repositionNow = true;
    }
    public void JianghunWeizhi2()
    {
        DestroyJianghunZhengli2();
        string strs = "一,二,三,四,五,六";
        string[] ss = strs.Split(',');
        foreach (string s in ss)
        {
            GameObject go = NGUITools.AddChild(jhzlGrid, jhzlPref);
            go.transform.GetChild(0).GetComponent<UILabel>().text = s;
        }
        jhzlGrid.GetComponent<UIGrid>().repositionNow = true;
    }
    public void JianghunPaixu2()
    {

        DestroyJianghunZhengli2();
        string strs = "攻击,攻击加成,防御,防御加成,兵力,兵力加成,暴击,暴击伤害,谋略命中,谋略抵抗,速度";
        string[] ss = strs.Split(',');
        foreach (string s in ss)
        {
            GameObject go = NGUITools.AddChild(jhzlGrid, jhzlPref);
            go.transform.GetChild(0).GetComponent<UILabel>().text = s;
        }
        jhzlGrid.GetComponent<UIGrid>().repositionNow = true;
    }
    public void JianghunHuishou()
    {

    }
    //强化界面
    public void QianghuaAllCancel()
    {
        UpdateShowQianghuaJianghun(selectedJH, true);
    }
    /// <summary>
    /// Removes a fodder gem's exp from the running total and recomputes the projected level. The
    /// gold total drops by that gem's star*500+500, so a 3-star fodder removes 2000.
    /// </summary>
    public void QianghuaCancel(Jianghun jh)
    {
        jhqhexpn.text = (int.Parse(jhqhexpn.text) - jh.GetQianghuExp()) + "";
        jhqhlv2.text = selectedJH.WillLvupNum(int.Parse(jhqhexpn.text)).ToString();
        int willlv = int.Parse(jhqhlv2.text);
        int lv = int.Parse(jhqhlv1.text);

        // The sub-property hint appears when the projected gain crosses a multiple of 3. From
        // level 2 to 3 it shows, from 4 to 6 it shows, from 3 to 5 it does not, and any gain of 3
        // or more always crosses one.
        if (willlv - lv >= 3)
        {
            tianjiafushuxing.text = "强化副属性";
        }
        else if ((willlv - lv) == 2 && lv % 3 != 0)
        {
            tianjiafushuxing.text = "强化副属性";
        }
        else if ((willlv - lv) == 1 && willlv % 3 == 0)
        {
            tianjiafushuxing.text = "强化副属性";
        }
        else
        {
            tianjiafushuxing.text = "";
        }
        jhqhnm.text = (int.Parse(jhqhnm.text) - (jh.star * 500 + 500)) + "";
    }
    /// <summary>
    /// Mirror of QianghuaCancel that adds the fodder's exp and gold instead of subtracting them.
    /// </summary>
    public void QianghuaClick(Jianghun jh)
    {
        jhqhexpn.text = (int.Parse(jhqhexpn.text) + jh.GetQianghuExp()) + "";
        jhqhlv2.text = selectedJH.WillLvupNum(int.Parse(jhqhexpn.text)).ToString();
        int willlv = int.Parse(jhqhlv2.text);
        int lv = int.Parse(jhqhlv1.text);

        if (willlv - lv >= 3)
        {
            tianjiafushuxing.text = "强化副属性";
        }
        else if ((willlv - lv) == 2 && lv % 3 != 0)
        {
            tianjiafushuxing.text = "强化副属性";
        }
        else if ((willlv - lv) == 1 && willlv % 3 == 0)
        {
            tianjiafushuxing.text = "强化副属性";
        }
        else
        {
            tianjiafushuxing.text = "";
        }
        jhqhnm.text = (int.Parse(jhqhnm.text) + (jh.star * 500 + 500)) + "";
    }
    //回收界面
    public void HuishouAllCancel()
    {
        hsnum.text = "0";
        getmoney.text = "0";
        canhunnum.text = "0";
        jinhunnum.text = "0";
        yuanhunnum.text = "0";
        jiehunnum.text = "0";
    }
    /// <summary>
    /// Adds one scrapped gem's money and material yields to the running labels. HuishouCancel
    /// subtracts the same amounts, so the totals depend on pick and unpick calls pairing up.
    /// </summary>
    public void HuishouClick(Jianghun jh)
    {
        hsnum.text = (int.Parse(hsnum.text) + 1) + "";
        getmoney.text = (int.Parse(getmoney.text) + jh.GetHSMoney()) + "";
        canhunnum.text = (int.Parse(canhunnum.text) + jh.GetHSCanhun()) + "";
        jinhunnum.text = (int.Parse(jinhunnum.text) + jh.GetHSJinhun()) + "";
        yuanhunnum.text = (int.Parse(yuanhunnum.text) + jh.GetHSYuanhun()) + "";
        jiehunnum.text = (int.Parse(jiehunnum.text) + jh.GetHSJiehun()) + "";
    }
    public void HuishouCancel(Jianghun jh)
    {
        hsnum.text = (int.Parse(hsnum.text) - 1) + "";
        getmoney.text = (int.Parse(getmoney.text) - jh.GetHSMoney()) + "";
        canhunnum.text = (int.Parse(canhunnum.text) - jh.GetHSCanhun()) + "";
        jinhunnum.text = (int.Parse(jinhunnum.text) - jh.GetHSJinhun()) + "";
        yuanhunnum.text = (int.Parse(yuanhunnum.text) - jh.GetHSYuanhun()) + "";
        jiehunnum.text = (int.Parse(jiehunnum.text) - jh.GetHSJiehun()) + "";
    }
    //实际发送的Action2000
    public void EquipJianghun()
    {
        SGGameManager._instance.SetAction2000("equipjianghun", selectedJH.id + "," + selectedWJ.id);
    }
    public void XiexiaJianghun()
    {
        SGGameManager._instance.SetAction2000("xiexiajianghun", selectedJH.id + "," + selectedWJ.id);
    }
    public void QianghuaJianghun()
    {
        string sss = selectedJH.id;
        // The gems picked as fodder follow the gem's id, as HuishouJianghun sends its picks.
        foreach (Jianghun j in SGManager._instance.jianghuns)
        {
            if (j.isSelect) { sss = sss + "," + j.id; }
        }

        // These checks run after the id list is built and before anything is sent. Level 15 is
        // treated as max, and gold is compared with the running total in the cost label.
        if (selectedJH.level >= 15)
        {
            AllSTipManager._intance.Add("将魂已满级");
            return;
        }
        if (SGManager._instance.userziyuan.gold < int.Parse(jhqhnm.text))
        {
            AllSTipManager._intance.Add("金币不足");
            return;
        }
        SGGameManager._instance.SetAction2000("qianghuajianghun", sss);
    }
    /// <summary>
    /// Sends the selected gem ids joined by ','. With nothing selected the payload is "".
    /// </summary>
    public void HuishouJianghun()
    {
        string sss = "";
        foreach (Jianghun j in SGManager._instance.jianghuns)
        {
            if (j.isSelect)
            {
                if (sss == "") { sss = j.id; }
                else { sss = sss + "," + j.id; }
            }
        }
        SGGameManager._instance.SetAction2000("huishoujianghun", sss);
    }
    public void PeiyangClick()
    {
        if (peiyangType == "shengji")
        {
            ShengjiClick();
        }
        else
        {
            int num = 0;
            for (int i = 0; i < SGManager._instance.wujiangs.Count; i++)
            {
                if (SGManager._instance.wujiangs[i].isSelect)
                {
                    num++;
                }
            }
            // Star-up needs exactly as many selected generals as the current star count, so a
            // 3-star general needs 3. More or fewer shows a tip.
            if (num == selectedWJ.star)
            {
                ShengxingClick();
            }
            else
            {
                AllSTipManager._intance.Add("需要" + selectedWJ.star + "个武将");
            }
        }

    }
    /// <summary>
    /// Payload is the target id followed by every selected fodder id, joined by ','. The server
    /// learns the target from its position first.
    /// </summary>
    public void ShengjiClick()
    {
        string s = selectedWJ.id;
        foreach (Wujiang w in SGManager._instance.wujiangs)
        {
            if (w.isSelect)
            {
                s = s + "," + w.id;
            }
        }
        SGGameManager._instance.SetAction2000("peiyangshengji", s);
    }
    public void ShengxingClick()
    {
        string s = selectedWJ.id;
        foreach (Wujiang w in SGManager._instance.wujiangs)
        {
            if (w.isSelect)
            {
                s = s + "," + w.id;
            }
        }
        SGGameManager._instance.SetAction2000("peiyangshengxing", s);
    }
    public void JuexingcailiaoHC()
    {
        // Payload "craftedMaterial,quantity", both read from the synthesis labels.
        SGGameManager._instance.SetAction2000("juexingcailiaohecheng", cailiaohecheng2.text + "," + cailiaohechengnum.text);
    }
    public void JuexingClick()
    {
        SGGameManager._instance.SetAction2000("juexing", selectedWJ.id);
    }
    public void Suipian()
    {
        if (huishoujiyi.activeInHierarchy)
        {
            return;
        }
        wujiangsele.SetActive(false);
        suipiansele.SetActive(true);
        wjscrow.SetActive(false);
        suipianscrow.SetActive(true);
        urType.SetActive(false);
        proType.SetActive(false);
        SGManager._instance.UpdateShowMysuipians();
    }
    public void Wujiang()
    {
        if (huishoujiyi.activeInHierarchy)
        {
            return;
        }
        proType.SetActive(true);
        urType.SetActive(true);
        UpdateMywujiang();
    }
    /// <summary>
    /// Recruiting from fragments is blocked only when an owned copy has a faction. If no copy is
    /// owned, or the owned one has no faction, the request is sent.
    /// </summary>
    public void SuipianZhaomu()
    {
        if (SGManager._instance.HasThisWujiang(seletedSP.wujiangid + ""))
        {
            if (SGManager._instance.GetWujiangByWjId(seletedSP.wujiangid + "").zhenying == "")
            {
                SGGameManager._instance.SetAction2000("suipianzhaomu", seletedSP.wujiangid + "");
            }
            else
            {
                AllSTipManager._intance.Add("无法招募同名将领");
            }
        }
        else
        {
            SGGameManager._instance.SetAction2000("suipianzhaomu", seletedSP.wujiangid + "");
        }
    }
    public void Jinsheng()
    {
        if (huishoujiyi.activeInHierarchy)
        {
            return;
        }
        // The button label picks the action: "晋升" promotes, and any other text opens the recycle
        // dialog.
        if (jinshengorjiyilabel.text == "晋升")
        {
            //检测武将注册、碎片是否足够
            if (selectedWJ.zhenying != "")
            {
                // Expects jinshengspnum text of the form "word have/need". A need of "0" means
                // already top, and otherwise promotion is sent only when have >= need.
                string[] ss = jinshengspnum.text.Split(' ');
                string[] ss1 = ss[1].Split('/');
                if (ss1[1] == "0")
                {
                    AllSTipManager._intance.Add("已经晋升到顶级");
                }
                else if (int.Parse(ss1[0]) >= int.Parse(ss1[1]))
                {
                    SGGameManager._instance.SetAction2000("wujiangjinsheng", selectedWJ.id + "");
                }
                else
                {
                    AllSTipManager._intance.Add("碎片不足");
                }
            }
            else
            {
                AllSTipManager._intance.Add("此武将无法晋升");
            }
        }
        else
        {
            huishoujiyi.SetActive(true);
        }
    }
    public void CloseJiyInter()
    {
        huishoujiyi.SetActive(false);
    }
    /// <summary>
    /// Recycling surplus fragments is requested only if some owned general with a faction has its
    /// special skill at level "7" and at least one fragment; the first match is enough.
    /// </summary>
    public void Huishoujiyi()
    {
		bool isok = false;
        foreach (Wujiang wj in SGManager._instance.wujiangs)
        {
            if (wj.zhenying != "" && wj.skillsp != "" && wj.skillsp.Split('=')[1] == "7")
            {
                Suipian sp = SGManager._instance.GetSuipianById(wj.wujiangid + "");
                if (sp.num > 0)
                {
                    isok = true;
                    break;
                }
            }
        }
		if(isok)
		{
			SGGameManager._instance.SetAction2000("huishoujiyi", "");
		}
		else
		{
			AllSTipManager._intance.Add("没有多余的碎片");
		}
    }
    /// <summary>
    /// Per-step base material count for awakening levels. lv 0 gives 5, 1 gives 7, 2 gives 9, 3
    /// gives 5, 4 gives 7, then 5 to 9 give 1, 3, 5, 1, 5, and 10 or more gives 0.
    /// </summary>
    public int GetNeedByLv(int lv)
    {
        int need = 0;
        if (lv < 5)
        {
            need = lv % 3 * 2 + 5;
        }
        else if (lv == 5)
        {
            need = 1;
        }
        else if (lv == 6)
        {
            need = 3;
        }
        else if (lv == 7)
        {
            need = 5;
        }
        else if (lv == 8)
        {
            need = 1;
        }
        else if (lv == 9)
        {
            need = 5;
        }
        return need;
    }
    /// <summary>
    /// Shows the 统 attribute at level ss[1]. The effect is lv% up to 5, then (lv-5)*2+5, so level 8
    /// shows 11%.
    /// </summary>
    public void OnClickTong()
    {
        Userziyuan u = SGManager._instance.userziyuan;
        nowjuexingtype = "tong";
        string[] ss = selectedWJ.juexinginfo.Split('=');
        dangqianshuxing.text = "统";
        dangqianlv.text = "Lv." + int.Parse(ss[1]);
        int lv = int.Parse(ss[1]);
        dangqianxiaoguo.text = "将领士兵数提升" + (lv <= 5 ? lv : (lv - 5) * 2 + 5) + "%";
        // Material bands by level: 0 to 2 use low and mid, 3 and 4 use mid and high, 5 to 7 use
        // high and the heart, 8 and 9 use heart and soul, and 10 needs none. The first material
        // needs double GetNeedByLv, so level 4 needs 14 mid and 7 high.
        needcailiao1.text = lv < 3 ? "龙鳞＊低级" : lv < 5 ? "龙鳞＊中级" : lv < 8 ? "龙鳞＊高级" : lv < 10 ? "青龙之心" : "";
        needcailiao2.text = lv < 3 ? "龙鳞＊中级" : lv < 5 ? "龙鳞＊高级" : lv < 8 ? "青龙之心" : lv < 10 ? "青龙之魂" : "";
        needcailiao1num.text = (needcailiao1.text == "龙鳞＊低级" ? u.longlind : needcailiao1.text == "龙鳞＊中级" ? u.longlinz : needcailiao1.text == "龙鳞＊高级" ? u.longling : u.qinglongxin) + "/" + GetNeedByLv(lv) * 2;
        needcailiao2num.text = (needcailiao2.text == "龙鳞＊中级" ? u.longlinz : needcailiao2.text == "龙鳞＊高级" ? u.longling : needcailiao2.text == "青龙之心" ? u.qinglongxin : SGManager._instance.GetDaojuNumByName("青龙之魂")) + "/" + GetNeedByLv(lv);
        // Gold is lv*3000+1000 below 4, (lv-3)*30000+10000 below 7, (lv-6)*90000+100000 below 10,
        // and 0 after that: 7000 at lv 2, 70000 at lv 5, 280000 at lv 8.
        needjuexinggold.text = SGManager._instance.userziyuan.gold + "/" + (lv < 4 ? lv * 3000 + 1000 : lv < 7 ? (lv - 3) * 30000 + 10000 : lv < 10 ? (lv - 6) * 90000 + 100000 : 0);
        //需要将领数量,显示需要将领的名称,加上条件限制,显示/隐藏
        needjiangling.text = ss[0] == "" ? "无" : ss[0];

        //根据需要材料个数是否为空，隐藏对应的控件
        if (needcailiao1.text == "") { needcailiao1num.text = ""; }
        if (needcailiao2.text == "") { needcailiao2num.text = ""; }
    }
    /// <summary>
    /// Same bands, costs and blanking as OnClickTong, on the 速 fields (ss[2], ss[3]) and the
    /// tiger-claw family. The effect line shows the level number itself with no percent sign.
    /// </summary>
    public void OnClickSu()
    {
        Userziyuan u = SGManager._instance.userziyuan;
        nowjuexingtype = "su";
        string[] ss = selectedWJ.juexinginfo.Split('=');
        dangqianshuxing.text = "速";
        dangqianlv.text = "Lv." + int.Parse(ss[3]);
        int lv = int.Parse(ss[3]);
        dangqianxiaoguo.text = "将领速度提升" + (lv);
        needcailiao1.text = lv < 3 ? "虎爪＊低级" : lv < 5 ? "虎爪＊中级" : lv < 8 ? "虎爪＊高级" : lv < 10 ? "白虎之心" : "";
        needcailiao2.text = lv < 3 ? "虎爪＊中级" : lv < 5 ? "虎爪＊高级" : lv < 8 ? "白虎之心" : lv < 10 ? "白虎之魂" : "";
        needcailiao1num.text = (needcailiao1.text == "虎爪＊低级" ? u.huzhaod : needcailiao1.text == "虎爪＊中级" ? u.huzhaoz : needcailiao1.text == "虎爪＊高级" ? u.huzhaog : u.baihuxin) + "/" + GetNeedByLv(lv) * 2;
        needcailiao2num.text = (needcailiao2.text == "虎爪＊中级" ? u.huzhaoz : needcailiao2.text == "虎爪＊高级" ? u.huzhaog : needcailiao2.text == "白虎之心" ? u.baihuxin : SGManager._instance.GetDaojuNumByName("白虎之魂")) + "/" + GetNeedByLv(lv);
        needjuexinggold.text = SGManager._instance.userziyuan.gold + "/" + (lv < 4 ? lv * 3000 + 1000 : lv < 7 ? (lv - 3) * 30000 + 10000 : lv < 10 ? (lv - 6) * 90000 + 100000 : 0);
        //需要将领数量,显示需要将领的名称,加上条件限制,显示/隐藏
        needjiangling.text = ss[2] == "" ? "无" : ss[2];

        //根据需要材料个数是否为空，隐藏对应的控件
        if (needcailiao1.text == "") { needcailiao1num.text = ""; }
        if (needcailiao2.text == "") { needcailiao2num.text = ""; }
    }
    /// <summary>
    /// Same scheme as OnClickTong on the 攻 fields (ss[4], ss[5]) and the phoenix-feather family,
    /// including the percent curve.
    /// </summary>
    public void OnClickGong()
    {
        Userziyuan u = SGManager._instance.userziyuan;
        nowjuexingtype = "gong";
        string[] ss = selectedWJ.juexinginfo.Split('=');
        dangqianshuxing.text = "攻";
        dangqianlv.text = "Lv." + int.Parse(ss[5]);
        int lv = int.Parse(ss[5]);
        dangqianxiaoguo.text = "将领攻击提升" + (lv <= 5 ? lv : (lv - 5) * 2 + 5) + "%";
        needcailiao1.text = lv < 3 ? "凤羽＊低级" : lv < 5 ? "凤羽＊中级" : lv < 8 ? "凤羽＊高级" : lv < 10 ? "朱雀之心" : "";
        needcailiao2.text = lv < 3 ? "凤羽＊中级" : lv < 5 ? "凤羽＊高级" : lv < 8 ? "朱雀之心" : lv < 10 ? "朱雀之魂" : "";
        needcailiao1num.text = (needcailiao1.text == "凤羽＊低级" ? u.fengyud : needcailiao1.text == "凤羽＊中级" ? u.fengyuz : needcailiao1.text == "凤羽＊高级" ? u.fengyug : u.zhuquexin) + "/" + GetNeedByLv(lv) * 2;
        needcailiao2num.text = (needcailiao2.text == "凤羽＊中级" ? u.fengyuz : needcailiao2.text == "凤羽＊高级" ? u.fengyug : needcailiao2.text == "朱雀之心" ? u.zhuquexin : SGManager._instance.GetDaojuNumByName("朱雀之魂")) + "/" + GetNeedByLv(lv);
        needjuexinggold.text = SGManager._instance.userziyuan.gold + "/" + (lv < 4 ? lv * 3000 + 1000 : lv < 7 ? (lv - 3) * 30000 + 10000 : lv < 10 ? (lv - 6) * 90000 + 100000 : 0);
        //需要将领数量,显示需要将领的名称,加上条件限制,显示/隐藏
        needjiangling.text = ss[4] == "" ? "无" : ss[4];

        //根据需要材料个数是否为空，隐藏对应的控件
        if (needcailiao1.text == "") { needcailiao1num.text = ""; }
        if (needcailiao2.text == "") { needcailiao2num.text = ""; }
    }
    /// <summary>
    /// Same scheme as OnClickTong on the 守 fields (ss[6], ss[7]) and the turtle-shell family,
    /// including the percent curve.
    /// </summary>
    public void OnClickShou()
    {
        Userziyuan u = SGManager._instance.userziyuan;
        nowjuexingtype = "shou";
        string[] ss = selectedWJ.juexinginfo.Split('=');
        dangqianshuxing.text = "守";
        dangqianlv.text = "Lv." + int.Parse(ss[7]);
        int lv = int.Parse(ss[7]);
        dangqianxiaoguo.text = "将领防御提升" + (lv <= 5 ? lv : (lv - 5) * 2 + 5) + "%";
        needcailiao1.text = lv < 3 ? "龟壳＊低级" : lv < 5 ? "龟壳＊中级" : lv < 8 ? "龟壳＊高级" : lv < 10 ? "玄武之心" : "";
        needcailiao2.text = lv < 3 ? "龟壳＊中级" : lv < 5 ? "龟壳＊高级" : lv < 8 ? "玄武之心" : lv < 10 ? "玄武之魂" : "";
        needcailiao1num.text = (needcailiao1.text == "龟壳＊低级" ? u.guiked : needcailiao1.text == "龟壳＊中级" ? u.guikez : needcailiao1.text == "龟壳＊高级" ? u.guikeg : u.xuanwuxin) + "/" + GetNeedByLv(lv) * 2;
        needcailiao2num.text = (needcailiao2.text == "龟壳＊中级" ? u.guikez : needcailiao2.text == "龟壳＊高级" ? u.guikeg : needcailiao2.text == "玄武之心" ? u.xuanwuxin : SGManager._instance.GetDaojuNumByName("玄武之魂")) + "/" + GetNeedByLv(lv);
        needjuexinggold.text = SGManager._instance.userziyuan.gold + "/" + (lv < 4 ? lv * 3000 + 1000 : lv < 7 ? (lv - 3) * 30000 + 10000 : lv < 10 ? (lv - 6) * 90000 + 100000 : 0);
        //需要将领数量,显示需要将领的名称,加上条件限制,显示/隐藏
        needjiangling.text = ss[6] == "" ? "无" : ss[6];

        //根据需要材料个数是否为空，隐藏对应的控件
        if (needcailiao1.text == "") { needcailiao1num.text = ""; }
        if (needcailiao2.text == "") { needcailiao2num.text = ""; }
    }
    public void OnClickJuexingShengji()
    {
        // Sends "wujiangId,attribute", where the attribute is the last one viewed (tong, su, gong
        // or shou).
        SGGameManager._instance.SetAction2000("juexingshengji", selectedWJ.id + "," + nowjuexingtype);
    }
    public void AllXiezaijianghun()
    {
        if (FriendsManager._instance.IsFriendInterActive()) { return; }
        if (SGManager._instance.jianghunyeinter.activeInHierarchy) { return; }
        // Unequip-all is sent only when IsEquipedJianghun reports at least one gem; otherwise a
        // tip is shown.
        if (selectedWJ.IsEquipedJianghun())
        {
            SGGameManager._instance.SetAction2000("xiexiaalljianghun", selectedWJ.id);
        }
        else
        {
            AllSTipManager._intance.Add("并没有装备将魂");
        }
    }
    public void SaveJianghunye()
    {
        if (FriendsManager._instance.IsFriendInterActive()) { return; }
        if (SGManager._instance.jianghunyeinter.activeInHierarchy) { return; }
        SGGameManager._instance.SetAction2000("savejianghunye", selectedWJ.id);
    }
    //方案管理
    public void InitJianghunye(string info)
    {
        Debug.Log(info);
        SGManager._instance.UpdateJianghunYe(info);
        SGManager._instance.jianghunyeinter.SetActive(true);
        JianghunyeManager._instance.Init("");

    }
    public void UserJianghunye()
    {
        if (FriendsManager._instance.IsFriendInterActive()) { return; }
        if (SGManager._instance.jianghunyeinter.activeInHierarchy) { return; }
        // Loading a saved set is requested only when at least one set exists locally.
        if (SGManager._instance.jianghunyes.Count > 0)
        {
            SGGameManager._instance.SetAction2000("getjianghunfangan", "");
        }
        else
        {
            AllSTipManager._intance.Add("当前无方案，请先保存一个方案");
        }
    }

    public void HuishouAllJianghun()
    {
        string sss = "";
        SGGameManager._instance.SetAction2000("huishoualljianghun", sss);
    }
    public void Huishou3Jianghun()
    {
        // Bulk recycle by tier, here and in the two methods below, is gated on account level 60.
        // HuishouAllJianghun and HuishouqizhiJianghun have no such gate.
        if (SGManager._instance.userziyuan.lv < 60)
        {
            AllSTipManager._intance.Add("此功能60级开放");
            return;
        }
        string sss = "";
        SGGameManager._instance.SetAction2000("huishou3jianghun", sss);
    }
    public void Huishou4Jianghun()
    {
        if (SGManager._instance.userziyuan.lv < 60)
        {
            AllSTipManager._intance.Add("此功能60级开放");
            return;
        }
        string sss = "";
        SGGameManager._instance.SetAction2000("huishou4jianghun", sss);
    }
    public void Huishou5Jianghun()
    {
        if (SGManager._instance.userziyuan.lv < 60)
        {
            AllSTipManager._intance.Add("此功能60级开放");
            return;
        }
        string sss = "";
        SGGameManager._instance.SetAction2000("huishou5jianghun", sss);
    }
    public void HuishouqizhiJianghun()
    {
        string sss = "";
        SGGameManager._instance.SetAction2000("huishouqizhijianghun", sss);
    }

    public void Sheweichangyong()
    {
        SGGameManager._instance.SetAction2000("sheweichangyong", selectedWJ.id);
    }
    public void OpenHelpDesc()
    {
        helpdesc.SetActive(true);
    }
    public void CloseHelpDesc()
    {
        helpdesc.SetActive(false);
    }
    public void OpenJinshengdesc()
    {
        jinshengdesc.SetActive(true);
    }
    public void CloseJinshengDesc()
    {
        jinshengdesc.SetActive(false);
    }
    public void UseSkillpoint()
    {
        SGGameManager._instance.SetAction2000("useskillpoint", selectedWJ.id + "");
    }

    //将魂附魂
    public void OnClickFengyintexiao()
    {
        SGGameManager._instance.SetAction2000("jianghunfengyintexiao", this.selectedJH.id);
    }
    /// <summary>
    /// Lists infusion items for the selected gem. Only items with a positive count whose name is in
    /// the set for the gem's position (1, 3 or 5) are shown; other positions list nothing.
    /// </summary>
    public void OnClickFuyutexiao()
    {
        fuyutexiaointer.SetActive(true);
        for (int i = fuyutexiaogrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(fuyutexiaogrid.transform.GetChild(i).gameObject);
        }
        string s = "强击,会心,骁勇,背水,奇策,神射,斩将,破阵,坚守,虎将,能臣,贤士,谨慎,远见,守护,鼓舞,剑魂,枪绝,骑士,反策,神医,赤兔,统帅,霸者";

        List<string> good = new List<string>();
        string[] ss = s.Split(',');
        foreach (string sss in ss)
        {
            good.Add(sss);
        }
        s = "强击,会心,骁勇,背水,奇策,神射,斩将,破阵";

        List<string> ls1 = new List<string>();
        string[] ss1 = s.Split(',');
        foreach (string sss in ss1)
        {
            ls1.Add(sss);
        }
        s = "坚守,虎将,能臣,贤士,谨慎,远见,守护";
        List<string> ls3 = new List<string>();
        string[] ss3 = s.Split(',');
        foreach (string sss in ss3)
        {
            ls3.Add(sss);
        }
        s = "鼓舞,剑魂,枪绝,骑士,反策,神医,赤兔,统帅,霸者";
        List<string> ls5 = new List<string>();
        string[] ss5 = s.Split(',');
        foreach (string sss in ss5)
        {
            ls5.Add(sss);
        }
        //符合条件的道具
        foreach (MapDaoju daoju in SGManager._instance.daojus)
        {
            bool can = false;
            if (selectedJH.pos == 1)
            {
                if (ls1.Contains(daoju.name) && daoju.num > 0)
                {
                    can = true;
                }
            }
            else if (selectedJH.pos == 3)
            {
                if (ls3.Contains(daoju.name) && daoju.num > 0)
                {
                    can = true;
                }
            }
            else if (selectedJH.pos == 5)
            {
                if (ls5.Contains(daoju.name) && daoju.num > 0)
                {
                    can = true;
                }
            }
            if (can)
            {
                GameObject go = NGUITools.AddChild(fuyutexiaogrid, fuyutexiaopref);
                go.GetComponent<Jianghuntexiaofuyupref>().UpdateShow(daoju);
            }
        }
        fuyutexiaogrid.GetComponent<UIGrid>().repositionNow = true;
    }
    public void CloseFuyuTexiaoInter()
    {
        fuyutexiaointer.SetActive(false);
    }
}
