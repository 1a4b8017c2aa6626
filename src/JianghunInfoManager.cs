/*
 * Shows the details of one soul gem (Jianghun) and sends the player's actions on it. UpdateShow
 * must run first: it stores the gem in jianghun and sets the labels that the other handlers later
 * read as state. The qizhi toggle reads whether noqizhi is visible, and the equip button reads the
 * text of btn2t. The toggle sends a SetAction2000 request with the gem id, while equip and unequip
 * go through MyWujiangsManager. Update hides SGManager's description panel on any left mouse
 * release.
 */
using UnityEngine;
using System.Collections.Generic;

public class JianghunInfoManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts reach the panel through the class; a later instance's Awake
    /// replaces it.
    /// </summary>
    public static JianghunInfoManager _instance;
    /// <summary>
    /// The gem last passed to UpdateShow; the qizhi handlers send its id.
    /// </summary>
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

    /// <summary>
    /// One sprite per star; UpdateShow shows the first star-count of them and hides the rest.
    /// </summary>
    public List<UISprite> starlist = new List<UISprite>();
    /// <summary>
    /// Attribute name and value labels, matched by index with prons; UpdateShow writes slot 4
    /// directly, so both lists need at least five entries.
    /// </summary>
    public List<UILabel> pros = new List<UILabel>();
    public List<UILabel> prons = new List<UILabel>();
    /// <summary>
    /// Number of slots filled by the four main attributes during the last UpdateShow.
    /// </summary>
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
        // Any left mouse release, wherever it lands, closes the description panel.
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
    /// A visible noqizhi marker, set by UpdateShow when isqizhi is 1, sends the jianghunjiechuqizhi
    /// request; otherwise the jianghunqizhi request is sent.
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
        // A gem with any level above zero never shows the qizhi control, whatever the caller
        // passes.
        if (jh.level > 0 && iscanqizhi)
        {
            iscanqizhi = false;
        }
        if (iscanqizhi)
        {
            qizhi.SetActive(true);

            // JianghuQizhiOrNoQizhi later reads this marker's visibility to choose its request.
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
        

        // The read-only view hides all three buttons; the editable view turns on b1 and b2 only
        // and leaves b3 as it was.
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
        // For example type T at level 3 shows T+3; at level 0 the type is shown alone.
        jhtypeandlevel.text = jianghun.type + (jianghun.level > 0 ? "+" + jianghun.level : string.Empty);
        
        // Positions 1 to 6 become their numerals; any other value leaves the label's previous
        // text.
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
        // With star 3 and five sprites, sprites 0 to 2 are shown and 3 and 4 are hidden.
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
        // Each of the five rarity grades maps to one colour key, applied to both the rarity label
        // and the title label; any other grade leaves their colours unchanged.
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
        // Main attributes with a count above zero are packed into consecutive slots from 0. With
        // pro1n 0, pro2n 5, pro3n 0 and pro4n 2, slot 0 gets pro2 and slot 1 gets pro4, and the
        // loop below clears slots 2 onward.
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

        // Slot 4 is written after the clearing loop, so pro5 survives it; the four packed
        // attributes reach slot 3 at most.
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
        // The set text wraps at 11 characters per 14-pixel line, rounded up. For example, 23
        // characters give 2 full lines plus a remainder, so 3 lines and a height of 42.
        int sl = sijiantao.text.Length / 11;
        if (sijiantao.text.Length % 11 > 0)
            sl++;

        sijiantao.height = sl * 14;

        // The button text records whether the gem is worn, and EquipOrXiexia compares against it
        // to choose its request.
        if (jianghun.equipid != string.Empty)
        {
            btn2t.text = "卸下";
        }
        else
        {
            btn2t.text = "装备";
        }
        // chongzhubtn is hidden below level 15 or when read-only; otherwise its visibility is not
        // changed here.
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
            // tx is split on '_', with the effect name in part 1 and its description in part 2, so
            // it needs at least three parts.
            string[] instr = jianghun.tx.Split('_');
            tx.text = "特效  " + instr[1];
            txdesc.text = instr[2];
            // Unlike the set text, this always adds one line: 22 characters give 22/11+1 = 3
            // lines, a height of 42.
            int txl = txdesc.text.Length / 11+1;
            txdesc.height = txl * 14;
        }
        else
        {
            tx.text = string.Empty;
            txdesc.text = string.Empty;
        }
    }

    public void EquipOrXiexia()
    {
        // The label text set by UpdateShow is the only state consulted here.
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
