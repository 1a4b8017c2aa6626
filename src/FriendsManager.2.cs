using UnityEngine;
using System.Collections.Generic;

public class InvitePref : MonoBehaviour
{

    public Friend fd;
    public UILabel fname;
    public UIToggle toggle;

	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    /// <summary>
    /// Shows the friend's name followed by " Lv." and the level, e.g. "Lv.12".
    /// </summary>
    public void UpdateShow(Friend f)
    {
        this.fd = f;
        fname.text = f.friendName+" Lv."+f.lv;

    }
}

public class Jianghunceluepref : MonoBehaviour
{

    public string id;
    public UILabel jhclname;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateShow(string info)
    {
        // The label is taken from the first child on every call, replacing any assigned reference.
        jhclname = this.transform.GetChild(0).GetComponent<UILabel>();

        Debug.Log(info);
         // info is "id,name"; an empty name shows the placeholder text. A string without a comma
         // makes instr[1] throw.
         string[] instr = info.Split(',');
        id = instr[0];
        jhclname.text = instr[1];
        if (instr[1] == string.Empty)
        {
            jhclname.text = "未命名";
        }
    }


    public void OnClick()
    {
        FriendsManager._instance.currentjhcl = this;
        FriendsManager._instance.jianghunceluename.text = jhclname.text;
    }
}

public class JianghunEquipPref : MonoBehaviour
{

    public Jianghun jianghun;
    public UILabel pos;
    public UILabel qianghua;
    public UILabel jhtype;
    public GameObject starpos;
    public GameObject selecticon;
    public UnityEngine.Vector3 oldpos;
    bool isOld = false;
    public List<UISprite> starlist = new List<UISprite>();
    public float presstimer = 0;
    public bool ispress = false;
    public GameObject qizhi;
    public UISprite bgguang;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // While held, presstimer accumulates; past one second the hold fires once and resets, so
        // it repeats only if the press is released and pressed again.
        if (ispress)
        {
            presstimer += Time.deltaTime;
            if (presstimer > 1)
            {
                presstimer = 0;
                ispress = false;
                // A long press in enhance or recycle mode selects every unselected grid entry with
                // star below 6 and level 0, by calling each entry's OnClick so the same selection
                // path runs as a tap.
                if (MyWujiangsManager._instance.jianghunType == "qianghua" || MyWujiangsManager._instance.jianghunType == "huishou")
                {
                    //全选

                    foreach (Transform t in MyWujiangsManager._instance.jhqhGrid.GetComponent <UIGrid>().GetChildList())
                    {
                        JianghunEquipPref jep = t.GetComponent<JianghunEquipPref>();
                        if (jep != null && jep.jianghun != null && jep.jianghun.star < 6 && jep.jianghun.level == 0 && !jep.jianghun.isSelect)
                        {
                            jep.OnClick();
                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// A null item hides the entry and returns before anything else is touched. With isequip true
    /// an existing selection icon is left on even if the item is not selected.
    /// </summary>
    public void UpdateShow(Jianghun jh,bool isequip = false)
    {
        if (jh == null)
        {
            this.gameObject.SetActive(false);
            return;
        }
        else
        {
            this.gameObject.SetActive(true);
        }
        if (jh.isSelect)
        {
            selecticon.SetActive(true);
        }
        else
        {
            if (isequip == false)
            {
                selecticon.SetActive(false);
            }
        }
        
        jianghun = jh;
        if (qizhi != null)
        {
            if (jianghun.isqizhi == 1)
            {
                qizhi.SetActive(true);
            }
            else
            {
                qizhi.SetActive(false);
            }
        }
        qianghua.text = jianghun.level > 0 ? "+"+jianghun.level  : string.Empty;
        jhtype.text = jianghun.type;
        // The SP check comes before the rarity checks, so an SP item always gets the red
        // background whatever its xiyoudu; the SP branch under "王" is only reached when IsSp is
        // false, so it never runs.
        if (jh.IsSp())
        {
            SGManager.ChangeColor(jhtype, "SP",false);
            if (bgguang != null)
            {
                bgguang.color = new UnityEngine.Color(1, 0, 0);
            }
        }
        else if (jh.xiyoudu == "兵")
        {
            SGManager.ChangeColor(jhtype, "N",false);
            if (bgguang != null)
            {
                bgguang.color = new UnityEngine.Color(0.6f, 0.6f, 0.6f);
            }
        }
        else if (jh.xiyoudu == "校")
        {
            SGManager.ChangeColor(jhtype, "G",false);
            if (bgguang != null)
            {
                bgguang.color = new UnityEngine.Color(0.01f, 0.7f, 0);
            }
        }
        else if (jh.xiyoudu == "将")
        {
            SGManager.ChangeColor(jhtype, "R",false);
            if (bgguang != null)
            {
                bgguang.color = new UnityEngine.Color(0.01f, 0.38f, 1);
            }
        }
        else if (jh.xiyoudu == "侯")
        {
            SGManager.ChangeColor(jhtype, "SR",false);
            if (bgguang != null)
            {
                bgguang.color = new UnityEngine.Color(0.8f, 0, 1);
            }
        }
        else if (jh.xiyoudu == "王")
        {
            if (jh.IsSp())
            {
                SGManager.ChangeColor(jhtype, "SP",false);
                if (bgguang != null)
                {
                    bgguang.color = new UnityEngine.Color(1, 0, 0);
                }
            }
            else
            {
                SGManager.ChangeColor(jhtype, "SSR",false);
                if (bgguang != null)
                {
                    bgguang.color = new UnityEngine.Color(1, 0.56f, 0);
                }
            }
        }
        // pos outside 1..6 leaves the previous label text in place.
        if (jh.pos == 1)
        {
            pos.text = "一";
        }
        else if (jh.pos == 2)
        {
            pos.text = "二";
        }
        else if (jh.pos == 3)
        {
            pos.text = "三";
        }
        else if (jh.pos == 4)
        {
            pos.text = "四";
        }
        else if (jh.pos == 5)
        {
            pos.text = "五";
        }
        else if (jh.pos == 6)
        {
            pos.text = "六";
        }
        // Shows the first star stars and hides the rest; a star value above starlist.Count just
        // shows them all.
        for (int i = 0; i < starlist.Count; )
        {
            if (i < jianghun.star)
            {
                starlist[i].gameObject.SetActive(true);
            }
            else
            {
                starlist[i].gameObject.SetActive(false);
            }
            i++;
        }
    }

    public void OnClick()
    {
        Debug.Log(jianghun.id);
        // Outside the general list, the result window shows the item read-only with stand-down
        // allowed; elsewhere it shows read-only with that option off.
        if (SGManager._instance.mywujiangs.activeInHierarchy == false)//不在我的武将
        {
            if (SGManager._instance.zhandouresult.activeInHierarchy == true)//通关窗口
            {
                // The item is looked up again by id so the panel shows the current copy rather
                // than the one this entry was built with.
                jianghun = SGManager._instance.GetJianghunById(jianghun.id);
                SGManager._instance.jianghuninfodesc.SetActive(true);
                JianghunInfoManager._instance.UpdateShow(jianghun,true,true);
            }
            else
            {
                SGManager._instance.jianghuninfodesc.SetActive(true);
                JianghunInfoManager._instance.UpdateShow(jianghun,true,false);
            }

        }
        else //在我的武将
        {
            if (SGManager._instance.jianghunyeinter.activeInHierarchy == true)//武将页窗口
            {
                SGManager._instance.jianghuninfodesc.SetActive(true);
                JianghunInfoManager._instance.UpdateShow(jianghun, true, false);
            }
            else if(FriendsManager._instance.IsFriendInterActive() && SGManager._instance.mywujiangs.activeInHierarchy)
            {
            }
            else
            {
                jianghun = SGManager._instance.GetJianghunById(jianghun.id);
                if (MyWujiangsManager._instance.jianghunType == "equip")
                {
                    SGManager._instance.jianghuninfodesc.SetActive(true);
                    JianghunInfoManager._instance.UpdateShow(jianghun,false,true);
                    MyWujiangsManager._instance.selectedJH = jianghun;
                }
                else if (MyWujiangsManager._instance.jianghunType == "qianghua")
                {
                    //强化
                    if (jianghun.isSelect == false)
                    {
                        // Selection for enhancement is refused once the target level label reads
                        // "15"; deselecting is still allowed.
                        if (MyWujiangsManager._instance.jhqhlv2.text == "15")
                        {
                            return;
                        }
                        selecticon.SetActive(true);
                        jianghun.isSelect = true;
                        MyWujiangsManager._instance.QianghuaClick(jianghun);
                    }
                    else
                    {
                        selecticon.SetActive(false);
                        jianghun.isSelect = false;
                        MyWujiangsManager._instance.QianghuaCancel(jianghun);
                    }
                    SGManager._instance.jianghuninfodesc.SetActive(true);
                    JianghunInfoManager._instance.UpdateShow(jianghun,true,true);
                }
                else if (MyWujiangsManager._instance.jianghunType == "huishou")
                {
                    //回收
                    if (jianghun.isSelect == false)
                    {
                        selecticon.SetActive(true);
                        jianghun.isSelect = true;
                        MyWujiangsManager._instance.HuishouClick(jianghun);
                    }
                    else
                    {
                        selecticon.SetActive(false);
                        jianghun.isSelect = false;
                        MyWujiangsManager._instance.HuishouCancel(jianghun);
                    }
                    SGManager._instance.jianghuninfodesc.SetActive(true);
                    JianghunInfoManager._instance.UpdateShow(jianghun,true,true);
                }
            }

        }
    }

    /// <summary>
    /// NGUI press callback: pressing restarts the hold timer, releasing stops it, and a timer
    /// already past one second is cleared.
    /// </summary>
    public void OnPress(bool b = false)
    {
        if (!b)
        {
            ispress = false;
            if (presstimer > 1)
            {
                presstimer = 0;
            }
        }
        else
        {
            ispress = true;
            presstimer = 0;
        }
    }

}

public class JianghunInfoManager : MonoBehaviour
{
    public static JianghunInfoManager _instance;
    public Jianghun jianghun;
    public UILabel pos;
    public UILabel jhtypeandlevel;
    public UILabel mpro;
    public UILabel mpron;
    public UILabel erjiantao;
    public UILabel sijiantao;
    public UILabel xiyoudu;
    public UILabel btn1t;
    public UILabel btn2t;
    public GameObject b1;
    public GameObject b2;
    public GameObject b3;
    public GameObject qizhi;
    public GameObject chongzhubtn;
    public UISprite noqizhi;
    public UILabel tx;
    public UILabel txdesc;

    public List<UISprite> starlist = new List<UISprite>();
    public List<UILabel> pros = new List<UILabel>();
    public List<UILabel> prons = new List<UILabel>();
    public int index = 0;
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
        // Any left mouse release anywhere closes the detail panel, including the release of the
        // click that opened it.
        if (Input.GetMouseButtonUp(0))
        {
            SGManager._instance.jianghuninfodesc.SetActive(false);
        }
    }

    public void Qizhijianghun()
    {
        SGGameManager._instance.SetAction2000("jianghunqizhi", this.jianghun.id);
    }
    public void QizhiNojianghun()
    {
        SGGameManager._instance.SetAction2000("jianghunjiechuqizhi", this.jianghun.id);
    }

    /// <summary>
    /// The visible noqizhi marker means the item is already stood down, so the button sends the
    /// release action; otherwise it sends the stand-down action.
    /// </summary>
    public void JianghuQizhiOrNoQizhi()
    {
        if (noqizhi.gameObject.activeInHierarchy)
        {
            QizhiNojianghun();
        }
        else
        {
            Qizhijianghun();
        }
    }

    public void UpdateShow(Jianghun jh,bool onlyread = false,bool iscanqizhi = true)
    {
        Debug.Log(jh.id);
        Debug.Log(jh.pro1 + " " + jh.pro2);
        // Items with level above 0 never offer the stand-down toggle, whatever the caller passed.
        if (jh.level > 0 && iscanqizhi)
        {
            iscanqizhi = false;
        }
        if (iscanqizhi)
        {
            qizhi.SetActive(true);

            if (jh.isqizhi == 1)
            {
                noqizhi.gameObject.SetActive(true);
            }
            else
            {
                noqizhi.gameObject.SetActive(false);
            }
        }
        else
        {
            qizhi.SetActive(false);
        }
        

        // Read-only hides all three buttons, but the editable path only reopens b1 and b2, so b3
        // stays as it was.
        if (onlyread)
        {
            b1.SetActive(false);
            b2.SetActive(false);
            b3.SetActive(false);
        }
        else
        {
            b1.SetActive(true);
            b2.SetActive(true);
        }
        jianghun = jh;
        jhtypeandlevel.text = jianghun.type + (jianghun.level > 0 ? "+" + jianghun.level : string.Empty);
        
        if (jh.pos == 1)
        {
            pos.text = "一";
        }
        else if (jh.pos == 2)
        {
            pos.text = "二";
        }
        else if (jh.pos == 3)
        {
            pos.text = "三";
        }
        else if (jh.pos == 4)
        {
            pos.text = "四";
        }
        else if (jh.pos == 5)
        {
            pos.text = "五";
        }
        else if (jh.pos == 6)
        {
            pos.text = "六";
        }
        for (int i = 0; i < starlist.Count; )
        {
            if (i < jianghun.star)
            {
                starlist[i].gameObject.SetActive(true);
            }
            else
            {
                starlist[i].gameObject.SetActive(false);
            }
            i++;
        }

        xiyoudu.text = jh.xiyoudu;
        if (jh.xiyoudu == "王")
        {
            SGManager.ChangeColor(xiyoudu, "SSR", false);
            SGManager.ChangeColor(jhtypeandlevel, "SSR", false);
        }
        else if (jh.xiyoudu == "侯")
        {
            SGManager.ChangeColor(xiyoudu, "SR", false);
            SGManager.ChangeColor(jhtypeandlevel, "SR", false);
        }
        else if (jh.xiyoudu == "将")
        {
            SGManager.ChangeColor(xiyoudu, "R", false);
            SGManager.ChangeColor(jhtypeandlevel, "R", false);
        }
        else if (jh.xiyoudu == "校")
        {
            SGManager.ChangeColor(xiyoudu, "G", false);
            SGManager.ChangeColor(jhtypeandlevel, "G", false);
        }
        else if (jh.xiyoudu == "兵")
        {
            SGManager.ChangeColor(xiyoudu, "N", false);
            SGManager.ChangeColor(jhtypeandlevel, "N", false);
        }
        mpro.text = jianghun.mpro;
        mpron.text = jianghun.GetPro("m",false);
        index = 0;
        Debug.Log(jianghun.pro1n + " " + jianghun.pro2n + " " + jianghun.pro3n + " " + jianghun.pro4n);
        // Non-zero properties 1 to 4 are packed into the first label rows in order, e.g. pro1n=0,
        // pro2n=5 puts pro2 in row 0; the remaining rows are then cleared.
        if (jianghun.pro1n > 0)
        {
            pros[index].text = jianghun.pro1;
            prons[index].text = jianghun.GetPro("1",false);
            index++;
        }
        

        if (jianghun.pro2n > 0)
        {
            pros[index].text = jianghun.pro2;
            prons[index].text = jianghun.GetPro("2", false);
            index++;
        }
        

        if (jianghun.pro3n > 0)
        {
            pros[index].text = jianghun.pro3;
            prons[index].text = jianghun.GetPro("3", false);
            index++;
        }
        

        if (jianghun.pro4n > 0)
        {
            pros[index].text = jianghun.pro4;
            prons[index].text = jianghun.GetPro("4", false);
            index++;
        }
        
        for (int i = index; i < pros.Count; i++)
        {
            pros[i].text = string.Empty;
            prons[i].text = string.Empty;
        }

        // Row 4 is fixed for property 5 and is written after the clearing loop, so pros and prons
        // need at least five entries.
        if(jianghun.pro5n > 0)
        {
            //第五项属性一直在武将四属性下
            pros[4].text = jianghun.pro5;
            prons[4].text = jianghun.GetPro("5", false);
        }
        else
        {
            pros[4].text = string.Empty;
            prons[4].text = string.Empty;
        }
        erjiantao.text = SGManager._instance.Get2jiantao(jianghun.type)+"件套效果：" ;
        sijiantao.text = SGManager._instance.Get4jiantao(jianghun.type);
        // The label height grows by 14 per started line of 11 characters, e.g. 23 characters gives
        // 3 lines and a height of 42.
        int sl = sijiantao.text.Length / 11;
        if (sijiantao.text.Length % 11 > 0)
            sl++;

        sijiantao.height = sl * 14;

        if (jianghun.equipid != string.Empty)
        {
            btn2t.text = "卸下";
        }
        else
        {
            btn2t.text = "装备";
        }
        // The recast button is only ever hidden here; a level of 15 or more while editable leaves
        // it in its previous state.
        if ( jianghun.level < 15)
        {
            chongzhubtn.SetActive(false);
        }
        else if(onlyread)
        {
            chongzhubtn.SetActive(false);
        }
        if (jianghun.tx != string.Empty)
        {
            Debug.Log(jianghun.tx);
            // tx is split on '_' and uses parts 1 and 2, so it needs at least two underscores. The
            // description height always reserves one extra line, e.g. 11 characters gives 2 lines
            // and a height of 28.
            string[] instr = jianghun.tx.Split('_');
            tx.text = "特效  " + instr[1];
            txdesc.text = instr[2];
            int txl = txdesc.text.Length / 11+1;
            txdesc.height = txl * 14;
        }
        else
        {
            tx.text = string.Empty;
            txdesc.text = string.Empty;
        }
    }

    /// <summary>
    /// The action is chosen from the button text set in UpdateShow, so both strings must match
    /// exactly.
    /// </summary>
    public void EquipOrXiexia()
    {
        if (btn2t.text == "装备")
        {
            MyWujiangsManager._instance.EquipJianghun();
        }
        else
        {
            MyWujiangsManager._instance.XiexiaJianghun();
        }
    }
}

public class Jianghuntypechoose : MonoBehaviour
{

    public UILabel jhtype;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClick()
    {
        string type = jhtype.text;
        // Position names and "随机" set the shop position filter; any other text is taken as the
        // item category.
        if (type == "一" || type == "二" || type == "三" || type == "四" || type == "五" || type == "六" || type == "随机")
        {
            SGShopItemWindow._instance.window2Weizhi.text = type;
            SGShopItemWindow._instance.morenweizhi = type;

        }
        else
        {
            SGShopItemWindow._instance.window2Zhonglei.text = type;
            SGShopItemWindow._instance.morenzhonglei = type;

        }
    }
}

public class JianghunyeManager : MonoBehaviour
{

    public static JianghunyeManager _instance;
    public GameObject grid;
    public GameObject pref;
    public Jianghunye cjhy;
    public GameObject jianghunyeinter;
    public UIInput jianghunyeinput;
    public List<JianghunEquipPref> jhyjhlist = new List<JianghunEquipPref>();
    public UILabel fanganleibie;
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

    }

    /// <summary>
    /// 通用方案
    /// </summary>
    public void OnCliciTongyongfangan()
    {   
        Init();
    }

    /// <summary>
    /// An empty zhenying leaves wjid empty, which loads the general loadouts instead of dedicated
    /// ones.
    /// </summary>
    public void OnClickZhuanyongfangan()
    {
        string wjid = string.Empty;
        if (MyWujiangsManager._instance.selectedWJ.zhenying != string.Empty)
        {
            wjid = MyWujiangsManager._instance.selectedWJ.wujiangid + string.Empty;
        }
        Init(wjid);
    }

    public void OnClickSheweitongyong()
    {
        SGGameManager._instance.SetAction2000("changefangantotongyong", MyWujiangsManager._instance.selectedWJ.id + "," + cjhy.id);
    }
    public void OnClickSheweizhuanyong()
    {
        SGGameManager._instance.SetAction2000("changefangantozhuanshu", MyWujiangsManager._instance.selectedWJ.id + "," + cjhy.id);
    }


    /// <summary>
    /// Only pages whose wujiangid equals lb are listed, and an empty lb gives the general pages.
    /// The detail view always opens on the first page of the full list, even when that page is
    /// filtered out, and an empty list throws.
    /// </summary>
    public void Init(string lb = "")
    {
        // The loop counts down because children are removed while it iterates.
        for (int i = grid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(grid.transform.GetChild(i).gameObject);
        }

        Debug.Log(SGManager._instance.jianghunyes.Count);
        foreach (Jianghunye yx in SGManager._instance.jianghunyes)
        {
            Debug.Log(yx.id + " | " + yx.name + " | " + yx.wujiangid + "|" + lb + "|" + (yx.wujiangid == lb));
            if (yx.wujiangid == lb)
            {
                GameObject go = NGUITools.AddChild(grid, pref);
                go.GetComponent<JianghunyePref>().UpdateShow(yx);
            }
        }

        grid.GetComponent<UIGrid>().repositionNow = true;
        UpdateShow(SGManager._instance.jianghunyes[0]);
    }

    public void UpdateShow(Jianghunye jianghunye)
    {
        if (jianghunye.wujiangid == string.Empty)
        {
            fanganleibie.text = ("通用方案");
           
        }
        else
        {
            fanganleibie.text = "专用方案";
            
        }
        cjhy = jianghunye;
        // Each of the jhyjhlist slots reads the id at the same index, so jianghunids must have at
        // least that many entries; ids that are not found hide their slot.
        for (int i = 0;i<jhyjhlist.Count; )
        {
            Debug.Log(cjhy.jianghunids[i]);
            Jianghun jh = SGManager._instance.GetJianghunById(cjhy.jianghunids[i],true);
            if (jh != null)
            {
                jhyjhlist[i].gameObject.SetActive(true);
                jhyjhlist[i].UpdateShow(jh,true);
            }
            else
            {
                jhyjhlist[i].gameObject.SetActive(false);
            }
            i++;
        }
        
        jianghunyeinput.value = jianghunye.name;
    }

    public void Back()
    {
        SGManager._instance.jianghunyeinter.SetActive(false );
    }

    //改变将魂页名字
    public void UpdateJianghunyename()
    {
        // Checks run in order: length of at most 10, then no comma, '|' or space, since the
        // request is sent as comma-separated text, then the IsHanzi check.
        if (jianghunyeinput.value.Length > 10)
        {
            AllSTipManager._intance.Add("不能超过10个字");
            return;
        }
        foreach (char c in jianghunyeinput.value)
        {
            if (c == ',' || c == '|' || c == ' ')
            {
                AllSTipManager._intance.Add("不能含有, | 空格");
                return;
            }
        }

        if (!SGStartManager._instance.IsHanzi(jianghunyeinput.value))
        {
            AllSTipManager._intance.Add("只能是汉字字母和数字组成");
            return;
        }
        SGGameManager._instance.SetAction2000("updatejianghunyename", cjhy.id + "," + jianghunyeinput.value);
    }

    //webaction==========================================
    public void Equipjianghunye()
    {
        SGGameManager._instance.SetAction2000("equipjianghunye", cjhy.id + "," + MyWujiangsManager._instance.selectedWJ.id);
    }
    public void Deletejianghunye()
    {
        SGGameManager._instance.SetAction2000("deletejianghunye", cjhy.id);
    }
}

public class JianghunyePref : MonoBehaviour
{

    public Jianghunye jhy;
    public UILabel jhyname;
    public List<UILabel> jhtyps = new List<UILabel>();
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateShow(Jianghunye jianghunye)
    {
        jhy = jianghunye;
        // Slots with no matching item show "无", as does an empty page name.
        for (int i = 0; i < jhtyps.Count; )
        {
            Debug.Log(jhy.jianghunids[i]);
            Jianghun jh = SGManager._instance.GetJianghunById(jhy.jianghunids[i]);
            if (jh != null)
            {
                jhtyps[i].text = jh.type;
            }
            else
            {
                jhtyps[i].text = "无";
            }
            i++;
        }

        if (jianghunye.name == string.Empty)
        {
            jhyname.text = "无";
        }
        else
        {
            jhyname.text = jianghunye.name;
        }
        
    }

    public void OnClick()
    {
        JianghunyeManager._instance.jianghunyeinter.SetActive(true);
        JianghunyeManager._instance.UpdateShow(jhy); 
    }
}

public class JianghunzhengliClick : MonoBehaviour
{

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClick()
    {
        //全选取消
        //点击分类的时候应该取消全选状态
        if (MyWujiangsManager._instance.jianghunType == "qianghua")
        {
            MyWujiangsManager._instance.QianghuaAllCancel();
        }
        else if (MyWujiangsManager._instance.jianghunType == "huishou")
        {
            MyWujiangsManager._instance.HuishouAllCancel();
        }

        string pos = this.transform.GetChild(0).GetComponent<UILabel>().text;
        SGManager._instance.jianghunzhenglitype = pos;
        int int_pos = 0;
        if (pos == "一")
        {
            int_pos = 1;
        }
        if (pos == "二")
        {
            int_pos = 2;
        }
        if (pos == "三")
        {
            int_pos = 3;
        }
        if (pos == "四")
        {
            int_pos = 4;
        }
        if (pos == "五")
        {
            int_pos = 5;
        }
        if (pos == "六")
        {
            int_pos = 6;
        }

        // A position filter lists only unequipped items at that position; a stat name sorts the
        // whole item list in place and shows it, equipped items included; any other text filters
        // unequipped items by type.
        if (pos == "一" || pos == "二" || pos == "三" || pos == "四" || pos == "五" || pos == "六")
        {
            MyWujiangsManager._instance.showlist.Clear();
            foreach (Jianghun jh in SGManager._instance.jianghuns)
            {
                if (jh.pos == int_pos && jh.equipid == string.Empty)
                {
                    MyWujiangsManager._instance.showlist.Add(jh);
                }
            }
            SGManager._instance.JianghunListSort(MyWujiangsManager._instance.showlist);
            MyWujiangsManager._instance.UpdateJianghuns(MyWujiangsManager._instance.showlist);
        }
        else if (pos == "攻击" || pos == "攻击加成" || pos == "防御" || pos == "防御加成" || pos == "兵力" || pos == "兵力加成" || pos == "暴击" || pos == "暴击伤害" || pos == "谋略命中" || pos == "谋略抵抗" || pos == "速度" || pos == "重铸")
        {
            SGManager._instance.JianghunListSortBycon(SGManager._instance.jianghuns, pos);
            MyWujiangsManager._instance.UpdateJianghuns(SGManager._instance.jianghuns);
        }
        else
        {
            MyWujiangsManager._instance.showlist.Clear();
            foreach (Jianghun jh in SGManager._instance.jianghuns)
            {
                if (jh.type == pos && jh.equipid == string.Empty)
                {
                    MyWujiangsManager._instance.showlist.Add(jh);
                }
            }

            SGManager._instance.JianghunListSort(MyWujiangsManager._instance.showlist);
            MyWujiangsManager._instance.UpdateJianghuns(MyWujiangsManager._instance.showlist);
        }
    }
}

public class JingcaiInfopref : MonoBehaviour
{
    public UILabel wjname;
    public UILabel hp;
    public UILabel str;
    public UILabel def;
    public UILabel spd;
    public UILabel crt;
    public UILabel crtd;
    public UILabel hit;
    public UILabel resist;
    public UILabel jianghun;
    public UILabel skill1;
    public UILabel skill2;
    public UILabel skill3;
    public UILabel skillsp;

    public ZhandouWujiang zdwj;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Numeric stats are turned into strings by appending an empty string; crt, crtd, hit and
    /// resist get a "%" appended. All four skills must be non-null.
    /// </summary>
    public void Init(ZhandouWujiang zw)
    {
        zdwj = zw;
        wjname.text = zw.name;
        hp.text = zw.hp + string.Empty;
        str.text = zw.str + string.Empty;
        def.text = zw.def + string.Empty;
        spd.text = zw.spd + string.Empty;
        crt.text = zw.crt+"%";
        crtd.text = zw.crtd + "%";
        hit.text = zw.hit + "%";
        resist.text = zw.resist + "%";
        skill1.text = zw.skill1.skillname ;
        skill2.text = zw.skill2.skillname ;
        skill3.text = zw.skill3.skillname;
        skillsp.text = zw.skillsp.skillname;
        jianghun.text = zw.jianghun;
    }

    public void ShowSkill1()
    {
        JingcaiManager._instance.ShowSkillDesc(zdwj.skill1);
    }
    public void ShowSkill2()
    {
        JingcaiManager._instance.ShowSkillDesc(zdwj.skill2);
    }
    public void ShowSkill3()
    {
        JingcaiManager._instance.ShowSkillDesc(zdwj.skill3);
    }
    public void ShowSkillsp()
    {
        JingcaiManager._instance.ShowSkillDesc(zdwj.skillsp);
    }
}
